/*
 * Shared account store contract: it holds the customer's accounts, the selected account and token
 * storage, and it extends IBaseWebService for connection checks.
 */
using System.Threading;
using CustomerMobile.Core.Models.WebResponses.Account;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IAccountInfoService : IBaseWebService
    {
        bool HasPendingOrders { get; set; }
        string CustomerState { get; set; }
        bool IsCustomerOnboarding { get; }
        AccountV2[] Accounts { get; set; }
        /// <summary>
        /// Logout on error defaults to true here but to false in IProductService.GetProducts, and
        /// the token may be left null.
        /// </summary>
        bool GetAccountsSummary(bool forceLogoutOnError = true, CancellationToken? ct = null);
        string CurrentAccountNickName { get; }
        string CurrentAccountName { get; }
        string CurrentCustomerNumber { get; }
        string CustomerName { get; set; }
        AccountV2 CurrentAccount { get; }
        /// <summary>
        /// CurrentAccount has no setter, so a caller changes the selection only through this
        /// method.
        /// </summary>
        void SetCurrentAccount(AccountV2 account);
        void ClearCachedAccount();
        void StoreAccount(string accessToken, string refreshToken, string webToken, string chatToken, string username = null);
    }
}
