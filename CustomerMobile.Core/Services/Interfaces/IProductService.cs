/*
 * Product contract built on IBaseWebService: it exposes the loaded product, balance and message
 * data and a set of URL strings, and it has calls for top-ups, LPG orders and plan changes.
 */
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.Account;
using CustomerMobile.Core.Models.WebResponses.ChangePlan;
using CustomerMobile.Core.Models.WebResponses.Dashboard;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Wireless;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Tracking;
using CustomerMobile.Core.Models.WebResponses.LpgTopUp;
using CustomerMobile.Core.Models.WebResponses.MessageCentre;
using CustomerMobile.Core.Models.WebResponses.TopUp;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IProductService : IBaseWebService {
        /// <summary>
        /// Callers can't set most of these properties; RefreshDashboardOnAppear, ShowWhatsNew,
        /// ReinstatePromptPaymentDiscountBalance and MessageSummary are the four that have setters.
        /// </summary>
        TrackingAddress[] TrackingAddresses { get; }
        string UnderstandMyBillUrl { get; }
        string WebChatUrl { get; }
        bool RefreshDashboardOnAppear { get; set; }
        bool ShowWhatsNew { get; set; }
        string PersonalSettingsUrl { get; }
        string ManageAccountsUrl { get; }
        string BankingTermsAndConditionsUrl { get; }
        string SmoothPayTermsAndConditionsUrl { get; }
        string TransactionHistoryUrl { get; }
        string DirectDebitTermsAndConditionsUrl { get; }
        string CreditCardDirectDebitTermsAndConditionsUrl { get; }
        string PrivacyPolicyUrl { get; }
        string TermsAndConditionsUrl { get; }
        string FaqUrl { get; }
        string ContactUsUrl { get; }
        ProductSummary Products { get; }
        BalanceSummary BalanceSummary { get; }
        decimal Surcharge { get; }
        Balance ReinstatePromptPaymentDiscountBalance { get; set; }
        /// <summary>
        /// This value and the next two are nullable, so callers must check HasValue before using
        /// them.
        /// </summary>
        decimal? ReinstatedPromptPaymentDiscountsTotal { get; }
        decimal? LPGDeliveryCancelFee { get; }
        int? LoadDelay { get; }
        MessageSummary MessageSummary { get; set; }

        /// <summary>
        /// forceLogoutOnError defaults to false here but to true in
        /// IAccountInfoService.GetAccountsSummary; the task reports success as a bool.
        /// </summary>
        Task<bool> GetProducts(AccountV2 account, bool forceLogoutOnError = false, CancellationToken? ct = null);
        Task<GetTopUpPacksResponse> GetInternetTopUpPacks(Internet selectedInternet);
        /// <summary>
        /// The calls that return HttpStatusCode? may give back null, so check for null before
        /// comparing the status.
        /// </summary>
        Task<HttpStatusCode?> PostInternetTopUp(TopUpPack topUpPack, Internet selectedInternet);
        Task<GetLpgOptionsResponse[]> GetLpgOptions(BottledGas selectedBottleGas);
        Task<HttpStatusCode?> PostLpgOrder(GetLpgOptionsResponse topUpPack, BottledGas selectedBottledGas);
        Task<InternetPlan[]> GetAvailableInternetPlans(Internet selectedInternet);
        Task<HttpStatusCode?> PostInternetChangePlan(long consumerNumber, int newPlanId);
        Task<TopUpRequestResponse> PostWirelessBroadbandTopUp(DataPack dataPack);
        /// <summary>
        /// Takes the request URL and the plan id as strings.
        /// </summary>
        Task<HttpStatusCode?> PostWirelessBroadbandChangePlan(string changePlanRequestURL, string changePlanID);
    }
}
