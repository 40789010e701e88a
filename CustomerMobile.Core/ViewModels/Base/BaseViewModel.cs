/*
 * Common base for view models. It exposes a bindable Title, runs InitializeOnAppearing only on the
 * first ViewAppearing, and offers a command that closes the view model. It also checks token
 * expiry and maintenance mode. CheckAndHandleDownForMaintenance handles an expired token first and
 * consults the maintenance service only when the token is still valid. In maintenance, it opens
 * the maintenance screen modally and closes the current view model unless that is the dashboard,
 * login or welcome screen.
 */
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Dashboard;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Threading.Tasks;

namespace CustomerMobile.Core.ViewModels.Base
{
    /// <summary>
    /// This class is abstract because all subclasses need to override virtual/abstract properties in MvxViewModel which means that
    /// MvxViewModel will not be constructed unless it is a descendant of this class
    /// </summary>
    public abstract class BaseViewModel : MvxViewModel
    {
        IMvxNavigationService _navigationService;
        /// <summary>
        /// This flag is set before InitializeOnAppearing is awaited, so appearing again while
        /// initialization is still running does not start it a second time.
        /// </summary>
        bool _hasDataLoaded;

        private string _title;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        protected BaseViewModel() : base()
        {
            _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
        }

        ~BaseViewModel()
        {
        }

        public async override void ViewAppearing()
        {
            base.ViewAppearing();

            if (!_hasDataLoaded)
            {
                _hasDataLoaded = true;

                await InitializeOnAppearing();
            }
        }

        /// <summary>
        /// Override this to load data once per view model instance; the default completes
        /// immediately.
        /// </summary>
        public virtual Task InitializeOnAppearing()
        {
            return Task.CompletedTask;
        }

        public virtual IMvxAsyncCommand CloseSelf
        {
            get
            {
                return new MvxAsyncCommand(() =>
                {
                    return _navigationService.Close(this);
                });
            }
        }

        /// <summary>
        /// Returns true when the token has expired, without checking maintenance, or when the
        /// service reports maintenance; callers treat true as a signal to stop. isAppStart only
        /// changes how an expired token is handled.
        /// </summary>
        protected async Task<bool> CheckAndHandleDownForMaintenance(bool isAppStart = false)
        {
            if (CheckTokenExpired(isAppStart)) return true;

            var maintenanceModeService = Mvx.IoCProvider.Resolve<IMaintenanceModeService>();

            if (maintenanceModeService.IsDownForMaintenance
                && !maintenanceModeService.IsCurrentlyShowingMaintenanceScreen)
            {
                var parameter = new MaintenanceModeViewModelParameter
                {
                    Title = maintenanceModeService.MaintenanceTitle,
                    Message = maintenanceModeService.MaintenanceMessage,
                    iOSAppStorelURL = maintenanceModeService.iOSAppStorelURL,
                    AndroidPlayStorelURL = maintenanceModeService.AndroidPlayStorelURL
                };

                var bundle = MvxBundleCreator.GetNavigationBundle(NavigationType.Modal);

                await _navigationService.Navigate<MaintenanceModeViewModel, MaintenanceModeViewModelParameter>(parameter, bundle);

                // The dashboard, login and welcome screens stay beneath the maintenance screen;
                // any other view model closes itself after the modal is shown.
                if (!(this is DashboardViewModel || this is LoginViewModel || this is WelcomeViewModel)) CloseSelf?.Execute();
            }

            // This still returns true when the maintenance screen is already showing, even though
            // nothing new was opened.
            return maintenanceModeService.IsDownForMaintenance;
        }

        /// <summary>
        /// With an expired token at app start, shows a logged-out alert. Otherwise it closes all
        /// modals on iOS or pops back to the dashboard on other platforms. Returns whether the
        /// token was expired.
        /// </summary>
        private bool CheckTokenExpired(bool isAppStart = false)
        {
            var tokenService = Mvx.IoCProvider.Resolve<ITokenManagerService>();
            if (tokenService.IsTokenExpired)
            {
                if (isAppStart)
                {
                    var alertService = Mvx.IoCProvider.Resolve<IAlertService>();
                    var localizableService = Mvx.IoCProvider.Resolve<ILocalizableStringsService>();
                    alertService.DisplayAlert(localizableService.GetStringForKey("LoggedOut"), localizableService.GetStringForKey("LogInAgain"), localizableService.GetStringForKey("Ok"));
                }
                else
                {

                    var deviceService = Mvx.IoCProvider.Resolve<IDeviceService>();
                    if (deviceService.GetPlatform() == "ios")
                    {
                        var backstackService = Mvx.IoCProvider.Resolve<IBackStackService>();
                        backstackService.CloseAllModals(null);
                    }
                    else
                    {
                        _navigationService.PopToViewModel<DashboardViewModel>();
                    }
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
