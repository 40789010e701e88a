/*
 * Shows the confirmation screen for the Registration, TokenExpired and CodeExpired flows, filling
 * its texts according to the FlowEntryPoint and email address handed in through Prepare. Prepare
 * must set EntryPoint before EmailAddress. The EntryPoint setter runs LoadContents while the
 * address is still unset, and the EmailAddress setter then reformats VerificationEmailText with
 * the real address for the entry point already stored. The resend command asks the registration
 * service to send the email again and hides its button after a success, and the contact command
 * opens a web page modally. Closing or dismissing the screen navigates to AppViewModel with a Root
 * bundle.
 */
using System;
using System.Net;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Register
{
    /// <summary>
    /// Implements the typed IMvxViewModel so that MvvmCross hands a
    /// ThanksForRegisteringViewModelParameter to Prepare after construction.
    /// </summary>
    public class ThanksForRegisteringViewModel : BaseModalViewModel, IMvxViewModel<ThanksForRegisteringViewModelParameter>
    {
        //Services
        ILocalizableStringsService _localizableStringsService;
        IAnalyticsService _analyticsService;
        IRegistrationService _registrationService;
        ILoadingAnimationService _loadingAnimationService;
        IAlertService _alertService;
        IMaintenanceModeService _maintenanceModeService;
        readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// Setting the entry point reloads every text through LoadContents before change
        /// notification is raised, so setting it again overwrites any texts changed since.
        /// </summary>
        FlowEntryPoint _entryPoint;
        public FlowEntryPoint EntryPoint
        {
            get => _entryPoint;
            set
            {
                _entryPoint = value;
                LoadContents(_entryPoint);
                RaisePropertyChanged(() => EntryPoint);
            }
        }

        string _verificationEmailText;
        public string VerificationEmailText
        {
            get => _verificationEmailText;
            set
            {
                _verificationEmailText = value;
                RaisePropertyChanged(() => VerificationEmailText);
            }
        }

        string _verifiyAccountText;
        public string VerifiyAccountText
        {
            get => _verifiyAccountText;
            set
            {
                _verifiyAccountText = value;
                RaisePropertyChanged(() => VerifiyAccountText);
            }
        }

        string _resendLinkText;
        public string ResendLinkText
        {
            get => _resendLinkText;
            set
            {
                _resendLinkText = value;
                RaisePropertyChanged(() => ResendLinkText);
            }
        }

        string _thanksForRegisteringTitle;
        public string ThanksForRegisteringTitle
        {
            get => _thanksForRegisteringTitle;
            set
            {
                _thanksForRegisteringTitle = value;
                RaisePropertyChanged(() => ThanksForRegisteringTitle);
            }
        }

        string _bottomDescriptionText;
        public string BottomDescriptionText
        {
            get => _bottomDescriptionText;
            set
            {
                _bottomDescriptionText = value;
                RaisePropertyChanged(() => BottomDescriptionText);
            }
        }

        string _conatctUsLinkText;
        public string ConatctUsLinkText
        {
            get => _conatctUsLinkText;
            set
            {
                _conatctUsLinkText = value;
                RaisePropertyChanged(() => ConatctUsLinkText);
            }
        }

        string _emailAddress;
        public string EmailAddress
        {
            get => _emailAddress;
            set
            {
                _emailAddress = value;
                if (EntryPoint == FlowEntryPoint.TokenExpired || EntryPoint == FlowEntryPoint.Registration)
                {
                    VerificationEmailText = string.Format(_localizableStringsService.GetStringForKey("VerificationEmailText"), EmailAddress);
                }
                else if (EntryPoint == FlowEntryPoint.CodeExpired)
                {
                    VerificationEmailText = string.Format(_localizableStringsService.GetStringForKey("CodeExpiredVerificationEmailText"), EmailAddress);
                }
                RaisePropertyChanged(() => EmailAddress);
            }
        }

        /// <summary>
        /// Unlike the registration form, this only drives the loading animation; no content is
        /// hidden while a resend runs. The animation is skipped whenever maintenance mode is
        /// reported at the moment of setting.
        /// </summary>
        bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                if (_isLoading)
                {
                    if (!_maintenanceModeService.IsDownForMaintenance)
                    {
                        _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));
                    }
                }
                else
                {
                    if (!_maintenanceModeService.IsDownForMaintenance)
                    {
                        _loadingAnimationService.Stop();
                    }
                }
                RaisePropertyChanged(() => IsLoading);
            }
        }

        /// <summary>
        /// Set to true after a successful resend and not set back to false anywhere in this class
        /// after the constructor, so the flag stays true for the rest of this instance's life.
        /// </summary>
        bool _hideResendButton;
        public bool HideResendButton
        {
            get { return _hideResendButton; }
            set 
            {
                _hideResendButton = value;
                RaisePropertyChanged(() => HideResendButton); 
            }
        }

        /// <summary>
        /// We implement this in the VM so we can pass values on the navigation
        /// </summary>
        /// <param name="parameter"></param>
        public void Prepare(ThanksForRegisteringViewModelParameter parameter)
        {
            // Order matters: EmailAddress reads EntryPoint to choose its template, so the entry
            // point is stored first.
            EntryPoint = parameter.FlowEntryPoint;
            EmailAddress = parameter.EmailAddress;
        }

        public ThanksForRegisteringViewModel(ILocalizableStringsService localizableStringsService,
                                             IRegistrationService registrationService, 
                                             IAnalyticsService analyticsService, 
                                             IMaintenanceModeService maintenanceModeService,
                                             ILoadingAnimationService loadingAnimationService,
                                             IAlertService alertService,
                                             IMvxNavigationService navigationService,
                                             IAppPreferencesService preferencesService)
        {
            _maintenanceModeService = maintenanceModeService;
            _localizableStringsService = localizableStringsService;
            _analyticsService = analyticsService;
            _registrationService = registrationService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            // These defaults match the Registration texts, except that VerificationEmailText is
            // the raw template without an address; Prepare replaces it once the parameter arrives.
            Title = _localizableStringsService.GetStringForKey("LogInNavigationTitle");
            ThanksForRegisteringTitle = _localizableStringsService.GetStringForKey("ThanksForRegisteringTitle");
            VerificationEmailText = _localizableStringsService.GetStringForKey("VerificationEmailText");
            VerifiyAccountText = _localizableStringsService.GetStringForKey("VerifyAccountText");
            ResendLinkText = _localizableStringsService.GetStringForKey("ResendEmailLinkText");
            BottomDescriptionText = _localizableStringsService.GetStringForKey("ThanksForRegisteringBottomDescriptionText");
            ConatctUsLinkText = _localizableStringsService.GetStringForKey("ContactUsTitle");
            HideResendButton = false;

            // Writes the string "true" under this preferences key every time the screen is
            // constructed, whichever entry point led here.
            preferencesService.Set("Storage.HasUserRegisteredKey", "true");
        }

        /// <summary>
        /// A new command is built on each read. Loading is shown before the connection check and
        /// then cleared on every path before an alert is displayed.
        /// </summary>
        public IMvxCommand ResendEmailLinkCommand => new MvxCommand(async () =>
        {
            IsLoading = true;
            if (_registrationService.CheckConnection())
            {
                _analyticsService.TrackEvent("resend_email");
                // Sends the EmailAddress stored by Prepare.
                var response = await _registrationService.ResendEmail(EmailAddress, false);
                IsLoading = false;
                // Only 200 or 202 counts as success. Success shows the resend confirmation and
                // hides the resend button, while any other status shows the generic API error and
                // leaves the button available for another try.
                if (response == HttpStatusCode.Accepted || response == HttpStatusCode.OK)
                {
                    _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("ResendEmailMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
                    HideResendButton = true;
                }
                else
                {
                    _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
                }
            }
            else
            {
                IsLoading = false;
                _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
            }
        });

        public IMvxCommand ContactUsLinkCommand => new MvxCommand(async () =>
        {

            // The contact page opens as an unauthenticated web site with no refresh on exit, using
            // the Modal bundle so it is presented over this screen.
            var parameter = new AuthenticatedWebViewModelParameter()
            {
                UrlString = StringConstants.Web.UnrecognisedEmailContactUsUrl,
                Title = _localizableStringsService.GetStringForKey("ContactUsTitle"),
                WebViewType = WebViewType.UnauthenticatedWebSite,
                RefreshOnExit = false
            };

            await _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal)); ;

        });


        /// <summary>
        /// Dismiss and close both return the navigation to AppViewModel with a Root bundle, rather
        /// than the base close behaviour.
        /// </summary>
        public override IMvxAsyncCommand DismissModalViews
        {
            get { return _navigateToAppViewCommand; }
        }

        public override IMvxAsyncCommand CloseSelf
        {
            get { return _navigateToAppViewCommand; }
        }

        /// <summary>
        /// Built fresh on each read, so each property access yields a new command instance.
        /// </summary>
        IMvxAsyncCommand _navigateToAppViewCommand
        {
            get
            {
                return new MvxAsyncCommand(() => _navigationService.Navigate<AppViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Root)));
            }
        }

        /// <summary>
        /// The three branches differ only in the heading key and the body template. TokenExpired
        /// uses VerificationEmailSentTitle for the heading, and CodeExpired uses
        /// CodeExpiredVerificationEmailText for the body. Other entry point values leave the
        /// constructor texts in place. When called from Prepare, EmailAddress is still null, which
        /// string.Format substitutes as an empty string until the EmailAddress setter runs.
        /// </summary>
        void LoadContents(FlowEntryPoint flowEntryPoint)
        {
            if (flowEntryPoint == FlowEntryPoint.TokenExpired)
            {
                Title = _localizableStringsService.GetStringForKey("LogInNavigationTitle");
                ThanksForRegisteringTitle = _localizableStringsService.GetStringForKey("VerificationEmailSentTitle");
                VerificationEmailText = string.Format(_localizableStringsService.GetStringForKey("VerificationEmailText"), EmailAddress);
                VerifiyAccountText = _localizableStringsService.GetStringForKey("VerifyAccountText");
                ResendLinkText = _localizableStringsService.GetStringForKey("ResendEmailLinkText");
                BottomDescriptionText = _localizableStringsService.GetStringForKey("ThanksForRegisteringBottomDescriptionText");
                ConatctUsLinkText = _localizableStringsService.GetStringForKey("ContactUsTitle");
            }
            else if (flowEntryPoint == FlowEntryPoint.Registration)
            {
                Title = _localizableStringsService.GetStringForKey("LogInNavigationTitle");
                ThanksForRegisteringTitle = _localizableStringsService.GetStringForKey("ThanksForRegisteringTitle");
                VerificationEmailText = string.Format(_localizableStringsService.GetStringForKey("VerificationEmailText"), EmailAddress);
                VerifiyAccountText = _localizableStringsService.GetStringForKey("VerifyAccountText");
                ResendLinkText = _localizableStringsService.GetStringForKey("ResendEmailLinkText");
                BottomDescriptionText = _localizableStringsService.GetStringForKey("ThanksForRegisteringBottomDescriptionText");
                ConatctUsLinkText = _localizableStringsService.GetStringForKey("ContactUsTitle");
            }
            else if (flowEntryPoint == FlowEntryPoint.CodeExpired)
            {
                Title = _localizableStringsService.GetStringForKey("LogInNavigationTitle");
                ThanksForRegisteringTitle = _localizableStringsService.GetStringForKey("ThanksForRegisteringTitle");
                VerificationEmailText = string.Format(_localizableStringsService.GetStringForKey("CodeExpiredVerificationEmailText"), EmailAddress);
                VerifiyAccountText = _localizableStringsService.GetStringForKey("VerifyAccountText");
                ResendLinkText = _localizableStringsService.GetStringForKey("ResendEmailLinkText");
                BottomDescriptionText = _localizableStringsService.GetStringForKey("ThanksForRegisteringBottomDescriptionText");
                ConatctUsLinkText = _localizableStringsService.GetStringForKey("ContactUsTitle");
            }
        }
    }

    /// <summary>
    /// Carries the address and entry point from the screen that navigates here;
    /// RegistrationViewModel fills it with the field's email and FlowEntryPoint.Registration.
    /// </summary>
    public class ThanksForRegisteringViewModelParameter
    {
        public string EmailAddress { get; set; }
        public FlowEntryPoint FlowEntryPoint { get; set; }
    }
}
