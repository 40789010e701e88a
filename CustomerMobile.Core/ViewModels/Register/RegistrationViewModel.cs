/*
 * Runs a registration form whose verify button is enabled by validation and whose command sends
 * the entered details to the registration service, then branches on the HTTP status it returns.
 * ValidateFields decides the button state from the email alone until a 422 response sets
 * HasUnmatchedEmail; after that, the name and account fields decide it instead. The IsLoading
 * setter both hides the form and drives the loading animation, so the command toggles it around
 * the service call. A 200 or 202 pushes ThanksForRegisteringViewModel with the email and the
 * Registration entry point, and a 404 pushes UnrecognisedEmailViewModel with the email.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.Controls;
using CustomerMobile.Core.ViewModels.Interfaces;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Register
{
    /// <summary>
    /// Each of the four TextFieldViewModel instances is built in the constructor with a reference
    /// to this object.
    /// </summary>
    public class RegistrationViewModel : BaseModalViewModel, IValidatingViewModel
    {
        // Services
        IRegistrationService _registrationService;
        ILocalizableStringsService _localizableStringsService;
        ILoadingAnimationService _loadingAnimationService;
        IAlertService _alertService;
        CancellationTokenSource _registerCancellationTokenSource;
        IAnalyticsService _analyticsService;
        IMaintenanceModeService _maintenanceModeService;
        readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// Compiled once in the constructor and reused by ValidateEmail on every check.
        /// </summary>
        Regex _emailRegex;

        //Text Field View Models

        TextFieldViewModel _emailTextField;
        public TextFieldViewModel EmailTextField
        {
            get => _emailTextField;
            set
            {
                _emailTextField = value;
                RaisePropertyChanged(() => EmailTextField);
            }
        }

        TextFieldViewModel _firstNameTextField;
        public TextFieldViewModel FirstNameTextField
        {
            get => _firstNameTextField;
            set
            {
                _firstNameTextField = value;
                RaisePropertyChanged(() => FirstNameTextField);
            }
        }

        TextFieldViewModel _lastNameTextField;
        public TextFieldViewModel LastNameTextField
        {
            get => _lastNameTextField;
            set
            {
                _lastNameTextField = value;
                RaisePropertyChanged(() => LastNameTextField);
            }
        }

        TextFieldViewModel _accountNumberTextField;
        public TextFieldViewModel AccountNumberTextField
        {
            get => _accountNumberTextField;
            set
            {
                _accountNumberTextField = value;
                RaisePropertyChanged(() => AccountNumberTextField);
            }
        }

        // Localized text
        string _verifyButtonTitle;
        public string VerifyButtonTitle
        {
            get => _verifyButtonTitle;
            set
            {
                _verifyButtonTitle = value;
                RaisePropertyChanged(() => VerifyButtonTitle);
            }
        }

        string _registerTitle;
        public string RegisterTitle
        {
            get => _registerTitle;
            set
            {
                _registerTitle = value;
                RaisePropertyChanged(() => RegisterTitle);
            }
        }

        string _subTitle;
        public string SubTitle
        {
            get => _subTitle;
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
            }
        }
        string _description;
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }
        
        string _emailNotLinkedErrorMessage;
        public string EmailNotLinkedErrorMessage
        {
            get => _emailNotLinkedErrorMessage;
            set
            {
                _emailNotLinkedErrorMessage = value;
                RaisePropertyChanged(() => EmailNotLinkedErrorMessage);
            }
        }

        string _accountDetailsTitle;
        public string AccountDetailsTitle
        {
            get => _accountDetailsTitle;
            set
            {
                _accountDetailsTitle = value;
                RaisePropertyChanged(() => AccountDetailsTitle);
            }
        }

        // Bools
        bool _isVerifyEnabled;
        public bool IsVerifyEnabled
        {
            get => _isVerifyEnabled;
            set
            {
                _isVerifyEnabled = value;
                RaisePropertyChanged(() => IsVerifyEnabled);
            }
        }

        bool _isFormHidden;
        public bool IsFormHidden
        {
            get => _isFormHidden;
            set
            {
                _isFormHidden = value;
                RaisePropertyChanged(() => IsFormHidden);
            }
        }

        bool _hasUnmatchedEmail;
        public bool HasUnmatchedEmail
        {
            get => _hasUnmatchedEmail;
            set
            {
                _hasUnmatchedEmail = value;
                RaisePropertyChanged(() => HasUnmatchedEmail);
            }
        }

        /// <summary>
        /// Turning loading on also forces IsFormHidden to true, but turning it off leaves
        /// IsFormHidden alone, which is why each branch of RegistrationCommand restores the form
        /// itself. The maintenance flag is read again on each set, so the animation is neither
        /// started nor stopped while the service reports downtime.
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
                    IsFormHidden = true;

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

        //Commands
        public IMvxCommand BackButtonCommand => new MvxCommand(() => CloseSelf.Execute());
        /// <summary>
        /// A new command is built on every read of this property. It does nothing while
        /// IsVerifyEnabled is false, so a tap on a disabled button has no effect even if the view
        /// still fires the command.
        /// </summary>
        public IMvxCommand RegistrationCommand => new MvxCommand(async () =>
        {
            if (IsVerifyEnabled)
            {
                // Loading and form hiding are set before the connection check so the form stays
                // hidden for the whole request; the IsLoading setter already hides the form, and
                // the explicit assignment repeats it.
                IsLoading = true;
                IsFormHidden = true;

                // When the service reports no connection, nothing is sent and the else branch
                // restores the form and shows the generic API error.
                if (_registrationService.CheckConnection())
                {
                    _analyticsService.TrackEvent("verify_register_email");
                    // A null or empty email is sent as string.Empty; the other three fields use
                    // the Count extension over their text and are sent unchanged when they have
                    // any characters.
                    var email = !string.IsNullOrEmpty(EmailTextField.Text) ? EmailTextField.Text : string.Empty;
                    var firstName = FirstNameTextField.Text.Count() > 0 ? FirstNameTextField.Text : string.Empty;
                    var lastName = LastNameTextField.Text.Count() > 0 ? LastNameTextField.Text : string.Empty;
                    var account = AccountNumberTextField.Text.Count() > 0 ? AccountNumberTextField.Text : string.Empty;

                    var response = await _registrationService.Registration(email, firstName, lastName, account);
                    // Loading is cleared and the form shown again before the status is examined,
                    // so the success and 404 branches navigate away from a visible, idle form.
                    IsLoading = false;
                    IsFormHidden = false;

                    // Both 200 and 202 count as success. The email is read again from the field
                    // for the navigation parameter, and the Push bundle stacks the thanks screen
                    // over this one.
                    if (response == HttpStatusCode.Accepted || response == HttpStatusCode.OK)
                    {
                        _registerCancellationTokenSource = new CancellationTokenSource();
                        await _navigationService.Navigate<ThanksForRegisteringViewModel, ThanksForRegisteringViewModelParameter>(new ThanksForRegisteringViewModelParameter()
                        {
                            EmailAddress = !string.IsNullOrEmpty(EmailTextField.Text) ? EmailTextField.Text : string.Empty,
                            FlowEntryPoint = FlowEntryPoint.Registration
                        }, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                    }
                    else if (response == (HttpStatusCode)422)
                    {
                        // A 422 makes the extra name and account fields visible through
                        // HasUnmatchedEmail and disables verify; from then on, ValidateFields
                        // hands the decision to ValidateAdditionalFields.
                        IsFormHidden = false;
                        HasUnmatchedEmail = true;
                        IsVerifyEnabled = false;
                    }
                    else if (response == HttpStatusCode.NotFound)
                    {
                        // A 404 passes the same email string sent in the request on to the
                        // unrecognised email screen.
                        await _navigationService.Navigate<UnrecognisedEmailViewModel, string>(email, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
                    }
                    else
                    {
                        // Any other status keeps the user on the form and shows the generic API
                        // error alert.
                        IsFormHidden = false;
                        _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
                    }
                }
                else
                {
                    IsLoading = false;
                    IsFormHidden = false;
                    _alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
                }
            }
        });

        /// <summary>
        /// Override parent
        /// </summary>
        public override void Prepare()
        {
            // Verify starts disabled each time the view model is prepared, after the base class
            // has done its own preparation.
            base.Prepare();
            IsVerifyEnabled = false;
        }

        public RegistrationViewModel(ILocalizableStringsService localizableStringsService,
                                     IAlertService alertService,
                                     ILoadingAnimationService loadingAnimationService,
                                     IRegistrationService registrationService,
                                     IAnalyticsService analyticsService,
                                     IMaintenanceModeService maintenanceModeService,
                                     IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _loadingAnimationService = loadingAnimationService;
            _registrationService = registrationService;

            _maintenanceModeService = maintenanceModeService;
            _analyticsService = analyticsService;
            _emailRegex = new Regex("^([\\w\\.\\-]+)@([\\w\\-]+)((\\.(\\w){2,})+)$");
            // Only the navigation service is checked for null here; the other services are stored
            // as given.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            VerifyButtonTitle = _localizableStringsService.GetStringForKey("Verify");
            Title = _localizableStringsService.GetStringForKey("RegisterNavigationTitle");
            RegisterTitle = _localizableStringsService.GetStringForKey("Register");
            SubTitle = _localizableStringsService.GetStringForKey("RegisterSubTitle");
            Description = _localizableStringsService.GetStringForKey("RegisterDescription");
            EmailTextField = new TextFieldViewModel(this, null, _localizableStringsService.GetStringForKey("Email"));
            EmailNotLinkedErrorMessage = _localizableStringsService.GetStringForKey("EmailNotLinkedErrorMessage");
            AccountDetailsTitle = _localizableStringsService.GetStringForKey("AccountDetailsRegistrationText");
            FirstNameTextField = new TextFieldViewModel(this, null, _localizableStringsService.GetStringForKey("FirstNamePlaceholder"));
            LastNameTextField = new TextFieldViewModel(this, null, _localizableStringsService.GetStringForKey("LastNamePlaceholder"));
            AccountNumberTextField = new TextFieldViewModel(this, null, _localizableStringsService.GetStringForKey("AccountNumberPlaceholder"));
            IsVerifyEnabled = false;
            HasUnmatchedEmail = false;
        }

        /// <summary>
        /// When HasUnmatchedEmail is set, the email result is overwritten rather than combined.
        /// With email abc, names Al and Bo and account 7, the button ends up enabled because only
        /// the additional fields are judged. Nothing changes at all if EmailTextField is null.
        /// </summary>
        public void ValidateFields()
        {
            if (EmailTextField != null)
            {
                IsVerifyEnabled = ValidateEmail(EmailTextField.Text);

                if (HasUnmatchedEmail)
                {
                    ValidateAdditionalFields();
                }
            }
        }

        public void ValidateAdditionalFields()
        {
            if (FirstNameTextField != null && LastNameTextField != null && AccountNumberTextField != null)
            {
                // First and last names need at least two characters and the account number at
                // least one. Jo, Li and 1 enable verify, while J, Li and 1 disable it. The value
                // is left unchanged if any of the three fields is null.
                IsVerifyEnabled = (FirstNameTextField.Text.Count() > 1 &&
                           LastNameTextField.Text.Count() > 1 &&
                           AccountNumberTextField.Text.Count() > 0) ? true : false;
            }
        }

        public bool ValidateEmail(string email)
        {
            // Null, empty or whitespace-only input is rejected before the regex, which would throw
            // on null.
            if (string.IsNullOrWhiteSpace(email))
            {
                return false;
            }

            return _emailRegex.IsMatch(email);
        }

        void ResetFields()
        {
            EmailTextField.Text = string.Empty;
            LastNameTextField.Text = string.Empty;
            FirstNameTextField.Text = string.Empty;
            AccountNumberTextField.Text = string.Empty;
        }

        /// <summary>
        /// Dismissing the modal closes only this view model through CloseSelf, unlike the thanks
        /// screen, which overrides both commands to navigate elsewhere.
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
