/*
 * Shows a modal telling the user that an email address was not recognised. The constructor loads
 * the localized texts, and Prepare supplies the address to display. Dismissing or closing the
 * screen resets navigation so AppViewModel becomes the root. Retry closes only this view model,
 * which returns the user to the previous screen. The contact-us link opens an unauthenticated web
 * page modally.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.Navigation;
using MvvmCross.ViewModels;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;

namespace CustomerMobile.Core.ViewModels.Register
{
    public class UnrecognisedEmailViewModel : BaseModalViewModel, IMvxViewModel<string>
    {
        #region Private Variables

        ILocalizableStringsService _localizableStringsService;
        readonly IMvxNavigationService _navigationService;

        #endregion
        #region Public Properties

        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; RaisePropertyChanged(() => EmailAddress); }
        }
        string _emailAddress;

        public string Description
        {
            get { return _description; }
            set { _description = value; RaisePropertyChanged(() => Description); }
        }
        string _description;

        public string ButtonTitle
        {
            get { return _buttonTitle; }
            set { _buttonTitle = value; RaisePropertyChanged(() => ButtonTitle); }
        }
        string _buttonTitle;

        public string BottomDescriptionText
        {
            get { return _bottomDescriptionText; }
            set { _bottomDescriptionText = value; RaisePropertyChanged(() => BottomDescriptionText); }
        }
        string _bottomDescriptionText;

        public string UnrecognisedEmailTitle
        {
            get { return _unrecognisedEmailTitle; }
            set { _unrecognisedEmailTitle = value; RaisePropertyChanged(() => UnrecognisedEmailTitle); }
        }
        string _unrecognisedEmailTitle;

        public string BottomDescriptionLinkText
        {
            get { return _bottomDescriptionLinkText; }
            set { _bottomDescriptionLinkText = value; RaisePropertyChanged(() => BottomDescriptionLinkText); }
        }
        string _bottomDescriptionLinkText;

        /// <summary>
        /// Stores the address exactly as given, for display only. It is not checked or changed.
        /// </summary>
        public void Prepare(string emailAddress)
        {
            EmailAddress = emailAddress;
        }
        #endregion

        #region Constructor
        public UnrecognisedEmailViewModel(ILocalizableStringsService localizableStringsService, IMvxNavigationService navigationService)
        {
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            _localizableStringsService = localizableStringsService;
            Title = _localizableStringsService.GetStringForKey("UnrecognisedEmailCloseButton");
            UnrecognisedEmailTitle = _localizableStringsService.GetStringForKey("UnrecognisedEmailTitle");
            ButtonTitle = _localizableStringsService.GetStringForKey("RetryButtonText");
            BottomDescriptionText = _localizableStringsService.GetStringForKey("UnrecognisedEmailBottomDescriptionText");
            BottomDescriptionLinkText = _localizableStringsService.GetStringForKey("UnrecognisedEmailBottomLinkText");
            Description = _localizableStringsService.GetStringForKey("UnrecognisedEmailDescriptionText");
        }
        #endregion

        #region Base Overrides
        /// <summary>
        /// Dismiss and close both use the same command, so either way out leaves this flow and
        /// makes AppViewModel the new root.
        /// </summary>
        public override IMvxAsyncCommand DismissModalViews => _navigateToAppViewCommand;
        public override IMvxAsyncCommand CloseSelf => _navigateToAppViewCommand;
        /// <summary>
        /// A new command is created on every access. The Root bundle replaces the navigation stack
        /// rather than pushing onto it.
        /// </summary>
        IMvxAsyncCommand _navigateToAppViewCommand => new MvvmCross.Commands.MvxAsyncCommand(() => _navigationService.Navigate<AppViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Root)));
        #endregion

        #region Public Properties
        /// <summary>
        /// Unlike the dismiss and close overrides, Retry closes only this view model and leaves the
        /// screens beneath it in place.
        /// </summary>
        public IMvxCommand RetryButtonCommand =>
            new MvxCommand(async () =>
            {
                await _navigationService.Close(this);
            });

        public IMvxCommand ContactUsLinkCommand =>
            new MvxCommand(async () =>
            {
                // The page opens as an unauthenticated site, and RefreshOnExit is false, so
                // closing it does not trigger a refresh.
                var authenticatedWebViewModelParameter = new AuthenticatedWebViewModelParameter()
                {
                    UrlString = StringConstants.Web.UnrecognisedEmailContactUsUrl,
                    Title = _localizableStringsService.GetStringForKey("ContactUsTitle"),
                    WebViewType = WebViewType.UnauthenticatedWebSite,
                    RefreshOnExit = false
                };
                await _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(authenticatedWebViewModelParameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
            });
        #endregion
    }

}
