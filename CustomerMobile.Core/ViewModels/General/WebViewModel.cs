/*
 * Base for modal web-page screens: keeps the URL to load and wraps the loading animation,
 * connectivity check and error handling the view calls. Its services are resolved from the IoC
 * container in the constructor and are protected so derived screens use the same instances;
 * AuthenticatedWebViewModel extends it and overrides OnError.
 */
using System;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using MvvmCross;

namespace CustomerMobile.Core.ViewModels.General
{
    public class WebViewModel : BaseModalViewModel
    {
        protected ILocalizableStringsService _localizableStringsService;
        protected ILoadingAnimationService _loadingAnimationService;
        protected IBaseWebService _baseWebService;
        protected IDiagnosticsService _diagnosticsService;
        protected IAlertService _alertService;
        private string _url;

        public string UrlString
        {
            get => _url;
            set
            {
                _url = value;
                RaisePropertyChanged(() => UrlString);
            }
        }

        public WebViewModel()
        {
            _localizableStringsService = Mvx.IoCProvider.Resolve<ILocalizableStringsService>();
            _loadingAnimationService = Mvx.IoCProvider.Resolve<ILoadingAnimationService>();
            _baseWebService = Mvx.IoCProvider.Resolve<IBaseWebService>();
            _diagnosticsService = Mvx.IoCProvider.Resolve<IDiagnosticsService>();
            _alertService = Mvx.IoCProvider.Resolve<IAlertService>();
        }

        public void ShowLoadingAnimation(bool isPDFLink = false)
        {
            // Picks the bill-loading title for PDF links and the generic title otherwise; both run
            // without an overlay.
            _loadingAnimationService.Start(_localizableStringsService.GetStringForKey(isPDFLink ? "ViewBillLoadingTitle" : "GenericLoadingTitle"), isOverlay: false);
        }

        public void ShowProcessingAnimation()
        {
            _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("PaymentProcessing"), false);
        }

        public void StopLoadingAnimation()
        {
            _loadingAnimationService.Stop();
        }

        public void CheckInternetConnection()
        {
            // Passes CloseSelf, so a derived override of that command is what the connection check
            // receives.
            _baseWebService.CheckConnection(CloseSelf);
        }

        public virtual void OnError(string errorDescription)
        {
            _diagnosticsService.LogError(new Exception(errorDescription), DiagnosticsErrorType.WebView);
            // Shows an untitled alert with the general error text and an OK button, running
            // DismissModalViews when it is closed; because both commands are virtual, derived
            // overrides run.
            _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("Ok"), DismissModalViews);
        }
    }
}
