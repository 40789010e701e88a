/*
 * Settings contract: it fetches general and payment settings and posts notification settings, and
 * two synchronous calls clear the payment settings or update the bank details.
 */
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;
using CustomerMobile.Core.Models.WebResponses.Settings;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface ISettingsService : IBaseWebService {
        void ClearPaymentSettings();
        void UpdateBankDetails(BankAccount bankAccount);

        Task<SettingsResponse> GetSettings();
        Task<PaymentSettings> GetPaymentSettings();
        Task<UserNotificationSettings> PostUserNotificationSettings(NotificationSetting[] notificationSettings);
    }
}
