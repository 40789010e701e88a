/*
 * Shows a payment web page and, once the flow redirects, works out the payment outcome from the
 * payment service's cached response. Prepare must run first, since it sets the URL, the title and
 * the payment type that Redirected switches on. Redirected checks the connection and the cached
 * payment id, then picks one of three handlers. Direct debit setup leads to a success message
 * screen. Card authorisation shows an alert whose completion closes the view, and also publishes a
 * card list refresh. Any other type leads to a payment success screen. Failures stop the loading
 * animation and report through OnError, or through a maintenance check.
 */
using System;
using System.Threading.Tasks;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Payment
{
    public class PaymentWebViewModel : WebViewModel, IMvxViewModel<PaymentWebViewModelParameter>
    {
        /// <summary>
        /// Generic error text for when no payment id is cached or the service returns nothing
        /// usable.
        /// </summary>
        const string _paymentErrorReportString = "Payment was unsuccessful";

        IPaymentService _paymentService;
        IMvxMessenger _messenger;
        IAnalyticsService _analyticsService;
        IExternalBrowserService _externalBrowserService;
        private readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// Set only in Prepare; any value other than DirectDebitSetup or Authorisation takes the
        /// default payment branch.
        /// </summary>
        PaymentWebViewType _paymentType;

        // Cache Properties from payment service
        // can't cache these in init, because cache doesn't have them at that time.
        public string SuccessUrl => _paymentService.CachedPaymentResponse.SuccessUrl;
		/// <summary>
		/// Both URLs are read from the service's cached response on every access, so they follow
		/// whatever response is cached at that moment.
		/// </summary>
		public string FailureUrl => _paymentService.CachedPaymentResponse.FailureUrl;

        public PaymentWebViewModel(
            IPaymentService paymentService,
            IAlertService alertService,
            IMvxMessenger messenger,
            IAnalyticsService analyticsService,
            IExternalBrowserService externalBrowserService,
            IMvxNavigationService navigationService)
        {
            _paymentService = paymentService;
            _alertService = alertService;
            _messenger = messenger;
            _analyticsService = analyticsService;
            _externalBrowserService = externalBrowserService;
            // Only the navigation service is null-checked, so a missing one fails here rather than
            // at the first navigation.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        /// <summary>
        /// UrlString and Title belong to the WebViewModel base class; this copies the parameter
        /// into them before the page loads.
        /// </summary>
        public void Prepare(PaymentWebViewModelParameter parameter)
        {
            UrlString = parameter.UrlString;
            Title = parameter.Title;
            _paymentType = parameter.PaymentType;
        }

        public void OpenExternalBrowser(string url)
        {
            _externalBrowserService.OpenUrl(url);
        }

        /// <summary>
        /// Being async void, callers cannot await it. When CheckConnection returns false, with
        /// CloseSelf passed to it, nothing else runs here, and that includes stopping the loading
        /// animation.
        /// </summary>
        public async void Redirected()
        {
            if (_paymentService.CheckConnection(CloseSelf))
            {
                // Every handler below reads PaymentId.Value, so this check is what stops them
                // throwing on a null id.
                if (_paymentService.CachedPaymentResponse.PaymentId.HasValue)
                {
                    switch (_paymentType)
                    {
                        case PaymentWebViewType.DirectDebitSetup:
                            await ProcessPaymentDirectDebit();
                            break;
                        case PaymentWebViewType.Authorisation:
                            await ProcessPaymentAuthorisation();
                            break;
                        default:
                            await ProcessDefaultPayment();
                            break;
                    }
                }
                else
                {
                    _loadingAnimationService.Stop();
                    OnError(_paymentErrorReportString);
                }
            }
        }

        async Task ProcessPaymentDirectDebit()
        {
            // Asks for the status and sets up direct debit in one call; the animation stops as
            // soon as it returns, whatever the outcome.
            var paymentResponse = await _paymentService.GetPaymentStatuscAndSetupDirectDebitAsync(_paymentService.CachedPaymentResponse.PaymentId.Value);
            _loadingAnimationService.Stop();

            // A null response shows the generic error. Success false shows the server's message.
            // Success true logs an analytics event and then pushes the success message screen.
            if (paymentResponse != null)
                if (paymentResponse.Success)
                {
                    _analyticsService.TrackEvent("setup_dd");

                    var successMessage = new SuccessMessage()
                    {
                        Message = paymentResponse.Message,
                        Type = SuccessMessageType.CreditCard
                    };

                    await _navigationService.Navigate<SuccessMessageViewModel, SuccessMessage>(successMessage, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
                }
                else
                    OnError(paymentResponse.Message);
            else
                OnError(_paymentErrorReportString);
        }

        async Task ProcessPaymentAuthorisation()
        {
            // The result is a plain string, and only an exact, case-sensitive "success" counts as
            // success. For example "Success" or any error text falls through to the branch below.
            var authorisationResult = await _paymentService.GetPaymentStatusAsyncAndSaveCreditCardAuthorization(_paymentService.CachedPaymentResponse.PaymentId.Value);
            _loadingAnimationService.Stop();

            if (authorisationResult != null)
            {
                if (authorisationResult.Equals("success"))
                {
                    _analyticsService.TrackEvent("setup_cc");
                    _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("CreditCardAddSuccessfulMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), CloseSelf);
                    // Sent with this view model as the sender so that subscribers can reload their
                    // card lists.
                    _messenger.Publish(new RefreshCreditCardListMessage(this));
                }
                else if (!await CheckAndHandleDownForMaintenance(false))
                    _alertService.DisplayAlertWithCompletionBlock(null, authorisationResult, _localizableStringsService.GetStringForKey("AlertOkText"), CloseSelf);
            }
            else
                OnError(_paymentErrorReportString);
        }

        async Task ProcessDefaultPayment()
        {
            var paymentResult = await _paymentService.GetPaymentStatusAsync(_paymentService.CachedPaymentResponse.PaymentId.Value);
            _loadingAnimationService.Stop();

            // On success, the PaymentId from the returned status, not the one in the cache, goes
            // into the success screen's parameter.
            if (paymentResult.IsSuccessful)
            {
                var param = new PaymentSuccessViewModelParameter()
                {
                    AppLinkType = AppLinkType.Settings,
                    CreditCardPaymentId = paymentResult.PaymentStatusResponse.PaymentId,
                    PaymentType = PaymentType.CreditCard,
                };
                await _navigationService.Navigate<PaymentSuccessViewModel, PaymentSuccessViewModelParameter>(param, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
            }
            else if (!await CheckAndHandleDownForMaintenance(false))
                OnError(_paymentErrorReportString);
        }
    }
}
