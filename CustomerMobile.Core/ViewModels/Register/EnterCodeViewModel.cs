/*
 * Shows a modal screen where the user types a registration code, then exchanges it with the
 * registration service for a reset-password token. Text changes enable submit only at exactly six
 * characters. Submitting shows the loading overlay, checks connectivity and tracks an analytics
 * event. The response's HTTP status and token state then lead to the password-entry screen, the
 * expired-code screen, or a generic error alert. While the view is visible, an AfterNavigate
 * handler clears the field after each navigation. Prepare can seed the field with a code passed in
 * as the navigation parameter.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Input;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Registration;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Register
{
    /// <summary>
    /// The navigation parameter is an optional code string handed to Prepare; closing goes through
    /// the base class's CloseSelf command.
    /// </summary>
    public class EnterCodeViewModel : BaseModalViewModel, IMvxViewModel<string>
    {
        #region Constants
        /// <summary>
        /// This is an exact length, not just an upper bound: the submit button is enabled only when
        /// the text has exactly this many characters.
        /// </summary>
        public const int MaxCodeCharacters = 6;
        /// <summary>
        /// Token state meaning the code can still be used; any other non-empty state sends the user
        /// to the expired-code screen.
        /// </summary>
        const string STATUS_ACTIVE = "Active";
        #endregion

        #region Private Properties
        readonly IRegistrationService _registrationService;
        readonly ILocalizableStringsService _localizableStringsService;
        readonly ILoadingAnimationService _loadingAnimationService;
        readonly IAlertService _alertService;
        readonly IAnalyticsService _analyticsService;
        readonly IMvxNavigationService _navigationService;
        #endregion

        #region Constructors
        public EnterCodeViewModel(IRegistrationService registrationService,
                                   ILocalizableStringsService localizableStringsService,
                                   ILoadingAnimationService loadingAnimationService,
                                   IAlertService alertService,
                                   IAnalyticsService analyticsService,
                                   IMvxNavigationService navigationService)
        {
            // Each dependency is null-checked here; the setup calls below read the localization
            // service, so they must stay after these assignments.
            _localizableStringsService = localizableStringsService ?? throw new ArgumentNullException(nameof(localizableStringsService));
            _alertService = alertService ?? throw new ArgumentNullException(nameof(alertService));
            _loadingAnimationService = loadingAnimationService ?? throw new ArgumentNullException(nameof(loadingAnimationService));
            _registrationService = registrationService ?? throw new ArgumentNullException(nameof(registrationService));
            _analyticsService = analyticsService ?? throw new ArgumentNullException(nameof(analyticsService));
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            SetupViewText(localizableStringsService);
            SetupCommands();
        }
        #endregion

        #region Navigation Methods
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // The handler is subscribed only while visible and removed in ViewDisappearing, so a
            // hidden screen stops reacting to navigations and the event no longer references it.
            _navigationService.AfterNavigate += OnAfterNavigation;
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            _navigationService.AfterNavigate -= OnAfterNavigation;
        }

        /// <summary>
        /// Clears the code after any navigation raised while visible, including the push to the
        /// password or expired screen. Returning here therefore shows an empty field with submit
        /// disabled.
        /// </summary>
        void OnAfterNavigation(object sender, IMvxNavigateEventArgs e)
        {
            EnterCodeTextFieldText = String.Empty;
        }
        #endregion

        #region Setup Methods
        void SetupViewText(ILocalizableStringsService localizableStringsService)
        {
            // Title reads through the field while the rest use the parameter; both are the same
            // service instance passed to the constructor.
            Title = _localizableStringsService.GetStringForKey("RegisterNavigationTitle");
            EnterCodeTitle = localizableStringsService.GetStringForKey("EnterCodeTitle");
            EnterCodeSubtitle = localizableStringsService.GetStringForKey("EnterCodeSubtitle");
            CodeExpiredText = localizableStringsService.GetStringForKey("CodeExpiredText");
            SubmitButtonText = localizableStringsService.GetStringForKey("SubmitButtonTitle");
            RegisterWithEmailText = localizableStringsService.GetStringForKey("RegisterWithEmailText");
            EnterCodeTextFieldPlaceholder = localizableStringsService.GetStringForKey("EnterCodeTextFieldPlaceholder");
        }

        void SetupCommands()
        {
            // Pushes the email registration screen; the async lambda runs as async void, so the
            // command itself does not wait for navigation.
            RegisterWithEmailCommand = new MvxCommand(async () =>
            {
                await _navigationService.Navigate<RegistrationViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
            });
        }
        #endregion

        #region View binding
        string _enterCodeTextFieldText;
        public string EnterCodeTextFieldText
        {
            get { return _enterCodeTextFieldText; }
            set
            {
                // The previous value is passed to the change hook. Equal values return early, so
                // re-setting the same text raises no notification and does not recompute the
                // button state.
                var before = _enterCodeTextFieldText;

                if (before == value) return;

                _enterCodeTextFieldText = value;
                // Runs before the property notification, so the submit button's enabled state is
                // already updated when bindings see the new text.
                OnEnterCodeTextChanged(before, value);

                RaisePropertyChanged(() => EnterCodeTextFieldText);
            }
        }

        bool _isFormHidden;
        public bool IsFormHidden
        {
            get { return _isFormHidden; }
            set
            {
                _isFormHidden = value;
                RaisePropertyChanged(() => IsFormHidden);
            }
        }

        bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                // The form is hidden exactly while loading is on. The overlay is started or
                // stopped on every set, even when the value is unchanged.
                IsFormHidden = value;
                if (_isLoading)
                {
                    _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), false, false);
                }
                else
                {
                    _loadingAnimationService.Stop();
                }
                RaisePropertyChanged(() => IsLoading);
            }
        }

        public ICommand RegisterWithEmailCommand { get; private set; }
        public string EnterCodeTextFieldPlaceholder { get; private set; }
        public string EnterCodeTitle { get; private set; }
        public string EnterCodeSubtitle { get; private set; }
        public string CodeExpiredText { get; private set; }
        public string SubmitButtonText { get; private set; }
        public string RegisterWithEmailText { get; private set; }
        bool _isSubmitButtonEnabled;
        public bool IsSubmitButtonEnabled
        {
            get { return _isSubmitButtonEnabled; }
            // Only the text-change hook sets this.
            private set
            {
                _isSubmitButtonEnabled = value;
                RaisePropertyChanged(() => IsSubmitButtonEnabled);
            }
        }

        public IMvxCommand SubmitButtonCommand
        {
            get
            {
                // A new command is built on each read of the property. It ignores taps while the
                // field is empty but does not recheck the six-character rule.
                return new MvxCommand(async () =>
                {
                    if (!string.IsNullOrEmpty(EnterCodeTextFieldText.ToString()))
                    {
                        await SubmitCode();
                    }
                });
            }
        }
        #endregion

        #region UI Commands
        public IMvxCommand BackButtonCommand
        {
            get
            {
                // Closes this modal through the base class's CloseSelf command.
                return new MvxCommand(() =>
                {
                    CloseSelf.Execute();
                });
            }
        }
        #endregion

        #region API Requests
        async System.Threading.Tasks.Task SubmitCode()
        {
            // Loading is turned on before the connectivity check, so both branches below turn it
            // off again.
            IsLoading = true;
            _loadingAnimationService.SetLoadingMessage(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));

            if (_registrationService.CheckConnection(null))
            {
                // The event is tracked before the request, so it is recorded whatever the response
                // turns out to be.
                _analyticsService.TrackEvent("set_password");
                // Sends the text itself when non-empty and an empty string otherwise.
                EnterCodeModel resetPasswordToken = await _registrationService.ResetPasswordToken(!string.IsNullOrEmpty(EnterCodeTextFieldText.ToString()) ? EnterCodeTextFieldText.ToString() : string.Empty);

                // A null model skips every branch: loading stops with no alert and no navigation.
                if (resetPasswordToken != null)
                {
                    switch (resetPasswordToken.StatusCode)
                    {
                        // On 200 with a body, state "Active" pushes the password screen with the
                        // token. Any other non-empty state pushes the expired screen with the
                        // returned email. An empty state leads to neither. A 200 without a body
                        // shows the generic error.
                        case HttpStatusCode.OK:
                            if (resetPasswordToken.ResetPasswordTokenResponse != null)
                            {
                                if (!string.IsNullOrEmpty(resetPasswordToken.ResetPasswordTokenResponse.ResetPasswordTokenState))
                                {
                                    if (resetPasswordToken.ResetPasswordTokenResponse.ResetPasswordTokenState == STATUS_ACTIVE)
                                    {
                                        await NavigateToEnterPasswordScreen(resetPasswordToken.ResetPasswordTokenResponse);
                                    }
                                    else
                                    {
                                        await NavigateToCodeExpiredScreen(resetPasswordToken.ResetPasswordTokenResponse.Email);
                                    }
                                }
                            }
                            else
                            {
                                DisplayGenericAPIErrorMessage();
                            }
                            break;
                        // 401 and 404 both treat the code as expired; no email is known, so the
                        // expired screen receives an empty string.
                        case HttpStatusCode.Unauthorized:
                        case HttpStatusCode.NotFound:
                            await NavigateToCodeExpiredScreen(string.Empty);
                            break;
                        default:
                            DisplayGenericAPIErrorMessage();
                            break;
                    }
                }
                // Reached after each branch has awaited its navigation or shown its alert, so the
                // overlay stops only once the navigation task completes.
                IsLoading = false;
            }
            else
            {
                IsLoading = false;
                DisplayGenericAPIErrorMessage();
            }
        }

        void DisplayGenericAPIErrorMessage()
        {
            // The alert has no title; the message and button text are localized.
            _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
        }

        System.Threading.Tasks.Task NavigateToEnterPasswordScreen(ResetPasswordTokenResponse resetPasswordTokenResponse)
        {
            // Passes the email, token and customer name from the response, and marks this code
            // screen as the flow's entry point.
            return _navigationService.Navigate<EnterPasswordViewModel, EnterPasswordViewModelParameter>(
                new EnterPasswordViewModelParameter()
                {
                    EmailAddress = resetPasswordTokenResponse.Email,
                    Token = resetPasswordTokenResponse.ResetPasswordToken,
                    EntryPoint = FlowEntryPoint.EnterCode,
                    CustomerName = resetPasswordTokenResponse.Name
                }, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
        }

        System.Threading.Tasks.Task NavigateToCodeExpiredScreen(string email)
        {
            // Turns null into an empty string, so the expired screen always receives a non-null
            // address.
            string enrolledEmail = !string.IsNullOrEmpty(email) ? email : string.Empty;
            return _navigationService.Navigate<ExpiredCodeViewModel, string>(enrolledEmail, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
        }
        #endregion

        #region Helpers
        void OnEnterCodeTextChanged(string before, string after)
        {
            // A null text, such as from Prepare with no code, leaves the button state as it was.
            if (EnterCodeTextFieldText == null)
                return;

            // Counts characters of any kind: "AB12CD" (6) enables submit, while "AB12C" (5) or
            // "AB12CDE" (7) disables it.
            IsSubmitButtonEnabled = EnterCodeTextFieldText.Count() == MaxCodeCharacters;
        }
        #endregion

        #region ValueValidation
        /// <summary>
        /// Returns true for null or empty input, so an empty field is not reported as invalid.
        /// Otherwise the code must match a run of ASCII letters or digits: "AB12cd" passes and
        /// "AB-12" fails.
        /// </summary>
        public static bool IsEnteredCodeValid(string code)
        {
            if (string.IsNullOrEmpty(code))
                return true;

            var letterNumberVerification = "^[a-zA-Z0-9]+$";
            return Regex.IsMatch(code, letterNumberVerification);
        }
        #endregion

        #region Prepare
        /// <summary>
        /// MvvmCross calls this with the navigation parameter after construction. Going through the
        /// property setter means a passed six-character code enables submit immediately.
        /// </summary>
        public void Prepare(string registrationCode)
        {
            EnterCodeTextFieldText = registrationCode;
        }
        #endregion
    }
}
