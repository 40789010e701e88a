/*
 * Presents one maintenance service as a row: the constructor loads localized captions, SetData
 * turns the service's category, name, outage type and dates into display values, and
 * MoreInfoCommand opens the detail screen. The service passed to SetData is kept so the command
 * can store it in the shared IMaintenanceAndFaultsService as SelectedMaintenanceService before
 * navigating modally to PlannedMaintenanceDetailViewModel. Dates are UTC values converted with
 * ToNewZealandStandardTime and become empty strings when missing.
 */
using System;
using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.MaintenanceAndFaults;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Form.MaintenanceAndFaults
{
    public class PlannedMaintenanceServiceItemViewModel : MvxViewModel
    {
        readonly ILocalizableStringsService _localizableStringsService;
        IMaintenanceAndFaultsService _maintenanceAndFaultsService;
        string _category, _displayName;
        bool _isMaintenancePlanned;
        string _plannedMaintenanceTitle, _plannedMaintenanceValue;
        string _alternativeDateTitle, _alternativeDateValue;
        string _estimatedStartTitle, _estimatedStartValue;
        string _estimatedFinishTitle, _estimatedFinishValue;
        string _moreInfoTitle;
        /// <summary>
        /// Set only by SetData; until that call it is null, and the command would store null as the
        /// selected service.
        /// </summary>
        MaintenanceService _maintenanceService;
        private readonly IMvxNavigationService _navigationService;

        public string Category
        {
            get { return _category; }
            set { _category = value; RaisePropertyChanged(() => Category); }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; RaisePropertyChanged(() => DisplayName); }
        }

        public bool IsMaintenancePlanned
        {
            get { return _isMaintenancePlanned; }
            set { _isMaintenancePlanned = value; RaisePropertyChanged(() => IsMaintenancePlanned); }
        }

        public string PlannedMaintenanceTitle
        {
            get { return _plannedMaintenanceTitle; }
            set { _plannedMaintenanceTitle = value; RaisePropertyChanged(() => PlannedMaintenanceTitle); }
        }

        public string PlannedMaintenanceValue
        {
            get { return _plannedMaintenanceValue; }
            set { _plannedMaintenanceValue = value; RaisePropertyChanged(() => PlannedMaintenanceValue); }
        }

        public string AlternativeDateTitle
        {
            get { return _alternativeDateTitle; }
            set { _alternativeDateTitle = value; RaisePropertyChanged(() => AlternativeDateTitle); }
        }

        public string AlternativeDateValue
        {
            get { return _alternativeDateValue; }
            set { _alternativeDateValue = value; RaisePropertyChanged(() => AlternativeDateValue); }
        }

        public string EstimatedStartTitle
        {
            get { return _estimatedStartTitle; }
            set { _estimatedStartTitle = value; RaisePropertyChanged(() => EstimatedStartTitle); }
        }

        public string EstimatedStartValue
        {
            get { return _estimatedStartValue; }
            set { _estimatedStartValue = value; RaisePropertyChanged(() => EstimatedStartValue); }
        }

        public string EstimatedFinishTitle
        {
            get { return _estimatedFinishTitle; }
            set { _estimatedFinishTitle = value; RaisePropertyChanged(() => EstimatedFinishTitle); }
        }

        public string EstimatedFinishValue
        {
            get { return _estimatedFinishValue; }
            set { _estimatedFinishValue = value; RaisePropertyChanged(() => EstimatedFinishValue); }
        }

        public string MoreInfoTitle
        {
            get { return _moreInfoTitle; }
            set { _moreInfoTitle = value; RaisePropertyChanged(() => MoreInfoTitle); }
        }

        /// <summary>
        /// A new command is built on each read. The selection is stored before Navigate is called,
        /// so it is in place before navigation starts; the navigation task is not awaited.
        /// </summary>
        public IMvxCommand MoreInfoCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    _maintenanceAndFaultsService.SelectedMaintenanceService = _maintenanceService;
                    _navigationService.Navigate<PlannedMaintenanceDetailViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));
                });
            }
        }

        /// <summary>
        /// Only the navigation service is null-checked; the captions are fixed here, while the
        /// value texts stay null until SetData runs.
        /// </summary>
        public PlannedMaintenanceServiceItemViewModel(
            ILocalizableStringsService localizableStringsService, 
            IMaintenanceAndFaultsService maintenanceAndFaultsService,
            IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _maintenanceAndFaultsService = maintenanceAndFaultsService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            PlannedMaintenanceTitle = _localizableStringsService.GetStringForKey("PlannedMaintenanceTitle");
            AlternativeDateTitle = _localizableStringsService.GetStringForKey("AlternativeDateTitle");
            EstimatedStartTitle = _localizableStringsService.GetStringForKey("EstimatedStartTitle");
            EstimatedFinishTitle = _localizableStringsService.GetStringForKey("EstimatedFinishTitle");
            MoreInfoTitle = _localizableStringsService.GetStringForKey("MoreInfoTitle");
        }

        public void SetData(MaintenanceService service)
        {
            _maintenanceService = service;

            Category = service.Category;
            // Exact, case-sensitive match: "Planned" sets the flag, while "planned", " Planned" or
            // null leave it false; the whitespace check keeps Equals from being called on null.
            IsMaintenancePlanned = !string.IsNullOrWhiteSpace(service.OutageType) && service.OutageType.Equals("Planned");
            DisplayName = service.ServiceDisplay;
            // The start time feeds two fields: this one shows its date as two-digit day, month and
            // year, EstimatedStartValue shows its time; a missing start leaves both empty.
            PlannedMaintenanceValue = service.StartDateUtc.HasValue ? service.StartDateUtc.Value.ToNewZealandStandardTime().ToString("dd/MM/yy") : string.Empty;
            // The alternate start is shown as a date only; no field carries its time of day.
            AlternativeDateValue = service.AlternateStartDateUtc.HasValue ? service.AlternateStartDateUtc.Value.ToNewZealandStandardTime().ToString("dd/MM/yy") : string.Empty;
            // 12-hour time with AM/PM designator: a converted start of 09:30 gives "09:30 AM", and
            // 21:30 gives "09:30 PM".
            EstimatedStartValue = service.StartDateUtc.HasValue ? service.StartDateUtc.Value.ToNewZealandStandardTime().ToString("hh:mm tt") : string.Empty;
            // Only the time of day is shown, so a finish on a later day than the start is not
            // visible from these strings.
            EstimatedFinishValue = service.EndDateUtc.HasValue ? service.EndDateUtc.Value.ToNewZealandStandardTime().ToString("hh:mm tt") : string.Empty;
        }

    }
}
