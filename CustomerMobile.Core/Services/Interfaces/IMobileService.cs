/*
 * Mobile plan contract; most calls return a tuple whose second item is a ConflictApiResponse, next
 * to the main result.
 */
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IMobileService : IBaseWebService {
        Task<bool> UpdateNickname(string nickname, string consumerID);
        Task<ManagePlanResponse> GetMobileService(string consumerID, string sortOrder);
        /// <summary>
        /// Parameterless overload of GetMobileService, which takes no consumer id or sort order.
        /// </summary>
        Task<ManagePlanResponse> GetMobileService();
        Task<(ChangePlanResponse, ConflictApiResponse)> GetChangePlan(string consumerID, string sortOrder);
        Task<(MobileAddonsResponse, ConflictApiResponse)> GetAddonsService(string serviceId, string consumerId);
        Task<(bool, ConflictApiResponse)> EnableAutoAllowance(string packID, string serviceID, string consumerNumber, string phoneNumber, bool enabled);
        Task<(bool, ConflictApiResponse)> CancelRecurringHotspot(string packID, string serviceID, string consumerNumber, string phoneNumber);
        Task<(bool, ConflictApiResponse)> BuyMobilePlanAddon(string serviceID, string consumerNumber, string phoneNumber, string addonId);
        /// <summary>
        /// Takes a full URL rather than ids.
        /// </summary>
        Task<(bool, ConflictApiResponse)> PurchasePlan(string purchasePlanURL);
    }
}
