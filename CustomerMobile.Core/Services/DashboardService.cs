/*
 * Prepares the data shown after sign-in. It checks login and connectivity, then copies the
 * customer name and account list out of the stored authentication token into the account info
 * service. It then loads the accounts summary and the products for the current account, and
 * fetches the what's-new text. PrepareData is the only public entry point. A failure inside
 * RetrieveProductInfo is reported as a response whose WhatsNew is null, not as an exception.
 */
using System;
using System.Threading.Tasks;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;

namespace CustomerMobile.Core.Services
{
    public class DashboardService : IDashboardService
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly IAccountInfoService _accountInfoService;
        private readonly IProductService _productService;
        private readonly IWhatsNewService _whatsNewService;
		private readonly ISecureStorageService _secureStorageService;
        private readonly IDiagnosticsService _diagnosticsService;

        public DashboardService(IAuthenticationService authenticationService, 
                                IAccountInfoService accountInfoService, 
                                IProductService productService, 
                                IWhatsNewService whatsNewService,
							    ISecureStorageService secureStorageService,
                                IDiagnosticsService diagnosticsService)
        {
            _authenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));

            _accountInfoService = accountInfoService ?? throw new ArgumentNullException(nameof(accountInfoService));

            _productService = productService ?? throw new ArgumentNullException(nameof(productService));

            _whatsNewService = whatsNewService ?? throw new ArgumentNullException(nameof(whatsNewService));

            _secureStorageService = secureStorageService ?? throw new ArgumentNullException(nameof(secureStorageService));

            _diagnosticsService = diagnosticsService;
        }

        public async Task<PrepareDataResponse> PrepareData()
        {

            // Skips all network work when the user is not logged in or is offline, returning the
            // same null WhatsNew as a failed load.
            if (!_authenticationService.IsLoggedIn() || !_accountInfoService.CheckConnection())
            {
                return new PrepareDataResponse { WhatsNew = null };
            }

            // This extraction runs outside the try below, so an exception from it reaches the
            // caller; an empty or whitespace name leaves the existing CustomerName untouched.
            string customerName = _secureStorageService.GetValue("Storage.AuthenticationToken").ExtractCustomerName();

            if (!string.IsNullOrWhiteSpace(customerName))
            {
                _accountInfoService.CustomerName = customerName;
            }

            try
            {
                var whatsNew = await RetrieveProductInfo();

                return new PrepareDataResponse
                {
                    WhatsNew = whatsNew
                };
            }
            catch (Exception)
            {
                // Any exception from RetrieveProductInfo, including its private
                // RetrieveProductInfoException, becomes a null WhatsNew here.
                return new PrepareDataResponse { WhatsNew = null };
            }
        }

        /// <summary>
        /// The steps run in a fixed order: summary, then accounts from the token, then products for
        /// CurrentAccount, then what's new. A false result from either boolean step throws and
        /// skips the remaining steps.
        /// </summary>
        private async Task<string> RetrieveProductInfo()
        {
            var accountResult = _accountInfoService.GetAccountsSummary();

            if (!accountResult)
            {
                throw new RetrieveProductInfoException();
            }

            // A null account list keeps whatever Accounts already held.
            var  accountDetails = _secureStorageService.GetValue("Storage.AuthenticationToken").ExtractAccounts();
            if(accountDetails != null)
            {
                _accountInfoService.Accounts = accountDetails.ToArray(); 
            }

            var result = await _productService.GetProducts(_accountInfoService.CurrentAccount);

            if (!result)
            {
                throw new RetrieveProductInfoException();
            }

            var whatsNews = await _whatsNewService.GetWhatsNewAsync();

            // Null or empty what's-new text becomes "", so a successful load never yields null and
            // PrepareData's null stays reserved for failure.
            return string.IsNullOrEmpty(whatsNews) ? "" : whatsNews;
        }

        private class RetrieveProductInfoException : Exception
        {
            public RetrieveProductInfoException() { }
        }
    }
}
