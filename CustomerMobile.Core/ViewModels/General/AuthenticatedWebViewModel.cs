/*
 * Web view for pages that need the signed-in customer's credentials, opened with an
 * AuthenticatedWebViewModelParameter. Prepare copies the URL, title, type and flags, and the view
 * reads the header dictionaries when it loads a page or a PDF. Closing through CloseSelf or
 * DismissModalViews first asks the product service to refresh the dashboard when RefreshOnExit was
 * requested, unless OnError has cleared that request.
 */
using System.Collections.Generic;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.General
{
    public class AuthenticatedWebViewModel : WebViewModel, IMvxViewModel<AuthenticatedWebViewModelParameter>
    {
        private readonly ISecureStorageService _secureStorageService;
        private readonly IDeviceService _deviceService;
        private readonly IProductService _productService;

        private bool _refreshOnExit;
        private WebViewType _webViewType;
        private bool _isPresentedModally;

        /// <summary>
        /// Rebuilt on every read, so it picks up the current client token, device id and customer
        /// number; the account service is resolved at call time rather than held in a field.
        /// </summary>
        public Dictionary<string, string> HeadersForWebRequest
        {
            get
            {
                var token = _secureStorageService.GetValue("Storage.ClientToken");
                var customerNumber = Mvx.IoCProvider.Resolve<IAccountInfoService>().CurrentCustomerNumber;

                return new Dictionary<string, string>
                {
                    { "AuthToken", token },
                    { "InstallationId", _deviceService.GetDeviceId() },
                    { "CustomerNo", customerNumber },
                    { "Ocp-Apim-Subscription-Key", StringConstants.API.EnvironmentHeaderValue }
                };
            }
        }

        public Dictionary<string, string> HeadersForPdfRequest
        {
            get
            {
                // Uses a different stored token from HeadersForWebRequest and sends it with the
                // Bearer scheme in an Authorization header.
                var token = _secureStorageService.GetValue("Storage.AuthenticationToken");

                return new Dictionary<string, string>
                {
                    { "Authorization", "Bearer " + token },
                    { "ZUMO-API-VERSION", "2.0.0" },
                    { "InstallationId", _deviceService.GetDeviceId() },
                    { "Ocp-Apim-Subscription-Key", StringConstants.API.EnvironmentHeaderValue }
                };
            }
        }

        public WebViewType WebViewType
        {
            get => _webViewType;
            set
            {
                _webViewType = value;
                RaisePropertyChanged(() => WebViewType);
            }
        }

        public bool IsPresentedModally
        {
            get => _isPresentedModally;
            set
            {
                _isPresentedModally = value;
                RaisePropertyChanged(() => IsPresentedModally);
            }
        }

        /// <summary>
        /// Sets the private field for IsPresentedModally directly, so no change notification is
        /// raised for it, unlike the other copied values.
        /// </summary>
        public void Prepare(AuthenticatedWebViewModelParameter parameter)
        {
            UrlString = parameter.UrlString;
            Title = parameter.Title;
            WebViewType = parameter.WebViewType;
            _refreshOnExit = parameter.RefreshOnExit;
            _isPresentedModally = parameter.IsPresentedModally;
        }

        public AuthenticatedWebViewModel(ISecureStorageService secureStorageService, IDeviceService deviceService, IAlertService alertService, IProductService productService, IAnalyticsService analyticsService)
        {
            _secureStorageService = secureStorageService;
            _deviceService = deviceService;
            // WebViewModel's constructor runs first and resolves its own alert service; this
            // assignment replaces it with the injected one, which OnError then uses.
            _alertService = alertService;
            _productService = productService;
            // Logged once per construction, before Prepare has supplied any URL.
            analyticsService.TrackEvent("webform_launch");
        }

        public override void OnError(string errorDescription)
        {
            // Cleared before the base shows its alert, so dismissing that alert through
            // DismissModalViews does not flag a dashboard refresh.
            _refreshOnExit = false;
            base.OnError(errorDescription);
        }

        public override IMvxAsyncCommand CloseSelf => new MvxAsyncCommand(() =>
        {
            RefreshOnExit();
            return base.CloseSelf.ExecuteAsync();
        });

        public override IMvxAsyncCommand DismissModalViews => new MvxAsyncCommand(() =>
        {
            RefreshOnExit();
            return base.DismissModalViews.ExecuteAsync();
        });

        private void RefreshOnExit()
        {
            if (_refreshOnExit)
            {
                _productService.RefreshDashboardOnAppear = true;
            }
        }
    }

    public class AuthenticatedWebViewModelParameter
    {
        public string UrlString { get; set; }
        public string Title { get; set; }
        public WebViewType WebViewType { get; set; }
        public bool RefreshOnExit { get; set; }
        /// <summary>
        /// Defaults to true; the other members default to null, the enum's zero value and false.
        /// </summary>
        public bool IsPresentedModally { get; set; } = true;
    }
}
