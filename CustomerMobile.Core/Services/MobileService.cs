/*
 * Wraps the mobile-plan web endpoints: loading a plan, renaming a service, listing and buying
 * add-ons, toggling auto allowance, cancelling a recurring hotspot, and fetching or purchasing a
 * changed plan. Each call builds a URL from StringConstants.Web, sends it through the
 * BaseWebService helpers, and turns the status and body into a result; exceptions are logged and
 * mapped to null or false. Most add-on and plan calls return a tuple whose second item is a
 * ConflictApiResponse from CheckIfConflict. GetMobileService saves the consumer and sort order in
 * secure storage, and the parameterless GetMobileService and GetChangePlan overloads read those
 * values back.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CustomerMobile.Core.Services
{
    public class MobileService : BaseWebService, IMobileService
    {
        /// <summary>
        /// Reads back the values that the two-argument overload last stored, so this overload
        /// relies on at least one earlier two-argument call.
        /// </summary>
        public async Task<ManagePlanResponse> GetMobileService()
        {
            var consumerId = _secureStorageService.GetValue("Storage.MobilePlanConsumer");
            var sortOrder = _secureStorageService.GetValue("Storage.MobilePlanSortOrder");
            return await GetMobileService(consumerId, sortOrder);
        }

        public async Task<ManagePlanResponse> GetMobileService(string consumerID, string sortOrder)
        {
            // The values are stored before the request, so they persist even when the request
            // fails or throws.
            SaveCurrentMobile(consumerID, sortOrder);
            try
            {
                var serviceUrl = string.Format(StringConstants.Web.MobileServiceURL, consumerID, sortOrder);

                var response = await PerformGetAsync(serviceUrl);
                var data = await response.Content.ReadAsStringAsync();

                // The body is parsed before the status check, so a body that isn't valid JSON
                // throws here and ends in the catch, which also returns null.
                var result = JsonConvert.DeserializeObject<ManagePlanResponse>(data);
                if (response.StatusCode == HttpStatusCode.OK && result != null)
                {
                    return result;
                }
                // Null covers any non-200 status and a body that parses to null, such as the
                // literal "null".
                return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        private void SaveCurrentMobile(string consumerID, string sortOrder)
        {
            _secureStorageService.Store("Storage.MobilePlanConsumer", consumerID);
            _secureStorageService.Store("Storage.MobilePlanSortOrder", sortOrder);
        }

        public async Task<bool> UpdateNickname(string nickname, string consumerID)
        {
            try
            {

                // The nickname is escaped for the URL, so "My Phone" becomes "My%20Phone"; the
                // consumer ID is inserted as is.
                var serviceUrl = string.Format(StringConstants.Web.EditNickNameURL, consumerID, Uri.EscapeDataString(nickname));

                var response = await PerformPutAsync(serviceUrl);
                var data = await response.Content.ReadAsStringAsync();

                var result = JsonConvert.DeserializeObject<NicknameResponse>(data);
                // All three conditions must hold; a missing or null IsNicknameUpdated counts as
                // false even on a 200 response.
                var success = response.StatusCode == HttpStatusCode.OK && result != null && (result.IsNicknameUpdated ?? false);
                return success;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return false;
            }
        }

        public async Task<(MobileAddonsResponse, ConflictApiResponse)> GetAddonsService(string serviceId, string consumerId)
        {
            try
            {
                var serviceUrl = string.Format(StringConstants.Web.MobileAddonsURL, serviceId, consumerId);

                var response = await PerformGetAsync(serviceUrl);
                var data = response.Content;

                // The conflict check comes before the body is parsed, so a conflict response
                // returns (null, conflict) without the body being parsed as add-ons.
                var conflict = await CheckIfConflict(response);
                if (conflict != null)
                    return (null, conflict);

                var result = JsonConvert.DeserializeObject<MobileAddonsResponse>(await data.ReadAsStringAsync());
                if (response.StatusCode == HttpStatusCode.OK && result != null)
                {
                    return (result, null);
                }
                // (null, null) means failure without a conflict, so a caller can tell a plain
                // failure from a conflict only by the second item.
                return (null, null);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return (null, null);
            }
        }

        public async Task<(bool, ConflictApiResponse)> BuyMobilePlanAddon(string serviceID, string consumerNumber, string phoneNumber, string addonId)
        {
            try
            {
                // The account number comes from storage rather than a parameter, so whichever
                // account was last stored under this key is the one billed.
                var accountNumber = _secureStorageService.GetValue("Storage.SelectedAccountNumber");
                var url = string.Format(StringConstants.Web.BuyAddonData);

                var request = new BuyAddonRequest();
                request.AccountNumber = accountNumber;
                request.ServiceID = serviceID;
                request.ConsumerNumber = consumerNumber;
                request.Number = phoneNumber;
                request.Id = addonId;

                var httpRequest = new HttpRequestMessage(new HttpMethod("PUT"), url);
                // The request is serialized to JSON and sent as a UTF-8 body with an
                // application/json content type.
                httpRequest.Content = new StringContent(JsonConvert.SerializeObject(request), System.Text.Encoding.UTF8, "application/json");

                var response = await PerformSendAsync(httpRequest);

                var conflict = await CheckIfConflict(response);
                if (conflict != null)
                    return (false, conflict);

                // Only 200 counts as success, so 201 or 204 gives false; the body is not read
                // unless CheckIfConflict reads it.
                return (response.StatusCode == HttpStatusCode.OK, null);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return (false, null);
            }
        }

        public async Task<(bool, ConflictApiResponse)> EnableAutoAllowance(string packID, string serviceID, string consumerNumber, string phoneNumber, bool enabled)
        {
            try
            {
                var accountNumber = _secureStorageService.GetValue("Storage.SelectedAccountNumber");
                // The flag is formatted into the URL as .NET renders a bool, so true becomes
                // "True" and false becomes "False".
                var url = string.Format(StringConstants.Web.EnableDataAutoAllowance, enabled);

                var request = new DataAutoAllowanceRequest();
                request.Id = packID;
                request.AccountNumber = accountNumber;
                request.ServiceID = serviceID;
                request.ConsumerNumber = consumerNumber;
                request.Number = phoneNumber;

                var httpRequest = new HttpRequestMessage(new HttpMethod("PUT"), url);
                httpRequest.Content = new StringContent(JsonConvert.SerializeObject(request), System.Text.Encoding.UTF8, "application/json");

                var response = await PerformSendAsync(httpRequest);

                var conflict = await CheckIfConflict(response);
                if (conflict != null)
                    return (false, conflict);

                return (response.StatusCode == HttpStatusCode.OK, null);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return (false, null);
            }
        }

        public async Task<(bool, ConflictApiResponse)> CancelRecurringHotspot(string packID, string serviceID, string consumerNumber, string phoneNumber)
        {
            try
            {
                var accountNumber = _secureStorageService.GetValue("Storage.SelectedAccountNumber");
                var url = string.Format(StringConstants.Web.CancelRecurringHotspot);

                // The auto-allowance request shape is reused, with the pack ID as Id, and it
                // travels as the body of a DELETE request.
                var request = new DataAutoAllowanceRequest();
                request.Id = packID;
                request.AccountNumber = accountNumber;
                request.ServiceID = serviceID;
                request.ConsumerNumber = consumerNumber;
                request.Number = phoneNumber;

                var httpRequest = new HttpRequestMessage(new HttpMethod("DELETE"), url);
                httpRequest.Content = new StringContent(JsonConvert.SerializeObject(request), System.Text.Encoding.UTF8, "application/json");

                var response = await PerformSendAsync(httpRequest);

                var conflict = await CheckIfConflict(response);
                if (conflict != null)
                    return (false, conflict);

                return (response.StatusCode == HttpStatusCode.OK, null);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return (false, null);
            }
        }

        /// <summary>
        /// The stored consumer value goes in as the first argument and the stored sort order as the
        /// second, matching the order GetMobileService uses to build its URL.
        /// </summary>
        public async Task<(ChangePlanResponse, ConflictApiResponse)> GetChangePlan()
        {
            var serviceId = _secureStorageService.GetValue("Storage.MobilePlanConsumer");
            var consumerId = _secureStorageService.GetValue("Storage.MobilePlanSortOrder");
            return await GetChangePlan(serviceId, consumerId);
        }

        public async Task<(ChangePlanResponse, ConflictApiResponse)> GetChangePlan(string serviceId, string consumerId)
        {
            try
            {
                var serviceUrl = string.Format(StringConstants.Web.MobilChangePlanURL, serviceId, consumerId);

                var response = await PerformGetAsync(serviceUrl);
                var data = response.Content;

                // Same tuple rule as GetAddonsService: a conflict first, then (result, null) on a
                // parsed 200 response, otherwise (null, null).
                var conflict = await CheckIfConflict(response);
                if (conflict != null)
                    return (null, conflict);

                var result = JsonConvert.DeserializeObject<ChangePlanResponse>(await data.ReadAsStringAsync());
                if (response.StatusCode == HttpStatusCode.OK && result != null)
                {
                    return (result, null);
                }
                return (null, null);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return (null, null);
            }
        }

        public async Task<(bool, ConflictApiResponse)> PurchasePlan(string purchasePlanURL)
        {
            try
            {

                // purchasePlanURL is appended to the base URL verbatim, with no separator or
                // escaping added, so it must already be a complete relative path.
                var serviceUrl = $"{StringConstants.Web.BaseApiUrl}{purchasePlanURL }";

                // Sent as a PUT with no body; only the status and any conflict decide the result.
                var response = await PerformPutAsync(serviceUrl);

                var conflict = await CheckIfConflict(response);
                if (conflict != null)
                    return (false, conflict);

                var success = response.StatusCode == HttpStatusCode.OK;
                return (success, null);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return (false, null);
            }
        }

        /// <summary>
        /// Loads a ChangePlanResponse from an embedded JSON resource without a network call; if the
        /// resource is missing, GetManifestResourceStream returns null and the StreamReader
        /// constructor throws, and nothing here catches that.
        /// </summary>
        public ChangePlanResponse GetChangePlanMocks()
        {
            var assembly = typeof(MobileService).GetTypeInfo().Assembly;
            var result = new ChangePlanResponse();
            using (var embeddedResourceStream = new System.IO.StreamReader(assembly.GetManifestResourceStream($"CustomerMobile.Core.Mock.MobileChangePlan.json")))
            {
                result = JsonConvert.DeserializeObject<ChangePlanResponse>(embeddedResourceStream.ReadToEnd());

            }
            return result;
        }
    }
}
