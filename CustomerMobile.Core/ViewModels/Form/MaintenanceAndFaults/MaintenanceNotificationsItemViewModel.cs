/*
 * Provides a form row with a localized title for maintenance notifications and a command that
 * opens the settings screen modally. The title is read once in the constructor; the navigation
 * service is checked for null there, while the strings service is not.
 */
using System;

using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Settings;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Form.MaintenanceAndFaults
{
    public class MaintenanceNotificationsItemViewModel : FormSectionItemViewModel
    {
        ILocalizableStringsService _localizableStringsService;
        private readonly IMvxNavigationService _navigationService;
        string _maintenanceNotificationsTitle;

        public string MaintenanceNotificationsTitle
        {
            get { return _maintenanceNotificationsTitle; }
            set { _maintenanceNotificationsTitle = value; RaisePropertyChanged(() => MaintenanceNotificationsTitle); }
        }

        /// <summary>
        /// Each read of the property builds a new command, so a bound view gets a fresh instance
        /// whenever it reads it; the task returned by Navigate is not awaited.
        /// </summary>
        public IMvxCommand OpenSettingsCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    _navigationService.Navigate<SettingsViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));
                });
            }
        }

        public MaintenanceNotificationsItemViewModel(
            ILocalizableStringsService localizableStringsService,
            IMvxNavigationService navigationService
            )
        {
            _localizableStringsService = localizableStringsService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            MaintenanceNotificationsTitle = _localizableStringsService.GetStringForKey("MaintenanceNotificationsTitle");
        }
    }
}
