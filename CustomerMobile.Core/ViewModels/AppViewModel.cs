/*
 * Picks the first screen when the app opens. InitializeOnAppearing runs StartAppFlow, which checks
 * these cases in order: an active login (with a token renewal when no refresh token is stored),
 * deep-link data handed in through Prepare, a user who has never registered, and finally the login
 * screen. Every destination is opened with a Root navigation bundle. Each network step is wrapped
 * in a loading-animation start and stop. Prepare has to run before the view appears, or the
 * deep-link data is not seen.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.Register;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels
{
    public class AppViewModel : BaseModalViewModel, IMvxViewModel<ResetPasswordDeepLinkingData>
    {
        readonly IRegistrationService _registrationService;
        readonly IMvxNavigationService _navigationService;
        readonly IAnalyticsService _analyticsService;
        readonly ILoadingAnimationService _loadingAnimationService;
        readonly ILocalizableStringsService _localizableStringsService;
        readonly IAlertService _alertService;
        readonly IAuthenticationService _authenticationService;
        readonly IDashboardService _dashboardService;
        readonly IAppPreferencesService _preferencesService;
        readonly ISecureStorageService _secureStorageService;
        /// <summary>
        /// Set only by Prepare. It stays null when the app opens without deep-link data, and then
        /// StartAppFlow skips the deep-link branch.
        /// </summary>
        ResetPasswordDeepLinkingData _deepLinkMessage;

        const string STATUS_ACTIVE = "Active";

        /// <summary>
        /// Expression-bodied, so each read builds a fresh bundle from MvxBundleCreator that asks
        /// for Root navigation.
        /// </summary>
        IMvxBundle _rootPresentation => MvxBundleCreator.GetNavigationBundle(NavigationType.Root);

        public AppViewModel(IRegistrationService registrationService,
                              IMvxNavigationService navigationService,
                              IAnalyticsService analyticsService,
                              ILoadingAnimationService loadingAnimationService,
                              ILocalizableStringsService localizableStringsService,
                              IAlertService alertService,
                              IAuthenticationService authenticationService,
                              IDashboardService dashboardService,
                              IAppPreferencesService preferencesService,
                              ISecureStorageService secureStorageService)
        {
            // Every dependency is checked here, so a missing registration fails when the view
            // model is built rather than halfway through the start flow.
            _registrationService = registrationService ?? throw new ArgumentNullException(nameof(registrationService));
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            _analyticsService = analyticsService ?? throw new ArgumentNullException(nameof(analyticsService));
            _loadingAnimationService = loadingAnimationService ?? throw new ArgumentNullException(nameof(loadingAnimationService));
            _localizableStringsService = localizableStringsService ?? throw new ArgumentNullException(nameof(localizableStringsService));
            _alertService = alertService ?? throw new ArgumentNullException(nameof(alertService));
            _authenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));
            _dashboardService = dashboardService ?? throw new ArgumentNullException(nameof(dashboardService));
            _preferencesService = preferencesService ?? throw new ArgumentNullException(nameof(preferencesService));
            _secureStorageService = secureStorageService ?? throw new ArgumentNullException(nameof(secureStorageService));
        }

        /// <summary>
        /// MvvmCross navigation calls this before the view model is initialized, so the data is
        /// already stored when InitializeOnAppearing runs StartAppFlow.
        /// </summary>
        public void Prepare(ResetPasswordDeepLinkingData parameter)
        {
            _deepLinkMessage = parameter;
        }

        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();
            // The base initialization is awaited first, so the flow starts only after base setup
            // has finished.
            await StartAppFlow();
        }

        /// <summary>
        /// The order of the checks matters. A logged-in user goes straight to the dashboard even
        /// when deep-link data is present, so the link is ignored in that case.
        /// </summary>
        Task StartAppFlow()
        {
            // user already logged in and active session
            if (_authenticationService.IsLoggedIn())
            {
                if (CheckIfTokenNeedMigration())
                {
                    return TokenMigrationAndEnterDashboard();
                }
                else
                {
                    return PrepareAndEnterDashboard();
                }
            }

            // user coming from deep linking
            if (_deepLinkMessage != null)
            {
                return HandleDeepLinking(_deepLinkMessage.Email, _deepLinkMessage.Token, _deepLinkMessage.Code);
            }

            // user didn't register nor logged in in, starting flow
            if (!_authenticationService.HasUserRegistered())
            {
                return ShowWelcome();
            }

            return ShowLogin();
        }

        /// <summary>
        /// Returns true when the stored refresh token is null or empty. For example, a session
        /// saved with only an authentication token returns true and sends the flow through
        /// TokenMigrationAndEnterDashboard.
        /// </summary>
        bool CheckIfTokenNeedMigration()
        {
            var refreshToken = _secureStorageService.GetValue("Storage.RefreshToken");
            if (string.IsNullOrEmpty(refreshToken))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Renews the session using the stored authentication token. On success it loads dashboard
        /// data in the same way as PrepareAndEnterDashboard. If the renewal fails, it goes straight
        /// to login without any alert, unlike a failed data load, which shows the logged-out alert
        /// first.
        /// </summary>
        async Task TokenMigrationAndEnterDashboard()
        {
            var token = _secureStorageService.GetValue("Storage.AuthenticationToken");
            var success = await _authenticationService.RenewToken(token);
            if (success)
            {
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), false, false);
                var result = await _dashboardService.PrepareData();
                _loadingAnimationService.Stop();

                if (result.IsSuccessful)
                {
                    // The WhatsNew text from the prepared data is the string parameter handed to
                    // the dashboard.
                    await _navigationService.Navigate<DashboardViewModel, string>(result.WhatsNew, _rootPresentation);
                }
                else
                {
                    await ShowAPIErrorAndShowLogin();
                }
            }
            else
            {
                await _navigationService.Navigate<LoginViewModel>(_rootPresentation);
            }
        }

        /// <summary>
        /// Used when a refresh token is already stored. If the data load fails, the user is shown
        /// the logged-out alert and sent to login instead of the dashboard.
        /// </summary>
        async Task PrepareAndEnterDashboard()
        {
            _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), false, false);
            var result = await _dashboardService.PrepareData();
            _loadingAnimationService.Stop();

            if (result.IsSuccessful)
            {
                await _navigationService.Navigate<DashboardViewModel, string>(result.WhatsNew, _rootPresentation);
            }
            else
            {
                await ShowAPIErrorAndShowLogin();
            }
        }

        /// <summary>
        /// An empty registrationCode means token validation; any other code goes to the code-entry
        /// screen. The registered flag is written before the connection check, so it is saved even
        /// when the device is offline.
        /// </summary>
        async Task HandleDeepLinking(string validatingEmail, string validatingToken, string registrationCode)
        {
            _preferencesService.Set("Storage.HasUserRegisteredKey", "true");

            // The reachability service is resolved from the IoC container at call time, not
            // injected through the constructor.
            var hasConnection = Mvx.IoCProvider.Resolve<IReachabilityService>().IsInternetReachable();

            if (!hasConnection)
            {
                await ShowNoInternetAndShowLogin();
            }
            else
            {
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"),
                                               false,
                                               false);

                // This means validation token
                if (string.IsNullOrEmpty(registrationCode))
                {
                    // validate the token and decide where to navigate
                    _analyticsService.TrackEvent("validate_token");
                    var result = await _registrationService.Validate(validatingToken);
                    // The animation is stopped before any navigation or alert in both branches, so
                    // no path leaves it running.
                    _loadingAnimationService.Stop();

                    // OK or Accepted goes on to password entry, BadRequest goes to the
                    // expired-token screen, and any other status (for example 500) shows the
                    // logged-out alert and then the login screen.
                    if (result == HttpStatusCode.Accepted || result == HttpStatusCode.OK)
                    {
                        // go straight to password
                        await NavigateToEnterPasswordScreen(validatingEmail, validatingToken, string.Empty);
                    }
                    else if (result == HttpStatusCode.BadRequest)
                    {
                        // A null email becomes an empty string, so the expired-token screen never
                        // gets a null parameter.
                        var email = !string.IsNullOrEmpty(validatingEmail) ? validatingEmail : string.Empty;
                        // navigate to expired screen with email
                        await _navigationService.Navigate<ExpiredTokenViewModel, string>(email, _rootPresentation);
                    }
                    else
                    {
                        await ShowAPIErrorAndShowLogin();
                    }
                }
                else
                {
                    _loadingAnimationService.Stop();

                    // This means registration code
                    await _navigationService.Navigate<EnterCodeViewModel, string>(registrationCode, _rootPresentation);
                }
            }
        }

        /// <summary>
        /// The entry point is always Deeplink here. The only caller passes string.Empty for the
        /// name.
        /// </summary>
        Task NavigateToEnterPasswordScreen(string email, string token, string name)
        {
            var parameter = new EnterPasswordViewModelParameter
            {
                EmailAddress = email,
                Token = token,
                EntryPoint = FlowEntryPoint.Deeplink,
                CustomerName = name
            };
            return _navigationService.Navigate<EnterPasswordViewModel, EnterPasswordViewModelParameter>(parameter, _rootPresentation);
        }

        /// <summary>
        /// The alert is awaited before navigating, so the login screen opens only after the user
        /// dismisses it.
        /// </summary>
        async Task ShowNoInternetAndShowLogin()
        {
            await _alertService.DisplayAlertAsync(_localizableStringsService.GetStringForKey("NoInternet"), _localizableStringsService.GetStringForKey("PleaseConnect"), _localizableStringsService.GetStringForKey("Ok"));
            await ShowLogin();
        }

        /// <summary>
        /// Used whenever dashboard data or token validation fails. The user always ends up on the
        /// login screen after dismissing the alert.
        /// </summary>
        async Task ShowAPIErrorAndShowLogin()
        {
            await _alertService.DisplayAlertAsync(_localizableStringsService.GetStringForKey("LoggedOut"), _localizableStringsService.GetStringForKey("LogInAgain"), _localizableStringsService.GetStringForKey("Ok"));
            await ShowLogin();
        }

        Task ShowLogin()
        {
            return _navigationService.Navigate<LoginViewModel>(_rootPresentation);
        }

        Task ShowWelcome()
        {
            return _navigationService.Navigate<WelcomeViewModel>(_rootPresentation);
        }
    }
}
