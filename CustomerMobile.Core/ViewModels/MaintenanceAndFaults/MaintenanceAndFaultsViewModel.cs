/*
 * Drives a two-tab screen that shows planned maintenance and a map of current faults. On appearing
 * it fetches the planned maintenance list, except for onboarding customers who get an empty array
 * instead, and then fetches the current faults. When both results are non-null, it builds both
 * child view models through IoC, hands each its data and picks the opening tab from whether any
 * planned maintenance exists. If either result is null, no child view model is set, and an error
 * alert dismisses the modal views unless down-for-maintenance handling took over. The tab commands
 * change SelectedTabType only when a different tab is tapped.
 */
using System.Threading.Tasks;
using CustomerMobile.Core.Models.MaintenanceAndFaults;
using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.MaintenanceAndFaults
{
    public class MaintenanceAndFaultsViewModel : BaseModalFormViewModel
    {
        ILoadingAnimationService _loadingAnimationService;
        ILocalizableStringsService _localizableStringsService;
        IMaintenanceAndFaultsService _maintenanceAndFaultsService;
        IAlertService _alertService;
        IAccountInfoService _accountInfoService;

        /// <summary>
        /// A new child instance replaces this field on every successful load, and the field stays
        /// null until the first one.
        /// </summary>
        private CurrentFaultsMapViewModel _currentFaultsMapViewModel;
        public CurrentFaultsMapViewModel CurrentFaultsMapViewModel
        {
            get
            {
                return _currentFaultsMapViewModel;
            }
            set
            {
                _currentFaultsMapViewModel = value;
                RaisePropertyChanged(() => CurrentFaultsMapViewModel);
            }
        }

        private PlannedMaintenanceViewModel _plannedMaintenanceViewModel;
        public PlannedMaintenanceViewModel PlannedMaintenanceViewModel
        {
            get
            {
                return _plannedMaintenanceViewModel;
            }
            set
            {
                _plannedMaintenanceViewModel = value;
                RaisePropertyChanged(() => PlannedMaintenanceViewModel);
            }
        }

        /// <summary>
        /// Set by the tab commands and by the load result, and raises a property change on every
        /// assignment.
        /// </summary>
        private MaintenanceAndFaultsTabType _selectedTabType;
        public MaintenanceAndFaultsTabType SelectedTabType
        {
            get
            {
                return _selectedTabType;
            }
            set
            {
                _selectedTabType = value;
                RaisePropertyChanged(() => SelectedTabType);
            }
        }

        /// <summary>
        /// A new command is built on each read. The inequality check stops a repeat tap on the
        /// current tab from raising another property change.
        /// </summary>
        public IMvxCommand MaintenanceTabTappedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (SelectedTabType != MaintenanceAndFaultsTabType.PlannedMaintenance)
                    {
                        SelectedTabType = MaintenanceAndFaultsTabType.PlannedMaintenance;
                    }
                });
            }
        }

        public IMvxCommand CurrentFaultsTabTappedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (SelectedTabType != MaintenanceAndFaultsTabType.CurrentFaultsMap)
                    {
                        SelectedTabType = MaintenanceAndFaultsTabType.CurrentFaultsMap;
                    }
                });
            }
        }

        /// <summary>
        /// Base initialization finishes before the data load starts, and the load runs again each
        /// time this method is called.
        /// </summary>
        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();

            await GetPlannedMaintenanceAndCurrentFaultsAsync();
        }

        public MaintenanceAndFaultsViewModel(ILocalizableStringsService localizableStringsService,
                                             ILoadingAnimationService loadingAnimationService,
                                             IMaintenanceAndFaultsService maintenanceAndFaultsService,
                                             IAlertService alertService,
                                             IAccountInfoService accountInfoService)
        {
            _maintenanceAndFaultsService = maintenanceAndFaultsService;
            _loadingAnimationService = loadingAnimationService;
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _accountInfoService = accountInfoService;

            Title = _localizableStringsService.GetStringForKey("MaintenanceAndFaults");
        }

        /// <summary>
        /// Nothing happens when CheckConnection returns false: there is no loading animation, no
        /// alert and no change to the tabs.
        /// </summary>
        async Task GetPlannedMaintenanceAndCurrentFaultsAsync()
        {
            if (_maintenanceAndFaultsService.CheckConnection())
            {
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));

                // The empty-array default lets onboarding customers pass the non-null check below.
                // Because its Length is 0, they land on the faults map tab.
                var plannedMaintenanceList = new PlannedMaintenanceResponse[0];
                if (!_accountInfoService.IsCustomerOnboarding)
                {
                    plannedMaintenanceList = await _maintenanceAndFaultsService.GetPlannedMaintenanceListAsync();
                }

                // This call runs only after the planned maintenance call has completed, and the
                // loading animation covers both calls.
                var currentFaults = await _maintenanceAndFaultsService.GetCurrentFaultsListAsync();

                _loadingAnimationService.Stop();

                // Both lists are required. If planned maintenance loads but the faults call
                // returns null, the screen shows the error path and neither tab gets data.
                if (plannedMaintenanceList != null && currentFaults != null)
                {
                    PlannedMaintenanceViewModel = Mvx.IoCProvider.IoCConstruct<PlannedMaintenanceViewModel>();
                    PlannedMaintenanceViewModel.SetData(plannedMaintenanceList);

                    CurrentFaultsMapViewModel = Mvx.IoCProvider.IoCConstruct<CurrentFaultsMapViewModel>();
                    // Inside SetData, faults without coordinates are dropped and the map starts on
                    // the power filter.
                    CurrentFaultsMapViewModel.SetData(faultsList: currentFaults);

                    // For example, two planned items open the PlannedMaintenance tab, while zero
                    // items open the CurrentFaultsMap tab.
                    SelectedTabType = plannedMaintenanceList.Length > 0 ? MaintenanceAndFaultsTabType.PlannedMaintenance : MaintenanceAndFaultsTabType.CurrentFaultsMap;
                }
                else if (!await CheckAndHandleDownForMaintenance())
                {
                    _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("Ok"), DismissModalViews);
                }
            }
        }
    }
}
