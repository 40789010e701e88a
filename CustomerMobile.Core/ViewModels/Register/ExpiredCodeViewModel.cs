/*
 * Backs a modal screen shown when a registration code has expired. From it the user can have the
 * code resent by email, go back and enter a code again, or start registration over. Prepare
 * receives the email address, and whether it is empty decides if the send-email button shows.
 * ResendCodeCommand sets IsLoading, checks the connection, tracks an analytics event and asks the
 * registration service to resend. On Accepted or OK it pushes the thanks screen tagged
 * CodeExpired; any other result, or no connection, shows the same generic error alert.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.Interfaces;
using CustomerMobile.Core.ViewModels.Register;
using System;
using System.Net;

namespace CustomerMobile.Core.ViewModels.Register
{
    public class ExpiredCodeViewModel : BaseModalViewModel, IMvxViewModel<string>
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
        /// Setting this starts or stops the shared loading animation, but only while the
        /// maintenance service does not report downtime. The flag and its change notification are
        /// updated whatever the maintenance state is.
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

        string _emailAddress;
        /// <summary>
        /// Null or empty hides the send-email button, and any other value shows it. For example, ""
        /// sets ShouldShowSendEmailButton to false. That notification is raised before the one for
        /// EmailAddress.
        /// </summary>
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                _emailAddress = value;
                ShouldShowSendEmailButton = !string.IsNullOrEmpty(_emailAddress);
                RaisePropertyChanged(() => EmailAddress);
            }
        }

        bool _shouldShowSendEmailButton;
        public bool ShouldShowSendEmailButton
        {
            get { return _shouldShowSendEmailButton; }
            set
            {
                _shouldShowSendEmailButton = value;
                RaisePropertyChanged(() => ShouldShowSendEmailButton);
            }
        }

        string _expiredCodeTitle;
        public string ExpiredCodeTitle
        {
            get { return _expiredCodeTitle; }
            set
            {
                _expiredCodeTitle = value;
                RaisePropertyChanged(() => ExpiredCodeTitle);
            }
        }

        string _errorDescriptionText;
        public string ErrorDescriptionText
        {
            get { return _errorDescriptionText; }
            set
            {
                _errorDescriptionText = value;
                RaisePropertyChanged(() => ErrorDescriptionText);
            }
        }

        string _resendCodeButtonText;
        public string ResendCodeButtonText
        {
            get { return _resendCodeButtonText; }
            set
            {
                _resendCodeButtonText = value;
                RaisePropertyChanged(() => ResendCodeButtonText);
            }
        }

        string _reEnterCodeButtonText;
        public string ReEnterCodeButtonText
        {
            get { return _reEnterCodeButtonText; }
            set
            {
                _reEnterCodeButtonText = value;
                RaisePropertyChanged(() => ReEnterCodeButtonText);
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

        /// <summary>
        /// Each dependency is checked, so a null service throws ArgumentNullException before any
        /// strings are loaded. All display texts are read once here from localized keys. Title is
        /// the inherited property, set to the register navigation title.
        /// </summary>
        public ExpiredCodeViewModel(ILocalizableStringsService localizableStringsService,
                                    IAnalyticsService analyticsService,
                                    IAlertService alertService,
                                    IMaintenanceModeService maintenanceModeService,
                                    ILoadingAnimationService loadingAnimationService,
                                    IRegistrationService registrationService,
                                    IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService ?? throw new ArgumentNullException(nameof(localizableStringsService));
            _analyticsService = analyticsService ?? throw new ArgumentNullException(nameof(analyticsService));
            _alertService = alertService ?? throw new ArgumentNullException(nameof(alertService));
            _maintenanceModeService = maintenanceModeService ?? throw new ArgumentNullException(nameof(maintenanceModeService));
            _loadingAnimationService = loadingAnimationService ?? throw new ArgumentNullException(nameof(loadingAnimationService));
            _registrationService = registrationService ?? throw new ArgumentNullException(nameof(registrationService));
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            Title = _localizableStringsService.GetStringForKey(LanguageStringConstants.RegisterNavigationTitle);
            ExpiredCodeTitle = _localizableStringsService.GetStringForKey(LanguageStringConstants.CodeExpiredTitle);
            ErrorDescriptionText = _localizableStringsService.GetStringForKey(LanguageStringConstants.CodeExpiredDescription);
            ResendCodeButtonText = _localizableStringsService.GetStringForKey(LanguageStringConstants.CodeExpiredResendCodeButton);
            ReEnterCodeButtonText = _localizableStringsService.GetStringForKey(LanguageStringConstants.CodeExpiredReEnterCodeButton);
            BottomDescriptionkText = _localizableStringsService.GetStringForKey(LanguageStringConstants.CodeExpiredBottomTextDescription);
            BottomLinkText = _localizableStringsService.GetStringForKey(LanguageStringConstants.CodeExpiredBottomLinkText);
        }

        /// <summary>
        /// MvvmCross passes the navigation argument here after construction. Going through the
        /// EmailAddress setter also sets the button visibility.
        /// </summary>
        public void Prepare(string emailAddress)
        {
            EmailAddress = emailAddress;
        }

        /// <summary>
        /// Each read of this property builds a new command. Its async lambda runs without being
        /// awaited by the caller.
        /// </summary>
        public IMvxCommand ResendCodeCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // Loading starts before the connection check, so both the online and offline
                    // branches must set it back to false.
                    IsLoading = true;
                    if (_registrationService.CheckConnection())
                    {
                        _analyticsService.TrackEvent("resend_code");

                        // isRegisterViaCode is true here. The token flow calls the same service
                        // method without this argument.
                        var result = await _registrationService.ResendEmail(email: EmailAddress, isRegisterViaCode: true);
                        // The loading animation is stopped before the result is inspected, so it
                        // is already gone when either the thanks screen or the error alert
                        // appears.
                        IsLoading = false;
                        // Only 202 Accepted and 200 OK count as success. A null result, or any
                        // other status such as 204 NoContent, falls through to the error alert.
                        if (result != null && (result == HttpStatusCode.Accepted || result == HttpStatusCode.OK))
                        {
                            // A null email is turned into an empty string for the parameter. The
                            // CodeExpired entry point marks which flow led to the thanks screen,
                            // and that screen is pushed on top of this one.
                            await _navigationService.Navigate<ThanksForRegisteringViewModel, ThanksForRegisteringViewModelParameter>(new ThanksForRegisteringViewModelParameter { EmailAddress = !string.IsNullOrEmpty(EmailAddress) ? EmailAddress : string.Empty, FlowEntryPoint = FlowEntryPoint.CodeExpired}, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                        }
                        else
                        {
                            DisplayGenericApiError();
                        }
                    }
                    else
                    {
                        IsLoading = false;
                        DisplayGenericApiError();
                    }
                });
            }
        }

        /// <summary>
        /// One alert, with no title and an OK button, is used for both a missing connection and a
        /// failed resend. The user cannot tell the two cases apart.
        /// </summary>
        private void DisplayGenericApiError()
        {
            _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey(LanguageStringConstants.GeneralAPIErrorMessage),
                                                                       _localizableStringsService.GetStringForKey(LanguageStringConstants.AlertOkText));
        }

        /// <summary>
        /// This uses the inherited CloseSelf, which this class does not override. Execute starts it
        /// without waiting for it to finish.
        /// </summary>
        public IMvxCommand EnterCodeAgainCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    CloseSelf.Execute();
                });
            }
        }

        /// <summary>
        /// The registration screen is pushed on top of this modal rather than replacing it.
        /// </summary>
        public IMvxCommand RegisterCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    await _navigationService.Navigate<RegistrationViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                });
            }
        }

        /// <summary>
        /// Dismissing modal views is redirected to closing just this screen, through the inherited
        /// CloseSelf.
        /// </summary>
        public override IMvxAsyncCommand DismissModalViews
        {
            get
            {
                return new MvxAsyncCommand(() => CloseSelf.ExecuteAsync());
            }
        }
    }
}
