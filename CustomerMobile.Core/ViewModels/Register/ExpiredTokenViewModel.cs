/*
 * Backs the screen shown when an emailed registration token has expired. From it the user can have
 * the email resent, open a contact page, or leave. Prepare stores the email address, and the
 * constructor fills every display string from localized keys. ResendEmailCommand follows the same
 * steps as the code flow: loading on, connection check, analytics event, resend, then either the
 * thanks screen tagged TokenExpired or a generic alert. Both CloseSelf and DismissModalViews
 * navigate to AppViewModel with a root bundle, so leaving this screen does not return to the
 * previous one.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.General;
using System.Net;
using System;

namespace CustomerMobile.Core.ViewModels.Register
{
    public class ExpiredTokenViewModel : BaseModalViewModel, IMvxViewModel<string>
    {
        readonly ILocalizableStringsService _localizableStringsService;
        readonly IAnalyticsService _analyticsService;
        readonly IAlertService _alertService;
        readonly IMaintenanceModeService _maintenanceModeService;
        readonly ILoadingAnimationService _loadingAnimationService;
        readonly IRegistrationService _registrationService;
        private readonly IMvxNavigationService _navigationService;

        bool _isLoading;
        /// <summary>
        /// The loading animation is only started or stopped while the maintenance service does not
        /// report downtime. The flag and its notification always change.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                if (_isLoading)
                {
                    if (!_maintenanceModeService.IsDownForMaintenance)
                    {
                        _loadingAnimationService.Start(_localizableStringsService.GetStringForKey(LanguageStringConstants.GenericLoadingTitle),
                                                   topHalfOfScreen: false, showCancelButton: false);
                    }
                }
                else if (!_maintenanceModeService.IsDownForMaintenance)
                {
                    _loadingAnimationService.Stop();
                }
                RaisePropertyChanged(() => IsLoading);
            }
        }

        string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        string _bottomLinkText;
        public string BottomLinkText
        {
            get { return _bottomLinkText; }
            set
            {
                _bottomLinkText = value;
                RaisePropertyChanged(() => BottomLinkText);
            }
        }

        string _bottomDescriptionText;
        public string BottomDescriptionkText
        {
            get { return _bottomDescriptionText; }
            set
            {
                _bottomDescriptionText = value;
                RaisePropertyChanged(() => BottomDescriptionkText);
            }
        }

        string _resendEmailButtonText;
        public string ResendEmailButtonText
        {
            get { return _resendEmailButtonText; }
            set
            {
                _resendEmailButtonText = value;
                RaisePropertyChanged(() => ResendEmailButtonText);
            }
        }

        string _expiredTokenTitle;
        public string ExpiredTokenTitle
        {
            get { return _expiredTokenTitle; }
            set
            {
                _expiredTokenTitle = value;
                RaisePropertyChanged(() => ExpiredTokenTitle);
            }
        }

        string _emailAddress;
        /// <summary>
        /// The value is stored exactly as given, null included. It is only turned into an empty
        /// string when the thanks-screen parameter is built, and it does not control any button's
        /// visibility.
        /// </summary>
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                _emailAddress = value;
                RaisePropertyChanged(() => EmailAddress);
            }
        }

        /// <summary>
        /// MvvmCross passes the string navigation argument here after construction.
        /// </summary>
        public void Prepare(string emailAddress)
        {
            EmailAddress = emailAddress;
        }

        /// <summary>
        /// Only navigationService is null-checked; the other services are stored as passed.
        /// localizableStringsService is used straight away below, so it must be non-null here.
        /// </summary>
        public ExpiredTokenViewModel(ILocalizableStringsService localizableStringsService,
                                     IAnalyticsService analyticsService,
                                     IAlertService alertService,
                                     IMaintenanceModeService maintenanceModeService,
                                     ILoadingAnimationService loadingAnimationService,
                                     IRegistrationService registrationService,
                                     IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _analyticsService = analyticsService;
            _alertService = alertService;
            _maintenanceModeService = maintenanceModeService;
            _loadingAnimationService = loadingAnimationService;
            _registrationService = registrationService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            // Title uses the login navigation title key. The resend button text comes from the
            // TokenExpiryRegisterLinkText key.
            Title = _localizableStringsService.GetStringForKey(LanguageStringConstants.LogInNavigationTitle);
            ExpiredTokenTitle = _localizableStringsService.GetStringForKey(LanguageStringConstants.TokenExpiryTitle);
            Description = _localizableStringsService.GetStringForKey(LanguageStringConstants.TokenExpiryDescriptionText);
            BottomLinkText = _localizableStringsService.GetStringForKey(LanguageStringConstants.TokenExpiryContactUsLinkText);
            BottomDescriptionkText = _localizableStringsService.GetStringForKey(LanguageStringConstants.TokenExpiryBottomDescriptionText);
            ResendEmailButtonText = _localizableStringsService.GetStringForKey(LanguageStringConstants.TokenExpiryRegisterLinkText);

        }

        /// <summary>
        /// Dismissing modals goes to the app root, the same as closing this screen.
        /// </summary>
        public override IMvxAsyncCommand DismissModalViews
        {
            get
            {
                return _navigateToAppViewCommand;
            }
        }

        public override IMvxAsyncCommand CloseSelf
        {
            get
            {
                return _navigateToAppViewCommand;
            }
        }

        /// <summary>
        /// Each read builds a new command. When executed, it navigates to AppViewModel with a Root
        /// bundle.
        /// </summary>
        IMvxAsyncCommand _navigateToAppViewCommand
        {
            get
            {
                return new MvxAsyncCommand(() =>
                {
                    return _navigationService.Navigate<AppViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Root));
                });
            }
        }

        public IMvxCommand ResendEmailCommand
        {
            get
            {
                // Loading is turned on before the connection check, so both branches must turn it
                // off again.
                return new MvxCommand(async () =>
                {
                    IsLoading = true;
                    if (_registrationService.CheckConnection())
                    {
                        _analyticsService.TrackEvent("resend_email");

                        // No isRegisterViaCode argument is passed, so the method's default applies
                        // for this email-link flow.
                        var result = await _registrationService.ResendEmail(email: EmailAddress);
                        // The animation stops before the result is checked, so it is already gone
                        // before navigation or the alert.
                        IsLoading = false;
                        // Success means only 202 Accepted or 200 OK; null or any other status
                        // shows the generic alert.
                        if (result != null && (result == HttpStatusCode.Accepted || result == HttpStatusCode.OK))
                        {
                            // The email falls back to an empty string, the entry point is tagged
                            // TokenExpired, and the thanks screen is pushed on top of this one.
                            await _navigationService.Navigate<ThanksForRegisteringViewModel, ThanksForRegisteringViewModelParameter>(new ThanksForRegisteringViewModelParameter { EmailAddress = !string.IsNullOrEmpty(EmailAddress) ? EmailAddress : string.Empty, FlowEntryPoint = FlowEntryPoint.TokenExpired}, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                        }
                        else
                        {
                            _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey(LanguageStringConstants.GeneralAPIErrorMessage),
                                                                      _localizableStringsService.GetStringForKey(LanguageStringConstants.AlertOkText));
                        }
                    }
                    else
                    {
                        // With no connection, loading is turned off before the alert, and the
                        // resend service is never called.
                        IsLoading = false;
                        _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey(LanguageStringConstants.GeneralAPIErrorMessage),
                                                                   _localizableStringsService.GetStringForKey(LanguageStringConstants.AlertOkText));
                    }
                });
            }
        }

        /// <summary>
        /// The returned navigation task is not awaited, so the command finishes as soon as
        /// navigation starts. The contact page opens modally in AuthenticatedWebViewModel with the
        /// UnauthenticatedWebSite type and RefreshOnExit set to false.
        /// </summary>
        public IMvxCommand ContactUsCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(new AuthenticatedWebViewModelParameter
                    {
                        UrlString = StringConstants.Web.UnrecognisedEmailContactUsUrl,
                        Title = _localizableStringsService.GetStringForKey(LanguageStringConstants.ContactUsTitle),
                        WebViewType = WebViewType.UnauthenticatedWebSite,
                        RefreshOnExit = false
                    }, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                });
            }
        }
    }
}
