using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.Controls;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.Interfaces;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace CustomerMobile.Core.ViewModels.Register
{
    /// <summary>
    /// Enter password view model.
    /// </summary>
    public class EnterPasswordViewModel : BaseModalViewModel, IValidatingViewModel, IMvxViewModel<EnterPasswordViewModelParameter>
    {
        /// <summary>
        /// The registration service.
        /// </summary>
        IRegistrationService _registrationService;

        /// <summary>	
        /// The localizable strings service.	
        /// </summary>	
        ILocalizableStringsService _localizableStringsService;

        /// <summary>	
        /// The loading animation service.	
        /// </summary>	
        ILoadingAnimationService _loadingAnimationService;

        /// <summary>
        /// The alert service.
        /// </summary>
        IAlertService _alertService;

        /// <summary>
        /// The analytics service.
        /// </summary>
        IAnalyticsService _analyticsService;

        private readonly IAuthenticationService _authenticationService;
        private readonly IMvxNavigationService _navigationService;
        private readonly IDashboardService _dashboardService;

        /// <summary>
        /// The placeholder for the customer's name until they enter it in the email entering screen.
        /// </summary>
        private const string EMPTY_CUSTOMER_NAME = "there";

        /// <summary>
        /// The field containing the password.
        /// </summary>
        TextFieldViewModel _passwordTextField;
        /// <summary>
        /// Gets or sets the password text field.
        /// </summary>
        /// <value>The password text field.</value>
        public TextFieldViewModel PasswordTextField
        {
            get { return _passwordTextField; }
            set
            {
                _passwordTextField = value;
                RaisePropertyChanged(() => PasswordTextField);
            }
        }

        /// <summary>
        /// The submit button title.
        /// </summary>
        string _submitButtonTitle;
        /// <summary>
        /// Gets or sets the submit button title.
        /// </summary>
        /// <value>The submit button title.</value>
        public string SubmitButtonTitle
        {
            get { return _submitButtonTitle; }
            set
            {
                _submitButtonTitle = value;
                RaisePropertyChanged(() => SubmitButtonTitle);
            }
        }

        /// <summary>
        /// The enter password title.
        /// </summary>
        string _enterPasswordTitle;
        /// <summary>
        /// Gets or sets the enter password title.
        /// </summary>
        /// <value>The enter password title.</value>
        public string EnterPasswordTitle
        {
            get { return _enterPasswordTitle; }
            set
            {
                _enterPasswordTitle = value;
                RaisePropertyChanged(() => EnterPasswordTitle);
            }
        }

        /// <summary>
        /// The enter password title sub text.
        /// </summary>
        string _enterPasswordTitleSubText;
        /// <summary>
        /// Gets or sets the enter password title sub text.
        /// </summary>
        /// <value>The enter password title sub text.</value>
        public string EnterPasswordTitleSubText
        {
            get { return _enterPasswordTitleSubText; }
            set
            {
                _enterPasswordTitleSubText = value;
                RaisePropertyChanged(() => EnterPasswordTitleSubText);
            }
        }

        /// <summary>
        /// The description.
        /// </summary>
        string _description;
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        /// <summary>
        /// The enter password text.
        /// </summary>
        string _enterPasswordText;
        /// <summary>
        /// Gets or sets the enter password text.
        /// </summary>
        /// <value>The enter password text.</value>
        public string EnterPasswordText
        {
            get { return _enterPasswordText; }
            set
            {
                _enterPasswordText = value;
                RaisePropertyChanged(() => EnterPasswordText);
            }
        }

        /// <summary>
        /// Whether the submit button is enabled.
        /// </summary>
        bool _isSubmitEnabled;
        /// <summary>
        /// Gets or sets whether the submit button is enabled.
        /// </summary>
        /// <value><c>true</c> if is submit enabled; otherwise, <c>false</c>.</value>
        public bool IsSubmitEnabled
        {
            get { return _isSubmitEnabled; }
            set
            {
                _isSubmitEnabled = value;
                RaisePropertyChanged(() => IsSubmitEnabled);
            }
        }

        /// <summary>
        /// Whether the form is hidden.
        /// </summary>
        bool _isFormHidden;
        /// <summary>
        /// Gets or sets whether the form is hidden.
        /// </summary>
        /// <value><c>true</c> if is form hidden; otherwise, <c>false</c>.</value>
        public bool IsFormHidden
        {
            get { return _isFormHidden; }
            set
            {
                _isFormHidden = value;
                RaisePropertyChanged(() => IsFormHidden);
            }
        }

        /// <summary>
        /// Whether we are loading.
        /// </summary>
        bool _isLoading;
        /// <summary>
        /// Gets or sets whether we are loading.
        /// </summary>
        /// <value><c>true</c> if is loading; otherwise, <c>false</c>.</value>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                // The form is hidden whenever loading is shown, and shown again when loading
                // stops.
                IsFormHidden = value;
                if (_isLoading)
                {
                    // Every change of loading state starts or stops the shared loading animation.
                    // Setting this to true twice starts it twice.
                    _loadingAnimationService.Start(_localizableStringsService.GetStringForKey(LanguageStringConstants.GenericLoadingTitle), topHalfOfScreen: false, showCancelButton: false);
                }
                else
                {
                    _loadingAnimationService.Stop();
                }
                RaisePropertyChanged(() => IsLoading);
            }
        }

        /// <summary>
        /// The reset password command.
        /// </summary>
        public IMvxCommand ResetPasswordCommand
        {
            get
            {
                // A new command is built each time this property is read.
                return new MvxCommand(async () =>
                {
                    // The command can be run even while the button is disabled. This guard stops a
                    // submit until ValidateFields has seen a password longer than five characters.
                    if (IsSubmitEnabled)
                    {
                        IsLoading = true;
                        // The message can only be updated once the animation is running, so
                        // IsLoading must be set first.
                        _loadingAnimationService.SetLoadingMessage(_localizableStringsService.GetStringForKey(LanguageStringConstants.SetPasswordLoadingTitle));
                        if (_registrationService.CheckConnection())
                        {
                            _analyticsService.TrackEvent("set_password");
                            // A null or empty password is sent as an empty string, never as null.
                            var result = await _registrationService.SetPassword(PasswordTextField.Text?.Count() > 0 ? PasswordTextField.Text : string.Empty, Token);
                            // Only 200 OK and 202 Accepted count as success. Any other status, or
                            // null, shows the generic API error.
                            if (result != null && (result == HttpStatusCode.Accepted || result == HttpStatusCode.OK))
                            {
                                _loadingAnimationService.SetLoadingMessage(_localizableStringsService.GetStringForKey(LanguageStringConstants.GetLoginLoadingTitle));
                                // Logs in with the password that was just set, so the user does
                                // not have to sign in again.
                                var logInResult = await _authenticationService.LogIn(EmailAddress, PasswordTextField.Text, false);
                                if (!logInResult)
                                {
                                    // The alert is awaited and the app root is reached before
                                    // loading is stopped.
                                    await ShowAPIErrorAndNavigateToLoginScreen();
                                    IsLoading = false;
                                    return;
                                }
                                _loadingAnimationService.SetLoadingMessage(_localizableStringsService.GetStringForKey(LanguageStringConstants.LoadingDashoardTitle));
                                var preparedDataResponse = await _dashboardService.PrepareData();
                                if (preparedDataResponse.IsSuccessful)
                                {
                                    // Root navigation replaces the navigation stack with the
                                    // dashboard. The WhatsNew content from the prepared data is
                                    // passed on to it.
                                    await _navigationService.Navigate<DashboardViewModel, string>(preparedDataResponse.WhatsNew, MvxBundleCreator.GetNavigationBundle(NavigationType.Root));
                                }
                                else
                                {
                                    await ShowAPIErrorAndNavigateToLoginScreen();
                                }
                            }
                            else
                            {
                                _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey(LanguageStringConstants.GeneralAPIErrorMessage), _localizableStringsService.GetStringForKey(LanguageStringConstants.AlertOkText));
                            }
                            // Reached on both the success and the error path, so loading is always
                            // stopped once the request finishes.
                            IsLoading = false;
                        }
                        else
                        {
                            // Loading is stopped before the alert so that the alert is not hidden
                            // behind the loading animation.
                            IsLoading = false;
                            _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey(LanguageStringConstants.GeneralAPIErrorMessage), _localizableStringsService.GetStringForKey(LanguageStringConstants.AlertOkText));
                        }
                    }
                });

            }
        }

        /// <summary>
        /// The email address.
        /// </summary>
        string _emailAddress;
        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>The email address.</value>
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                // A null email is stored as an empty string, so EmailAddress is never null after
                // it is set.
                _emailAddress = !string.IsNullOrEmpty(value) ? value : string.Empty;
                RaisePropertyChanged(() => EmailAddress);
            }
        }

        /// <summary>
        /// The name of the customer.
        /// </summary>
        string _customerName;
        /// <summary>
        /// Gets or sets the name of the customer.
        /// </summary>
        /// <value>The name of the customer.</value>
        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                _customerName = value;
                // The localized title takes the name as a format argument. When no name is given,
                // the placeholder is used instead, so the title still reads as a sentence.
                if (!string.IsNullOrEmpty(_customerName))
                {
                    EnterPasswordTitle = string.Format(_localizableStringsService.GetStringForKey(LanguageStringConstants.EnterPasswordTitle), _customerName);
                }
                else
                {
                    EnterPasswordTitle = string.Format(_localizableStringsService.GetStringForKey(LanguageStringConstants.EnterPasswordTitle), EMPTY_CUSTOMER_NAME);
                }
                RaisePropertyChanged(() => CustomerName);
            }
        }

        /// <summary>
        /// The token.
        /// </summary>
        string _token;
        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        /// <value>The token.</value>
        public string Token
        {
            get { return _token; }
            set
            {
                _token = value;
                RaisePropertyChanged(() => Token);
            }
        }

        /// <summary>
        /// The entry point.
        /// </summary>
        FlowEntryPoint _entryPoint;
        public FlowEntryPoint EntryPoint
        {
            get { return _entryPoint; }
            set
            {
                _entryPoint = value;
                RaisePropertyChanged(() => EntryPoint);
            }
        }



        /// <summary>
        /// Closing or dismissing this screen always goes to the app root rather than back to the
        /// previous view.
        /// </summary>
        public override IMvxAsyncCommand CloseSelf => _navigateToAppViewCommand;

        public override IMvxAsyncCommand DismissModalViews => _navigateToAppViewCommand;

        /// <summary>
        /// A new command is built on every read. CloseSelf and DismissModalViews therefore never
        /// share an instance.
        /// </summary>
        IMvxAsyncCommand _navigateToAppViewCommand
        {
            get
            {
                return new MvxAsyncCommand(() =>
                {
                    return NavigateToAppView();
                });
            }
        }

        /// <summary>
        /// CustomerName is set last because its setter replaces the unformatted title from the
        /// constructor with the formatted one.
        /// </summary>
        public void Prepare(EnterPasswordViewModelParameter parameter)
        {
            EmailAddress = parameter.EmailAddress;
            Token = parameter.Token;
            EntryPoint = parameter.EntryPoint;
            CustomerName = parameter.CustomerName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:CustomerMobile.Core.ViewModels.Register.EnterPasswordViewModel"/> class.
        /// </summary>
        /// <param name="localizableStringsService">Localizable strings service.</param>
        /// <param name="alertService">Alert service.</param>
        /// <param name="loadingAnimationService">Loading animation service.</param>
        /// <param name="registrationService">Registration service.</param>
        /// <param name="analyticsService">Analytics service.</param>
        public EnterPasswordViewModel(ILocalizableStringsService localizableStringsService, IAlertService alertService, ILoadingAnimationService loadingAnimationService, IRegistrationService registrationService, IAnalyticsService analyticsService, IMvxNavigationService navigationService, IDashboardService dashboardService, IAuthenticationService authenticationService)
        {
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _loadingAnimationService = loadingAnimationService;
            _registrationService = registrationService;
            _analyticsService = analyticsService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            _dashboardService = dashboardService ?? throw new ArgumentNullException(nameof(dashboardService));
            _authenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));

            SubmitButtonTitle = _localizableStringsService.GetStringForKey(LanguageStringConstants.SubmitButtonTitle);
            EnterPasswordTitle = _localizableStringsService.GetStringForKey(LanguageStringConstants.EnterPasswordTitle);
            EnterPasswordTitleSubText = _localizableStringsService.GetStringForKey(LanguageStringConstants.EnterPasswordTitleSubText);
            Description = _localizableStringsService.GetStringForKey(LanguageStringConstants.PasswordsDescriptionText);
            // The field starts with no text. Only the localized placeholder is set.
            PasswordTextField = new TextFieldViewModel(this, null, _localizableStringsService.GetStringForKey("PasswordPlaceholder"));
            EnterPasswordText = _localizableStringsService.GetStringForKey(LanguageStringConstants.SetPasswordText);
            // Submit stays disabled until ValidateFields finds a password that is long enough.
            IsSubmitEnabled = false;
        }

        /// <summary>
        /// Validates the form.
        /// </summary>
        public void ValidateFields()
        {
            if (PasswordTextField != null)
            {
                // Needs at least six characters. "abcde" (5) keeps submit disabled, while "abcdef"
                // (6) enables it. Null text compares as false, so submit stays disabled.
                IsSubmitEnabled = PasswordTextField.Text?.Count() > 5;
            }
        }

        /// <summary>
        /// Navigation only begins once the awaited alert task completes.
        /// </summary>
        async Task ShowAPIErrorAndNavigateToLoginScreen()
        {
            await _alertService.DisplayAlertAsync(null, _localizableStringsService.GetStringForKey(LanguageStringConstants.GeneralAPIErrorMessage), _localizableStringsService.GetStringForKey(LanguageStringConstants.Ok));
            await NavigateToAppView();
        }

        private Task NavigateToAppView()
        {
            // Root navigation clears the stack, so the user cannot go back into the registration
            // flow.
            return _navigationService.Navigate<AppViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Root));
        }
    }

    /// <summary>
    /// Values passed to Prepare. Only CustomerName may be empty without side effects, because an
    /// empty name falls back to the placeholder.
    /// </summary>
    public class EnterPasswordViewModelParameter
    {
        public string EmailAddress { get; set; }
        public string Token { get; set; }
        public FlowEntryPoint EntryPoint { get; set; }
        public string CustomerName { get; set; }
    }
}
