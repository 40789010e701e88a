/*
 * Loads the customer's dashboard from the web API, keeps its product summary, balances and links
 * in properties, and sends top-ups, plan changes and bottled-gas orders. GetProducts fills the
 * cached state. PostInternetTopUp and PostLpgOrder then edit the cached Products in place and
 * publish RefreshDashboardFromCacheMessage, so listeners redraw from the cache instead of fetching
 * again. The account number comes from secure storage and the customer number from the
 * IoC-resolved account info service. The request helpers, storage and messenger are inherited
 * members. Every public call catches exceptions, logs them and returns null or false instead of
 * throwing.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models.WebResponses.Account;
using CustomerMobile.Core.Models.WebResponses.Dashboard;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Wireless;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Tracking;
using CustomerMobile.Core.Models.WebResponses.LpgTopUp;
using CustomerMobile.Core.Models.WebResponses.TopUp;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using Newtonsoft.Json;
using MvvmCross.Binding.Extensions;
using CustomerMobile.Core.Models.WebResponses.ChangePlan;
using System.Text;
using CustomerMobile.Core.Models.WebResponses.MessageCentre;

namespace CustomerMobile.Core.Services
{
    /// <summary>
    /// Holds the last good dashboard as shared state for the app. The request methods below depend
    /// on GetProducts having filled Products first.
    /// </summary>
    public class ProductService : BaseWebService, IProductService
    {
        private IAuthenticationService _authenticationService;
        private IAnalyticsService _analyticsService;
        /// <summary>
        /// GetProducts writes each of these dashboard-derived properties, and only does so after a
        /// 200 response that carries a product summary. Until then they hold whatever the previous
        /// successful load left.
        /// </summary>
        public TrackingAddress[] TrackingAddresses { get; private set; }
        public string UnderstandMyBillUrl { get; private set; }
        /// <summary>
        /// These three have public setters, so other code can also change them. GetProducts sets
        /// RefreshDashboardOnAppear back to false after every successful load.
        /// </summary>
        public string WebChatUrl { get; set; }
        public bool RefreshDashboardOnAppear { get; set; }
        public bool ShowWhatsNew { get; set; }

        public string PersonalSettingsUrl { get; private set; }
        public string ManageAccountsUrl { get; private set; }
        public string BankingTermsAndConditionsUrl { get; private set; }
        public string SmoothPayTermsAndConditionsUrl { get; private set; }
        public string DirectDebitTermsAndConditionsUrl { get; private set; }
        public string TransactionHistoryUrl { get; private set; }
        public string CreditCardDirectDebitTermsAndConditionsUrl { get; private set; }
        public string PrivacyPolicyUrl { get; private set; }
        public string TermsAndConditionsUrl { get; private set; }
        public string FaqUrl { get; private set; }
        public string ContactUsUrl { get; private set; }

        /// <summary>
        /// Null until GetProducts succeeds. PostInternetTopUp and PostLpgOrder change its contents
        /// in place rather than replacing it.
        /// </summary>
        public ProductSummary Products { get; private set; }
        public BalanceSummary BalanceSummary { get; private set; }
        public decimal Surcharge { get; private set; }

        /// <summary>
        /// GetProducts clears both discount values on every response from the server that is not a
        /// maintenance response, then rebuilds them from a success body.
        /// </summary>
        public Balance ReinstatePromptPaymentDiscountBalance { get; set; }
        public decimal? ReinstatedPromptPaymentDiscountsTotal { get; private set; }
        public decimal? LPGDeliveryCancelFee { get; private set; }

        /// <summary>
        /// Changes only when a success response includes WaitWindowDelay and is never cleared, so a
        /// response without it keeps the earlier delay.
        /// </summary>
        public int? LoadDelay { get; private set; }

        public MessageSummary MessageSummary { get; set; }

        /// <summary>
        /// The last order the server confirmed with a 200 and a parseable body. A failed order does
        /// not clear it.
        /// </summary>
        public PostLpgOrderResponse LpgOrderResponse { get; private set; }

        public ProductService(IAuthenticationService authenticationService, IAnalyticsService analyticsService)
        {
            _authenticationService = authenticationService;
            _analyticsService = analyticsService;
        }

        /// <summary>
        /// Returns true only when the server answers exactly 200 with a non-null ProductSummary. A
        /// maintenance response returns false without any logout. Every other failure path may log
        /// the user out, depending on forceLogoutOnError. A caller-requested cancellation returns
        /// false quietly.
        /// </summary>
        public async Task<bool> GetProducts(AccountV2 account, bool forceLogoutOnError = false, CancellationToken? ct = null)
        {
            try
            {
                // Example: an account whose number is "12345" gives ProductsUrl + "/12345". A null
                // account or a null number uses the bare ProductsUrl.
                string url = account?.AccountNumber == null ? StringConstants.Web.ProductsUrl 
                    : $"{StringConstants.Web.ProductsUrl}/{account.AccountNumber}";


                // The token is never passed to the request itself. Cancellation is only noticed at
                // this check and the one after the response arrives, and either check throws
                // OperationCanceledException into the catch below.
                if (ct != null)
                    ct.Value.ThrowIfCancellationRequested();


                var response = await PerformGetAsync(url);

                // When this returns false, the method returns false straight away and skips the
                // forced logout used for the other failures.
                if (await CheckNotDownForMaintenance(response))
                {
                    if (ct != null)
                        ct.Value.ThrowIfCancellationRequested();

                    var stream = await response.Content.ReadAsStreamAsync();

                    // Accepts any 2xx status here, so the prompt-payment discount fields are
                    // refreshed even for responses the exact-200 check below rejects.
                    if (response.IsSuccessStatusCode)
                    {
                        var dashboard = DeserializeJsonFromStream<Dashboard>(stream);

                        if (dashboard?.WaitWindowDelay != null)
                        {
                            LoadDelay = dashboard.WaitWindowDelay.Value; 
                        }

                        // Reset before recomputing so a discount balance from a previous dashboard
                        // or account does not survive a response that has none.
                        ReinstatePromptPaymentDiscountBalance = null;
                        ReinstatedPromptPaymentDiscountsTotal = null;
                        // With null propagation a missing summary or list compares as null > 0,
                        // which is false, so both values stay null.
                        if (dashboard?.BalanceSummary?.Balances?.Count() > 0)
                        {
                            // Picks the first balance whose reinstatement minimum is positive.
                            // Example: balances with minimums 0 and 25.50 select the 25.50 one. If
                            // its discounts have recoverable amounts 10 and 5.50, the total is
                            // 15.50.
                            ReinstatePromptPaymentDiscountBalance = dashboard.BalanceSummary.Balances.Where(x => x.MinimumPaymentForPPDReinstate.HasValue && x.MinimumPaymentForPPDReinstate > 0m).FirstOrDefault();
                            ReinstatedPromptPaymentDiscountsTotal = ReinstatePromptPaymentDiscountBalance?.Discounts.Sum(x => x.RecoverableAmount);
                        }
                        
                        var customerState = Mvx.IoCProvider.Resolve<IAccountInfoService>().CustomerState;

                        // If we got the proper response, update our submodels
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            // A 200 whose body lacks ProductSummary is treated as a failure and
                            // leaves every cached value untouched.
                            if (dashboard?.ProductSummary != null)
                            {
                                Products = dashboard.ProductSummary;
                                BalanceSummary = dashboard.BalanceSummary;
                                // An absent surcharge becomes 0 rather than null.
                                Surcharge = dashboard.Surcharge.GetValueOrDefault();
                                LPGDeliveryCancelFee = dashboard.LPGDeliveryCancelFee;
                                MessageSummary = dashboard.MessageSummary;
                                BankingTermsAndConditionsUrl = dashboard.BankingTermsAndConditionsUrl;
                                SmoothPayTermsAndConditionsUrl = dashboard.SmoothPayTermsAndConditionsUrl;
                                CreditCardDirectDebitTermsAndConditionsUrl = dashboard.CreditCardDirectDebitTermsAndConditionsUrl;
                                DirectDebitTermsAndConditionsUrl = dashboard.DirectDebitTermsAndConditions;
                                PersonalSettingsUrl = dashboard.PersonalSettingsUrl;
                                ManageAccountsUrl = dashboard.ManageAccountsUrl;
                                PrivacyPolicyUrl = dashboard.PrivacyPolicyUrl;
                                TermsAndConditionsUrl = dashboard.TermsAndConditionsUrl;
                                FaqUrl = dashboard.FaqUrl;
                                ContactUsUrl = dashboard.ContactUsUrl;
                                WebChatUrl = dashboard.WebChatUrl;
                                RefreshDashboardOnAppear = false;
                                UnderstandMyBillUrl = dashboard.UnderstandMyBillUrl;
                                TransactionHistoryUrl = dashboard.TransactionHistoryUrl;
                                ShowWhatsNew = dashboard.ShowWhatsNew;
                                TrackingAddresses = dashboard.TrackingAddress;
                                return true;
                            }
                        }
                    }

                }
                else
                {
                    return false;
                }

                // Reached for non-success statuses, for 2xx codes other than 200, and for a 200
                // without a product summary.
                DestroyTokenAndForceLogoutIfNeeded(forceLogoutOnError);
                return false;
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation the caller asked for is not an error, so there is no logout and no
                // log entry. An OperationCanceledException without a cancelled caller token, such
                // as an HttpClient timeout, is handled like any other failure.
                if (ct != null && ct.Value.IsCancellationRequested == true)
                {
                    return false;
                }

                DestroyTokenAndForceLogoutIfNeeded(forceLogoutOnError);
                LogException(ex);
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception, including a JSON parse error or a body that cannot be read,
                // logs the user out if that was requested, then logs the error.
                DestroyTokenAndForceLogoutIfNeeded(forceLogoutOnError);
                LogException(ex);
                return false;
            }
        }

        // Log user out if requested
        private void DestroyTokenAndForceLogoutIfNeeded(bool forceLogout)
        {
            if (forceLogout)
            {
                _authenticationService.DestroyTokenAndForceLogOut(true);
            }
        }


        /// <summary>
        /// Returns the packs only for a 200 response with at least one available pack. An empty
        /// list, an error status and an exception all give null, so callers cannot tell them apart.
        /// </summary>
        public async Task<GetTopUpPacksResponse> GetInternetTopUpPacks(Internet selectedInternet)
        {
            try
            {
                string selectedAccountNumber = _secureStorageService.GetValue("Storage.SelectedAccountNumber");

                string url = string.Format(StringConstants.Web.GetTopUpPacks, selectedAccountNumber, selectedInternet.InternetNameId);
                var response = await PerformGetAsync(url);
                // The body is parsed before the status is checked. An error body that is not valid
                // JSON throws and is logged, and the method returns null.
                var topUps = JsonConvert.DeserializeObject<GetTopUpPacksResponse>(await response.Content.ReadAsStringAsync());
                if (response.StatusCode == HttpStatusCode.OK && topUps != null && topUps.AvailablePacks != null && topUps.AvailablePacks.Length > 0)
                {
                    return topUps;
                }

                return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }


        /// <summary>
        /// The pack's own TopUpURL is formatted into the request address. The result always carries
        /// the HTTP status. The method returns null only when an exception occurs.
        /// </summary>
        public async Task<TopUpRequestResponse> PostWirelessBroadbandTopUp(DataPack dataPack)
        {
            try
            {
                string url = string.Format(StringConstants.Web.PostWirelessBroadbandTopUpPack, dataPack.TopUpURL);

                var dataPackRequest = new WirelessBroadbandTopUpRequest();
                dataPackRequest.DataPackId = dataPack.DataPackID;

                var request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Content = new StringContent(JsonConvert.SerializeObject(dataPackRequest), Encoding.UTF8, "application/json");
                var response = await PerformSendAsync(request);
                var topUpRequestResponse = JsonConvert.DeserializeObject<TopUpRequestResponse>(await response.Content.ReadAsStringAsync());

                // JsonConvert gives null for an empty body, so an empty object is created to hold
                // the status code.
                if (topUpRequestResponse == null)
                    topUpRequestResponse = new TopUpRequestResponse();

                topUpRequestResponse.StatusCode = response.StatusCode;
                
                // Analytics fire only on exactly 200. Other statuses still return the response
                // with their code.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    _analyticsService.TrackEvent("wireless_broadband_topup");
                }

                return topUpRequestResponse;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Sends the new product id as a JSON body to the address built from the given request URL.
        /// Callers receive only the HTTP status, or null after an exception.
        /// </summary>
        public async Task<HttpStatusCode?> PostWirelessBroadbandChangePlan(string changePlanRequestURL, string changePlanID)
        {
            try
            {
                string url = string.Format(StringConstants.Web.PostWirelessBroadbandChangePlan, changePlanRequestURL);

                var changePlanRequest = new WirelessBroadbandChangePlanRequest();
                changePlanRequest.ProductId = changePlanID;

                var request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Content = new StringContent(JsonConvert.SerializeObject(changePlanRequest), Encoding.UTF8, "application/json");
                var response = await PerformSendAsync(request);
                var changePlanResponse = JsonConvert.DeserializeObject<TopUpRequestResponse>(await response.Content.ReadAsStringAsync());

                if (changePlanResponse == null)
                    changePlanResponse = new TopUpRequestResponse();

                changePlanResponse.StatusCode = response.StatusCode;

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    _analyticsService.TrackEvent("wireless_broadband_changeplan");
                }

                return response.StatusCode;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Sends a top-up for the selected account. On a 200 with a non-blank body, it swaps the
        /// service entry in the cached Products for the updated one the server returns. It returns
        /// the HTTP status code, or null after an exception.
        /// </summary>
        public async Task<HttpStatusCode?> PostInternetTopUp(TopUpPack topUpPack, Internet selectedInternet)
        {
            try
            {
                string selectedAccountNumber = _secureStorageService.GetValue("Storage.SelectedAccountNumber");

                string url = string.Format(StringConstants.Web.PostTopUpPack, selectedAccountNumber);

                var topUpRequest = new PostTopUpPackRequest();
                // int.Parse throws FormatException for a non-numeric customer number, pack id or
                // account number. The catch logs it and the method returns null before any request
                // is sent.
                topUpRequest.CustomerNumber = int.Parse(Mvx.IoCProvider.Resolve<IAccountInfoService>().CurrentCustomerNumber);
                topUpRequest.PackId = int.Parse(topUpPack.PackId);
                topUpRequest.AccountNo = int.Parse(selectedAccountNumber);
                topUpRequest.InternetServiceAccountName = selectedInternet.InternetNameId;

                var request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Content = new StringContent(JsonConvert.SerializeObject(topUpRequest), Encoding.UTF8, "application/json");
                var response = await PerformSendAsync(request);

                var topUpRequestResponseString = await response.Content.ReadAsStringAsync();
                if (!string.IsNullOrWhiteSpace(topUpRequestResponseString) && response.StatusCode == HttpStatusCode.OK)
                {
                    _analyticsService.TrackEvent("net_plan_topup");
                    Internet updatedInternet =  JsonConvert.DeserializeObject<Internet>(topUpRequestResponseString);

                    if (updatedInternet != null)
                    {
                        // Matches the cached entry by InternetNameId and overwrites it at the same
                        // position, so the dashboard shows the new allowance without another
                        // GetProducts call.
                        var existingInternet = Products.Internet.Where(x => x.InternetNameId == updatedInternet.InternetNameId).FirstOrDefault();
                        int index = Products.Internet.GetPosition(existingInternet);
                        Products.Internet[index] = updatedInternet;

                        // Tells subscribers to redraw from the updated cache rather than reload
                        // from the server.
                        var dashboardMessage = new RefreshDashboardFromCacheMessage(this);
                        _messenger.Publish<RefreshDashboardFromCacheMessage>(dashboardMessage);
                    }
                }


                // Any non-exception outcome returns the status, even when the body was blank and
                // the cache was left unchanged.
                return response.StatusCode;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Unlike GetInternetTopUpPacks, this returns an empty array as-is. It returns null only
        /// for a non-200 status, a null parse result or an exception.
        /// </summary>
        public async Task<GetLpgOptionsResponse[]> GetLpgOptions(BottledGas selectedBottleGas)
        {
            try
            {
                string url = string.Format(StringConstants.Web.LpgTopUpPack, selectedBottleGas.Consumer);
                var response = await PerformGetAsync(url);
                var lpgTopUps = JsonConvert.DeserializeObject<GetLpgOptionsResponse[]>(await response.Content.ReadAsStringAsync());
                if (response.StatusCode == HttpStatusCode.OK && lpgTopUps != null)
                {
                    return lpgTopUps;
                }

                return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        public async Task<HttpStatusCode?> PostLpgOrder(GetLpgOptionsResponse topUpPack, BottledGas selectedBottledGas)
        {
            try
            {
                string selectedAccountNumber = _secureStorageService.GetValue("Storage.SelectedAccountNumber");

                string customerNumber = Mvx.IoCProvider.Resolve<IAccountInfoService>().CurrentCustomerNumber;

                string url = StringConstants.Web.LpgTopUpOrder;

                // The server needs numeric account and customer numbers, so a non-numeric stored
                // value throws here and the method returns null. The access arrangement is always
                // sent as an empty string.
                var topUpLpgRequest = new PostLpgOrderRequest
                {
                    Account = int.Parse(selectedAccountNumber),
                    Consumer = selectedBottledGas.Consumer,
                    Customer = int.Parse(customerNumber),
                    Quantity = topUpPack.Quantity,
                    SpecialAccessArrangement = "",
                    SpecialDeliveryInstructions = selectedBottledGas.DeliveryInstructions
                };

                var request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Content = new StringContent(JsonConvert.SerializeObject(topUpLpgRequest), Encoding.UTF8, "application/json");
                var response = await PerformSendAsync(request);

                var topUpLpgRequestResponse = JsonConvert.DeserializeObject<PostLpgOrderResponse>(await response.Content.ReadAsStringAsync());

                // The order counts as placed only when the status is 200 and the body parses to an
                // order response.
                if (response.StatusCode == HttpStatusCode.OK && topUpLpgRequestResponse != null)
                {
                    _analyticsService.TrackEvent("lpg_order");
                    LpgOrderResponse = topUpLpgRequestResponse;

                    // Records the quantity and current UTC time on the matching cached bottle
                    // entry. If no entry matches the consumer, the cache stays as it was, but the
                    // refresh message is still published.
                    var existingBottleGas = Products.BottledGas.Where(x => x.Consumer == selectedBottledGas.Consumer).FirstOrDefault();
                    if (existingBottleGas != null)
                    {
                        existingBottleGas.LastOrderQuantity = topUpPack.Quantity;
                        existingBottleGas.LastOrderDate = DateTime.UtcNow;
                    }

                    var dashboardMessage = new RefreshDashboardFromCacheMessage(this);
                    _messenger.Publish<RefreshDashboardFromCacheMessage>(dashboardMessage);
                }

                return response.StatusCode;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Consumer is nullable and .Value throws when it has no value. The catch logs that and
        /// returns null, the same as a non-200 status or an empty plan list.
        /// </summary>
        public async Task<InternetPlan[]> GetAvailableInternetPlans(Internet selectedInternet)
        {
            try
            {
                string selectedAccountNumber = _secureStorageService.GetValue("Storage.SelectedAccountNumber");
                string url = string.Format(StringConstants.Web.GetAvailablePlans, selectedAccountNumber, selectedInternet.Consumer.Value);

                var response = await PerformGetAsync(url);

                var internetPlans = JsonConvert.DeserializeObject<InternetPlan[]>(await response.Content.ReadAsStringAsync());

                if (response.StatusCode == HttpStatusCode.OK && internetPlans != null && internetPlans.Length > 0)
                {
                    return internetPlans;
                }

                return null;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// All three identifiers go into the URL, so the PATCH carries no body. It returns the HTTP
        /// status, or null after an exception. The cached Products is not changed, so a later
        /// GetProducts is needed to show the new plan.
        /// </summary>
        public async Task<HttpStatusCode?> PostInternetChangePlan(long consumerNumber, int newPlanId)
        {
            try
            {
                string selectedAccountNumber = _secureStorageService.GetValue("Storage.SelectedAccountNumber");

                string url = string.Format(StringConstants.Web.InternetChangePlan, selectedAccountNumber, consumerNumber, newPlanId);

                // The request method is created from the literal verb string "PATCH".
                var request = new HttpRequestMessage(new HttpMethod("PATCH"), url);

                var response = await PerformSendAsync(request);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    _analyticsService.TrackEvent("net_plan_change");
                }

                return response.StatusCode;
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

    }
}
