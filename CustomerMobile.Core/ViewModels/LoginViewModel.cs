/*
 * Holds the state of the login screen. Two text-field view models hold the username and password,
 * and ValidateFields enables login only when both contain text. The LogIn command clears payment
 * settings, authenticates, loads dashboard data and opens the dashboard as root, hiding the form
 * while this runs. The IsLoading setter starts and stops the shared loading animation. Prepare
 * sets the back option and title, and each appearance refills the username from secure storage and
 * closes the chat navigator.
 */
using System;
using System.Threading;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.Controls;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.Interfaces;
using CustomerMobile.Core.ViewModels.Register;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels
{
    public class LoginViewModel : BaseModalViewModel, IValidatingViewModel, IMvxViewModel<bool>
    {
        IAuthenticationService _authenticationService;
        ILocalizableStringsService _localizableStringService;
        ILoadingAnimationService _loadingAnimationService;
        ISettingsService _settingsService;
        IMaintenanceModeService _maintenanceModeService;
        IAnalyticsService _analyticsService;
        ISecureStorageService _secureStorageService;
        IChatNavigatorService _chatNavigatorService;

        readonly IMvxNavigationService _navigationService;
        readonly IDashboardService _dashboardService;
        readonly IAlertService _alertService;
        MvxSubscriptionToken _deepLinkSubscriptionToken;

        TextFieldViewModel _usernameTextField;
        public TextFieldViewModel UsernameTextField
        {
            get
            {
                return _usernameTextField;
            }
            set
            {
                _usernameTextField = value;
                RaisePropertyChanged(() => UsernameTextField);
            }
        }

        public string LoginDescriptionText => _localizableStringService.GetStringForKey("LoginDescriptionText");
        public string LoginButtonText => _localizableStringService.GetStringForKey("LogIn");
        public string ForgotPasswordButtonText => _localizableStringService.GetStringForKey("ForgotPassword");
        public string SignUpButtonText => _localizableStringService.GetStringForKey("SignUpTitle");

        TextFieldViewModel _passwordTextField;
        public TextFieldViewModel PasswordTextField
        {
            get
            {
                return _passwordTextField;
            }
            set
            {
                _passwordTextField = value;
                RaisePropertyChanged(() => PasswordTextField);
            }
        }

        /// <summary>
        /// The null-conditional call makes CancelLoginApiCall do nothing while this source is null.
        /// </summary>
        CancellationTokenSource _loginCancellationTokenSource;

        /// <summary>
        /// Each read builds a new command. Nothing happens unless login is enabled and the
        /// connection check passes.
        /// </summary>
        public IMvxCommand LogIn => new MvxCommand(async () =>
        {
            if (IsLoginEnabled && _authenticationService.CheckConnection())
            {
                // Payment settings are cleared before the login attempt, so they are gone even
                // when the login then fails.
                _settingsService.ClearPaymentSettings();

                IsLoading = true;
                IsFormHidden = true;

                // On a failed login only the form is shown again; this command shows no alert of
                // its own.
                var success = await _authenticationService.LogIn(UsernameTextField.Text, PasswordTextField.Text, true);

                if (success)
                {
                    var result = await _dashboardService.PrepareData();
                    if (result.IsSuccessful)
                    {
                        await _navigationService.Navigate<DashboardViewModel, string>(result.WhatsNew, MvxBundleCreator.GetNavigationBundle(NavigationType.Root));
                    }
                    else
                    {
                        // A failed data load after a successful login keeps the user on this
                        // screen with the form visible, showing an alert that has no title.
                        await _alertService.DisplayAlertAsync(null,_localizableStringService.GetStringForKey("GeneralAPIErrorMessage"),_localizableStringService.GetStringForKey("Ok"));
                        IsFormHidden = false;
                    }
                }
                else
                {
                    IsFormHidden = false;
                }

                // This runs after the dashboard navigation too, so the animation is stopped
                // through the setter except during maintenance.
                IsLoading = false;
            }
        });

        bool _isFormHidden;
        public bool IsFormHidden
        {
            get
            {
                return _isFormHidden;
            }
            set
            {
                _isFormHidden = value;
                RaisePropertyChanged(() => IsFormHidden);
            }
        }

        bool _isLoading;
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                // Setting true starts the animation with the LoadingLatestInfo text. Setting false
                // stops it only outside maintenance mode.
                if (_isLoading)
                {
                    _loadingAnimationService.Start(_localizableStringService.GetStringForKey("LoadingLatestInfo"), false, false);
                }
                else if (!_maintenanceModeService.IsDownForMaintenance) // don't stop the animation just yet as we're being redirected to the maintenance screen...
                {
                    _loadingAnimationService.Stop();
                }

                RaisePropertyChanged(() => IsLoading);
            }
        }

        /// <summary>
        /// Both fields are blanked, then the username is refilled with the last logged-in user, so
        /// in effect only the password ends up empty.
        /// </summary>
        void ResetFields()
        {
            UsernameTextField.Text = string.Empty;
            PasswordTextField.Text = string.Empty;

            populateLastLoginUsername();

            IsFormHidden = false;
        }

        /// <summary>
        /// Opens the forgot-password page as a modal, unauthenticated web view that is not
        /// refreshed when it closes.
        /// </summary>
        public IMvxCommand OpenForgotPasswordLink => new MvxCommand(() =>
        {
            _analyticsService.TrackEvent("forgot_password");
            var parameter = new AuthenticatedWebViewModelParameter
            {
                UrlString = StringConstants.Web.ForgotPasswordUrl,
                Title = _localizableStringService.GetStringForKey("ForgotPasswordTitle"),
                WebViewType = WebViewType.UnauthenticatedWebSite,
                RefreshOnExit = false
            };

            // The navigation task is not awaited, so the command returns before the web view
            // opens.
            _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
        });

        public IMvxCommand RegisterCommand => new MvxCommand(() =>
        {
            _analyticsService.TrackEvent("register_app");
            // Registration is pushed onto the current stack instead of replacing it as root.
            _navigationService.Navigate<RegistrationViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
        });

        bool _isLoginEnabled;
        public bool IsLoginEnabled
        {
            get
            {
                return _isLoginEnabled;
            }
            set
            {
                _isLoginEnabled = value;
                RaisePropertyChanged(() => IsLoginEnabled);
            }
        }

        bool _allowBack;
        public bool AllowBack
        {
            get
            {
                return _allowBack;
            }
            set
            {
                _allowBack = value;
                RaisePropertyChanged(() => AllowBack);
            }
        }

        /// <summary>
        /// Skipped while either field is missing. For example, username "x" with an empty password
        /// gives a count of 0 for the password, so IsLoginEnabled becomes false.
        /// </summary>
        public void ValidateFields()
        {
            if (UsernameTextField != null && PasswordTextField != null)
            {
                IsLoginEnabled = UsernameTextField.Text.Count() > 0 && PasswordTextField.Text.Count() > 0;
            }
        }

        public LoginViewModel(IAuthenticationService authenticationService,
                              ILocalizableStringsService localizableStringService,
                              ILoadingAnimationService loadingAnimationService,
                              ISettingsService settingsService,
                              IMaintenanceModeService maintenanceModeService,
                              ISecureStorageService secureStorageService,
                              IAnalyticsService analyticsService,
                              IChatNavigatorService chatNavigatorService,
                              IMvxNavigationService navigationService,
                              IDashboardService dashboardService,
                              IAlertService alertService
                              )
        {
            // Only navigation, dashboard and alert services are null-checked. The other services
            // are stored as given.
            _loadingAnimationService = loadingAnimationService;
            _authenticationService = authenticationService;
            _localizableStringService = localizableStringService;
            _settingsService = settingsService;
            _maintenanceModeService = maintenanceModeService;
            _analyticsService = analyticsService;
            _secureStorageService = secureStorageService;
            _chatNavigatorService = chatNavigatorService;

            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            _dashboardService = dashboardService ?? throw new ArgumentNullException(nameof(dashboardService));
            _alertService = alertService ?? throw new ArgumentNullException(nameof(alertService));

            // Both fields are created in the constructor, so populateLastLoginUsername,
            // ResetFields and ValidateFields can use them on first appearance.
            UsernameTextField = new TextFieldViewModel(this, null, _localizableStringService.GetStringForKey("Username"));
            PasswordTextField = new TextFieldViewModel(this, null, _localizableStringService.GetStringForKey("Password"));
            IsLoginEnabled = false;
            // This goes through the setter, so construction already stops any running loading
            // animation unless maintenance mode is on.
            IsLoading = false;
        }

        /// <summary>
        /// Called by navigation with the parameter that says whether the screen can go back.
        /// </summary>
        public void Prepare(bool allowBack)
        {
            AllowBack = allowBack;
            Title = _localizableStringService.GetStringForKey("RegisterNavigationTitle");
        }

        /// <summary>
        /// On every appearance the username is overwritten with the stored last user, which
        /// discards any text typed before. The chat navigator is also closed.
        /// </summary>
        public override System.Threading.Tasks.Task InitializeOnAppearing()
        {
            populateLastLoginUsername();

            _chatNavigatorService.Close();
            return base.InitializeOnAppearing();
        }

        void populateLastLoginUsername()
        {
            UsernameTextField.Text = _secureStorageService.GetValue("LastLoggedInUser");
        }

        public void CancelLoginApiCall()
        {
            _loginCancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Dismissing modal views closes only this view model, through CloseSelf.
        /// </summary>
        public override IMvxAsyncCommand DismissModalViews => new MvxAsyncCommand(() => { return CloseSelf.ExecuteAsync(); });
    }

}
