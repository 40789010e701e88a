using System;
using System.Linq.Expressions;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder
{
    public class TrackYourOrderFooterViewModel : BaseTrackYourOrderAnimatingItemViewModel
    {
        private ILocalizableStringsService _localizableStringService;
        private IPhoneService _phoneService;
        private IExternalBrowserService _externalBrowserService;
        private readonly IMvxNavigationService _navigationService;
        private string _title;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public void SetData(string title)
        {
            Title = title;
        }

        /// <summary>
        /// Only navigationService is null-checked. The other services are stored as given.
        /// </summary>
        public TrackYourOrderFooterViewModel(ILocalizableStringsService localizableStringsService, IPhoneService phoneService, IExternalBrowserService externalBrowserService, IMvxNavigationService navigationService)
        {
            _localizableStringService = localizableStringsService;
            _phoneService = phoneService;
            _externalBrowserService = externalBrowserService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        public void OpenInternalBrowser(string url)
        {
            if (url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                var param = new AuthenticatedWebViewModelParameter
                {
                    UrlString = url,
                    Title = _localizableStringService.GetStringForKey("TrackYourOrderTitle"),
                    WebViewType = WebViewType.Website
                };
                // The web view is pushed as a modal, and the navigation is not awaited.
                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(param, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));
            }
            else if (url.ToLower().StartsWith("tel:"))
            {
                _phoneService.Call(url);
            }
            else
            {
                _externalBrowserService.OpenUrl(url);
            }
        }
    }
}
