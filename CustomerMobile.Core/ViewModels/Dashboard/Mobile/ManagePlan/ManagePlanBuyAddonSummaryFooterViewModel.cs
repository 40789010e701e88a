/*
 * Backs the footer row of an add-on summary form. It exposes bindable HtmlText and a title for
 * in-app web pages, and routes links tapped in that HTML either to an authenticated in-app web
 * view or to the external browser.
 */
using System;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanBuyAddonSummaryFooterViewModel : FormSectionItemViewModel
    {
        IExternalBrowserService _externalBrowserService;
        readonly IMvxNavigationService _navigationService;

        string _htmlText;
        public string HtmlText
        {
            get => _htmlText;
            set
            {
                _htmlText = value;
                RaisePropertyChanged(() => HtmlText);
            }
        }

        string _webViewTitle;
        /// <summary>
        /// Used as the title of the in-app web view opened by PerformHtmlAction, so it should be
        /// set before a link is tapped.
        /// </summary>
        public string WebViewTitle
        {
            get => _webViewTitle;
            set
            {
                _webViewTitle = value;
                RaisePropertyChanged(() => WebViewTitle);
            }
        }

        public ManagePlanBuyAddonSummaryFooterViewModel(IExternalBrowserService externalBrowserService, IMvxNavigationService navigationService)
        {
            _externalBrowserService = externalBrowserService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        public void PerformHtmlAction(string link)
        {
            if (link.StartsWith("https://"))
            {
                var navigationParameter = new AuthenticatedWebViewModelParameter()
                {
                    UrlString = link,
                    Title = WebViewTitle,
                    WebViewType = WebViewType.Website,
                    RefreshOnExit = false,
                    IsPresentedModally = false
                };

                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(navigationParameter);
            }
            else
            {
                _externalBrowserService.OpenUrl(link);
            }
        }
    }
}
