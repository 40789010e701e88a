/*
 * Loads and updates user settings from the backend, keeping the last known payment settings in
 * memory. GetSettings and GetPaymentSettings both fill the _paymentSettings cache, and once it is
 * set GetPaymentSettings returns it without a network call, so ClearPaymentSettings must run
 * before the next call will fetch again. UpdateBankDetails edits the cached bank fields locally
 * and publishes refresh messages through the base class's messenger. The network methods log
 * exceptions and return null on any failure.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;
using CustomerMobile.Core.Models.WebResponses.Settings;
using CustomerMobile.Core.Services.Interfaces;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
    public class SettingsService : BaseWebService, ISettingsService
    {
        /// <summary>
        /// Null means not loaded; it is set by either fetch or created empty by UpdateBankDetails.
        /// </summary>
        PaymentSettings _paymentSettings;

        public void ClearPaymentSettings()
        {
            _paymentSettings = null;
        }

        public void UpdateBankDetails(BankAccount bankAccount)
        {
            // Without a prior load, an empty PaymentSettings holds only the three bank fields, and
            // later GetPaymentSettings calls return this partial object instead of fetching.
            if (_paymentSettings == null)
                _paymentSettings = new PaymentSettings();
            _paymentSettings.BankAccountNumber = bankAccount.AccountNumber;
            _paymentSettings.AccountHolder = bankAccount.AccountHolder;
            _paymentSettings.BankName = bankAccount.BankName;

            // The bank details refresh is published before the general settings refresh, and both
            // carry this service as sender.
            _messenger.Publish(new RefreshBankDetailsMessage(this));
            _messenger.Publish(new RefreshSettingsMessage(this));
        }

        public async Task<SettingsResponse> GetSettings()
        {
            try
            {
                HttpResponseMessage response = await PerformGetAsync(StringConstants.Web.Settings);
                SettingsResponse settingsResponse = JsonConvert.DeserializeObject<SettingsResponse>(await response.Content.ReadAsStringAsync());
                // An empty NotificationSettings array yields null and leaves the cache unchanged;
                // a null array throws on Length, which the catch also turns into null.
                if (response.StatusCode == HttpStatusCode.OK && settingsResponse != null && settingsResponse.NotificationSettings.Length > 0)
                {
                    // The cache is replaced even when PaymentSettings is null, in which case the
                    // next GetPaymentSettings call fetches from the server.
                    _paymentSettings = settingsResponse.PaymentSettings;
                    return settingsResponse;
                }
                else
                    return null;

            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        public async Task<PaymentSettings> GetPaymentSettings()
        {
            // A cached value is returned as the same instance, so changes made by callers are seen
            // by later callers.
            if (_paymentSettings != null)
                return _paymentSettings;

            try
            {
                HttpResponseMessage response = await PerformGetAsync(StringConstants.Web.SettingsPayment);
                PaymentSettings paymentSettings = JsonConvert.DeserializeObject<PaymentSettings>(await response.Content.ReadAsStringAsync());
                if (response.StatusCode == HttpStatusCode.OK && paymentSettings != null)
                {
                    _paymentSettings = paymentSettings;
                    return paymentSettings;
                }
                else
                    return null;

            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        public async Task<UserNotificationSettings> PostUserNotificationSettings(NotificationSetting[] notificationSettings)
        {
            try
            {
                UserNotificationSettings request = new UserNotificationSettings()
                {
                    Settings = notificationSettings
                };
                var httpRequest = new HttpRequestMessage(HttpMethod.Post, StringConstants.Web.PostUserNotifcationSettings);
                httpRequest.Content = new StringContent(JsonConvert.SerializeObject(request),
                    Encoding.UTF8,
                    "application/json");
                HttpResponseMessage response = await PerformSendAsync(httpRequest);
                var updatedNotificationSetting = JsonConvert.DeserializeObject<UserNotificationSettings>(await response.Content.ReadAsStringAsync());
                // A body that deserializes to null makes the Settings access throw, which ends in
                // the catch and null; an empty Settings array also counts as failure.
                if (response.StatusCode == HttpStatusCode.OK && updatedNotificationSetting.Settings != null && updatedNotificationSetting.Settings.Length > 0)
                {
                    return updatedNotificationSetting;
                }
                else
                    return null;

            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }
    }
}
