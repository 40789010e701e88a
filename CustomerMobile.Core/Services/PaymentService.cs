/*
 * Builds and sends the payment calls for the current customer account and turns each HTTP response
 * into a simple result. Card payments, bank transfers and payment-status lookups go through
 * CreatePaymentRequest, which reads the current account and customer number, the product service's
 * surcharge, and any prompt-payment discounts that the amount is large enough to reinstate. Status
 * lookups can be chained into saving a card or setting up a direct debit. Bank-account calls send
 * only the account details. Almost every public method catches exceptions, logs them and returns
 * null, false or a failed result object instead of throwing.
 */
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;
using CustomerMobile.Core.Models.WebResponses.Payment;
using CustomerMobile.Core.Services.Interfaces;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using PaymentAccount = CustomerMobile.Core.Models.WebResponses.Payment.PaymentAccount;

namespace CustomerMobile.Core.Services
{
    /// <summary>
    /// Sending and error logging come from BaseWebService through PerformSendAsync,
    /// PerformGetAsync, PerformDeleteAsync and LogException.
    /// </summary>
    public class PaymentService : BaseWebService, IPaymentService
    {
        /// <summary>
        /// These services are only read from, or called, while a request is built or after a
        /// successful response; none of them is replaced after construction.
        /// </summary>
        private readonly IAccountInfoService _accountInfoService;
        private readonly IProductService _productService;
        private readonly ICreditCardService _creditCardService;
        private readonly ISetupDirectDebitService _directDebitService;
        private readonly IAnalyticsService _analyticsService;

        /// <summary>
        /// Keeps the last response that came back with 200 OK from GetPaymentUrlAsync. A failed
        /// call does not clear it, so it can still hold an earlier payment's data.
        /// </summary>
        public PostPaymentUrlResponse CachedPaymentResponse { get; private set; }

        /// <summary>
        /// The device service argument is accepted but not stored.
        /// </summary>
        public PaymentService(IAccountInfoService accountInfoService, IProductService productService, IDeviceService deviceService, ICreditCardService creditCardService, ISetupDirectDebitService directDebitService, IAnalyticsService analyticsService)
        {
            _accountInfoService = accountInfoService;
            _productService = productService;
            _creditCardService = creditCardService;
            _analyticsService = analyticsService;
            _directDebitService = directDebitService;
        }

        /// <summary>
        /// Returns false when there is no reinstate balance or no minimum payment. Otherwise it
        /// subtracts the sum of the discounts' recoverable amounts from the minimum and compares
        /// the result with the amount.
        /// </summary>
        public bool IsAboveReinstatePromptPaymentDiscountThreshold(decimal amount)
        {
            if (_productService.ReinstatePromptPaymentDiscountBalance != null)
            {
                if (_productService.ReinstatePromptPaymentDiscountBalance.MinimumPaymentForPPDReinstate != null)
                {
                    // For example, a minimum of 50 with recoverable amounts of 10 and 5 leaves 35,
                    // so an amount of 35 returns true and 34.99 returns false.
                    var remainingDiscount = _productService.ReinstatePromptPaymentDiscountBalance.MinimumPaymentForPPDReinstate - _productService.ReinstatePromptPaymentDiscountBalance.Discounts.Sum(x => x.RecoverableAmount);
                    return remainingDiscount <= amount;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the payment page URL from a successful response, or null on a non-OK status or
        /// on any exception, including a body that is not valid JSON.
        /// </summary>
        public async Task<string> GetPaymentUrlAsync(decimal amount, bool isAuthorization = false)
        {
            try
            {
                // This method string is sent to the server as PaymentMethod;
                // PayWithSavedCreditCardAsync and BankTransfer send their own values.
                var paymentMethod = "NonSavedCreditcard";
                var url = StringConstants.Web.PaymentRequestUrl;

                var paymentRequest = CreatePaymentRequest(amount, paymentMethod, isAuthorization);

                HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Post, url);
                requestMessage.Content = new StringContent(JsonConvert.SerializeObject(paymentRequest), Encoding.UTF8, "application/json");

                var response = await PerformSendAsync(requestMessage);

                var responseContent = await response.Content.ReadAsStringAsync();

                // The body is parsed before the status is checked, so a malformed error body ends
                // in the catch block rather than the else branch.
                var json = JsonConvert.DeserializeObject<PostPaymentUrlResponse>(responseContent);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The full response is cached before the URL is returned, so callers can read
                    // its other fields afterwards through CachedPaymentResponse.
                    CachedPaymentResponse = json;
                    return CachedPaymentResponse.PaymentUrl;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exception)
            {
                LogException(exception);
                return null;
            }
        }

        /// <summary>
        /// Charges a stored card by its id. The result is true only for a 200 OK response, and only
        /// then is the "pay_cc" event tracked.
        /// </summary>
        public async Task<bool> PayWithSavedCreditCardAsync(decimal amount, int savedCreditCardId, bool isAuthorization = false)
        {
            try
            {
                var paymentMethod = "SavedCreditcard";
                var url = StringConstants.Web.PaymentPayWithSavedCreditCard;

                // The card id is passed to the request builder, which sends it as
                // SavedCreditCardId; the other card flows leave it null.
                var paymentRequest = CreatePaymentRequest(amount, paymentMethod, isAuthorization, savedCreditCardId);

                HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Post, url);
                requestMessage.Content = new StringContent(JsonConvert.SerializeObject(paymentRequest), Encoding.UTF8, "application/json");

                var response = await PerformSendAsync(requestMessage);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    _analyticsService.TrackEvent("pay_cc");
                }

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception exception)
            {
                LogException(exception);
                return false;
            }
        }

        /// <summary>
        /// The request carries a single account entry for the current account, holding the full
        /// amount. Parsing the customer number with int.Parse throws if it is not numeric. Every
        /// caller wraps this call in its try block, so that ends as a logged failure.
        /// </summary>
        private PostPaymentUrlRequest CreatePaymentRequest(decimal amount, string paymentMethod, bool isAuthorization, int? savedCreditCardId = null, bool addSurcharge = true)
        {
            var paymentAccounts = new PaymentAccount
            {
                AccountName = _accountInfoService.CurrentAccount.AccountName,
                AccountNumber = (long)_accountInfoService.CurrentAccount.AccountNumber,
                Amount = amount
            };

            // Discounts stay null unless the amount reaches the reinstate threshold. When it does,
            // the product service's whole discount array is sent.
            Models.WebResponses.Dashboard.Discount[] discounts = null;
            if (IsAboveReinstatePromptPaymentDiscountThreshold(amount))
            {
                discounts = _productService.ReinstatePromptPaymentDiscountBalance.Discounts;
            }

            // Surcharge is a percentage. BankTransfer passes addSurcharge false, so its total
            // equals the amount.
            var surchargePercentage = addSurcharge ? _productService.Surcharge : 0;

            // TotalWithSurcharge is amount plus amount times the percentage over 100, rounded to 2
            // places: 19.99 at 2 percent is 19.99 + 0.3998 = 20.3898, which gives 20.39.
            // Math.Round on decimal rounds a midpoint to the even digit, so 10.125 becomes 10.12.
            return new PostPaymentUrlRequest
            {
                CustomerNumber = int.Parse(_accountInfoService.CurrentCustomerNumber),
                Accounts = new[] { paymentAccounts },
                Total = amount,
                TotalWithSurcharge = Math.Round(amount + (amount * surchargePercentage / 100), 2),
                SurchargePercentage = surchargePercentage,
                PaymentMethod = paymentMethod,
                IsAuth = isAuthorization,
                EmailAddress = _secureStorageService.GetValue("Storage.CustomerName"),
                Discounts = discounts,
                SavedCreditCardId = savedCreditCardId,
            };
        }

        /// <summary>
        /// Uses the review variant of the status URL template; otherwise it behaves exactly like
        /// GetPaymentStatusAsync(int).
        /// </summary>
        public async Task<PaymentServiceGetPaymentStatusAsyncResult> GetPaymentStatusWithReviewAsync(int paymentId)
        {
            var url = string.Format(StringConstants.Web.PaymentStatusUrlWithReview, paymentId);
            return await GetPaymentStatusAsync(url);
        }

        public async Task<PaymentServiceGetPaymentStatusAsyncResult> GetPaymentStatusAsync(int paymentId)
        {
            var url = string.Format(StringConstants.Web.PaymentStatusUrl, paymentId);
            return await GetPaymentStatusAsync(url);
        }

        /// <summary>
        /// Shared by both public status lookups. It returns a populated result only for a 200 OK
        /// response with a non-null body, and tracks "pay_cc" in that case even if the payment
        /// itself did not succeed.
        /// </summary>
        private async Task<PaymentServiceGetPaymentStatusAsyncResult> GetPaymentStatusAsync(string url)
        {
            try
            {
                var response = await PerformGetAsync(url);

                // The body is parsed before the status check, so a non-JSON body goes to the catch
                // block and gives the same failed result as an error status.
                var json = JsonConvert.DeserializeObject<PaymentStatusResponse>(await response.Content.ReadAsStringAsync());

                if (response.StatusCode == HttpStatusCode.OK && json != null)
                {
                    _analyticsService.TrackEvent("pay_cc");

                    // IsSuccessful is true only when the response's Success value equals the
                    // string "1"; the parsed response is returned either way.
                    return new PaymentServiceGetPaymentStatusAsyncResult
                    {
                        IsSuccessful = json.Success.Equals("1"),
                        PaymentStatusResponse = json
                    };
                }
                else
                {
                    return new PaymentServiceGetPaymentStatusAsyncResult
                    {
                        IsSuccessful = false,
                        PaymentStatusResponse = null
                    };
                }
            }
            catch (Exception exception)
            {
                // Failures from the HTTP call, reading the body or parsing are all reduced to
                // IsSuccessful false with no response attached.
                LogException(exception);
                return new PaymentServiceGetPaymentStatusAsyncResult
                {
                    IsSuccessful = false,
                    PaymentStatusResponse = null
                };
            }
        }

        /// <summary>
        /// Saves the card only after a successful status. The card is saved using the PaymentId
        /// from the status response, not the paymentId argument. Returns null when the status
        /// lookup fails.
        /// </summary>
        public async Task<string> GetPaymentStatusAsyncAndSaveCreditCardAuthorization(int paymentId)
        {
            var result = await GetPaymentStatusAsync(paymentId);

            if (result.IsSuccessful)
            {
                return await _creditCardService.SaveCreditCard(result.PaymentStatusResponse.PaymentId);
            }

            return null;
        }

        /// <summary>
        /// Submits the direct debit setup only after the payment status is confirmed. It is keyed
        /// on the PaymentId from the status response.
        /// </summary>
        public async Task<DirectDebitSubmitWebResponse> GetPaymentStatuscAndSetupDirectDebitAsync(int paymentId)
        {
            var result = await GetPaymentStatusAsync(paymentId);

            if (result.IsSuccessful)
            {
                return await _directDebitService.SubmitNewSetupDirectDebitAsync(result.PaymentStatusResponse.PaymentId);
            }

            // Callers always get a response object, with Success false when the status lookup
            // failed, rather than null.
            return new DirectDebitSubmitWebResponse
            {
                Success = false
            };
        }

        /// <summary>
        /// Returns the parsed validation response only for 200 OK with a non-null body; otherwise
        /// it returns null, so callers cannot tell a rejected number from a failed call.
        /// </summary>
        public async Task<ValidateBankAccountResponse> ValidateBankAccountNumber(string bankAccountNumber)
        {
            try
            {
                // The account number is formatted straight into the URL template as given.
                var url = string.Format(StringConstants.Web.PaymentValidateBankAccountNumber, bankAccountNumber);
                var response = await PerformGetAsync(url);

                var json = JsonConvert.DeserializeObject<ValidateBankAccountResponse>(await response.Content.ReadAsStringAsync());

                if (response.StatusCode == HttpStatusCode.OK && json != null)
                {
                    return json;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exception)
            {
                LogException(exception);
                return null;
            }
        }

        /// <summary>
        /// Builds the bank account body used by the transfer, direct debit, register and update
        /// calls.
        /// </summary>
        private BankAccount CreateBankAccount(string bankAccountNumber, string accountHolder, string bank)
        {
            return new BankAccount
            {
                AccountNumber = bankAccountNumber,
                AccountHolder = accountHolder,
                BankName = bank
            };
        }

        /// <summary>
        /// Wraps the bank account details and a payment request into one body. Returns true only on
        /// 200 OK, which is also the only case where "pay_dd" is tracked.
        /// </summary>
        public async Task<bool> BankTransfer(decimal amount, string bankAccountNumber, string accountHolder, string bank)
        {
            try
            {
                var paymentMethod = "BankTransfer";
                var url = StringConstants.Web.PaymentBankTransfer;

                var bankAccount = CreateBankAccount(bankAccountNumber, accountHolder, bank);
                // This request is built without authorization, without a saved card and without a
                // surcharge, so TotalWithSurcharge equals the amount.
                var paymentRequest = CreatePaymentRequest(amount, paymentMethod, false, null, false);

                var bankTransferRequest = new BankAccountTransferRequest
                {
                    BankAccountDetails = bankAccount,
                    BankPaymentDetails = paymentRequest
                };

                HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Post, url);
                requestMessage.Content = new StringContent(JsonConvert.SerializeObject(bankTransferRequest), Encoding.UTF8, "application/json");

                var response = await PerformSendAsync(requestMessage);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    _analyticsService.TrackEvent("pay_dd");
                }

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception exception)
            {
                LogException(exception);
                return false;
            }
        }

        /// <summary>
        /// Sends only the bank account details. A true result and the "setup_dd" event both depend
        /// on a 200 OK response.
        /// </summary>
        public async Task<bool> SetupDirectDebit(string bankAccountNumber, string accountHolder, string bank)
        {
            try
            {
                var url = StringConstants.Web.PaymentDirectDebit;

                var bankAccount = CreateBankAccount(bankAccountNumber, accountHolder, bank);

                HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Post, url);
                requestMessage.Content = new StringContent(JsonConvert.SerializeObject(bankAccount), Encoding.UTF8, "application/json");

                var response = await PerformSendAsync(requestMessage);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    _analyticsService.TrackEvent("setup_dd");
                }

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception exception)
            {
                LogException(exception);
                return false;
            }
        }

        /// <summary>
        /// Uses the bank register URL with the same body as SetupDirectDebit, and tracks the same
        /// "setup_dd" event on success.
        /// </summary>
        public async Task<bool> AddAccount(string bankAccountNumber, string accountHolder, string bank)
        {
            try
            {
                var url = StringConstants.Web.PaymentBankRegister;

                var bankAccount = CreateBankAccount(bankAccountNumber, accountHolder, bank);

                HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Post, url);
                requestMessage.Content = new StringContent(JsonConvert.SerializeObject(bankAccount), Encoding.UTF8, "application/json");

                var response = await PerformSendAsync(requestMessage);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    _analyticsService.TrackEvent("setup_dd");
                }

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception exception)
            {
                LogException(exception);
                return false;
            }
        }

        /// <summary>
        /// Sends the account details with PUT to the same URL that BankTransfer posts to. Returns
        /// true, and tracks "replace_dd", only on 200 OK.
        /// </summary>
        public async Task<bool> UpdateAccountInfo(string bankAccountNumber, string accountHolder, string bank)
        {
            try
            {
                var url = StringConstants.Web.PaymentBankTransfer;

                var bankAccount = CreateBankAccount(bankAccountNumber, accountHolder, bank);

                HttpRequestMessage requestMessage = new HttpRequestMessage(HttpMethod.Put, url);
                requestMessage.Content = new StringContent(JsonConvert.SerializeObject(bankAccount), Encoding.UTF8, "application/json");

                var response = await PerformSendAsync(requestMessage);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    _analyticsService.TrackEvent("replace_dd");
                }

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception exception)
            {
                LogException(exception);
                return false;
            }
        }

        /// <summary>
        /// The account number goes into the URL template; no body is sent. A status other than 200
        /// OK, including another 2xx code, returns false.
        /// </summary>
        public async Task<bool> DeleteBankAccount(string bankAccountNumber)
        {
            try
            {
                var url = string.Format(StringConstants.Web.PaymentDeleteBankAccount, bankAccountNumber);

                var response = await PerformDeleteAsync(url);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    _analyticsService.TrackEvent("delete_dd");
                }

                return response.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception exception)
            {
                LogException(exception);
                return false;
            }
        }
    }
}
