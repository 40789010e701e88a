using System;
using System.Linq.Expressions;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Onboarding
{
    public class TrackYourOrderProductItemViewModel : BaseTrackYourOrderAnimatingItemViewModel
    {
        private ILocalizableStringsService _localizableStringService;
        private IExternalBrowserService _externalBrowserService;
        private readonly IMvxNavigationService _navigationService;
        private string _title;
        private string _descrption;

        /// <summary>
        /// The full object from the last SetData call. It stays null until SetData runs.
        /// </summary>
        public TrackYourOrderProductInformation TrackYourOrderProductInformation { get; private set; }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string Description
        {
            get => _descrption;
            set
            {
                _descrption = value;
                RaisePropertyChanged(() => Description);
            }
        }

        /// <summary>
        /// Only navigationService is null-checked. The other services are stored as given.
        /// </summary>
        public TrackYourOrderProductItemViewModel(ILocalizableStringsService localizableStringsService, IExternalBrowserService externalBrowserService, IMvxNavigationService navigationService)
        {
            _localizableStringService = localizableStringsService;
            _externalBrowserService = externalBrowserService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        /// <summary>
        /// A null argument throws when its fields are read, after the property has already been set
        /// to null.
        /// </summary>
        public void SetData(TrackYourOrderProductInformation trackYourOrderProductInformation)
        {
            TrackYourOrderProductInformation = trackYourOrderProductInformation;
            Title = trackYourOrderProductInformation.Title;
            Description = trackYourOrderProductInformation.Description;
        }

        /// <summary>
        /// There is no "tel:" branch, so a phone link is handed to the external browser. A null url
        /// throws.
        /// </summary>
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
                // Opens modally, and the navigation is not awaited, so this method returns before
                // the view appears.
                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(param, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));
            }
            else
            {
                _externalBrowserService.OpenUrl(url);
            }
        }
    }
}
