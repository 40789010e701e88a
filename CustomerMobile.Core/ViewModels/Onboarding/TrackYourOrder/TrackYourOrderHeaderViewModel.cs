/*
 * Backs the header of the order-tracking screen: a title, a product icon and an optional
 * description, plus a flag saying whether that description exists. SetData fills all four bindable
 * properties in one call, and each setter raises its own property-changed notification.
 * OpenInternalBrowser sends a link to the app's authenticated web view when it is an https
 * address, and to the external browser service otherwise. The three services arrive through the
 * constructor, and only the navigation service is checked for null there.
 */
using System;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Navigation;
using Xamarin.Essentials;

namespace CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder
{
    public class TrackYourOrderHeaderViewModel : BaseTrackYourOrderAnimatingItemViewModel
    {
        readonly ILocalizableStringsService _localizableStringService;
        readonly IExternalBrowserService _externalBrowserService;
        readonly IMvxNavigationService _navigationService;

        private string _productIcon;
        public string ProductIcon
        {
            get
            {
                return _productIcon;
            }
            set
            {
                _productIcon = value;
                RaisePropertyChanged(() => ProductIcon);
            }
        }

        private string _title;

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        private string _description;

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        private bool _descriptionVisible;

        public bool DescriptionVisible
        {
            get
            {
                return _descriptionVisible;
            }
            set
            {
                _descriptionVisible = value;
                RaisePropertyChanged(() => DescriptionVisible);
            }
        }

        public void SetData(string title, string productIcon, string descritpion)
        {
            Title = title;
            ProductIcon = productIcon;
            Description = descritpion;
            // DescriptionVisible depends on null only: an empty string still counts as present, so
            // "" gives true while null gives false.
            DescriptionVisible = descritpion != null;
        }

        public TrackYourOrderHeaderViewModel(ILocalizableStringsService localizableStringsService, IExternalBrowserService externalBrowserService, IMvxNavigationService navigationService)
        {
            _localizableStringService = localizableStringsService;
            _externalBrowserService = externalBrowserService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        public void OpenInternalBrowser(string url)
        {
            if (url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                // The web view's title comes from the localized "TrackYourOrderTitle" string, not
                // from the page being opened.
                var parameter = new AuthenticatedWebViewModelParameter()
                {
                    UrlString = url,
                    Title = _localizableStringService.GetStringForKey("TrackYourOrderTitle"),
                    WebViewType = Models.WebViewType.Website
                };

                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle());
            }
            else
            {
                _externalBrowserService.OpenUrl(url);
            }
        }
    }
}
