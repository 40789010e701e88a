/*
 * Shows the details of one planned maintenance entry as pairs of localized titles and formatted
 * values. The constructor sets the screen title and immediately fills the pairs from the
 * maintenance service's SelectedMaintenanceService, so that selection must be made before this
 * view model is created. Dates and times are converted with ToNewZealandStandardTime before
 * formatting, and any missing timestamp becomes an empty string. With no selection, an error alert
 * is shown that dismisses the modal when acknowledged.
 */
using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Base;

namespace CustomerMobile.Core.ViewModels.MaintenanceAndFaults
{
    public class PlannedMaintenanceDetailViewModel : BaseModalViewModel
    {
        /// <summary>
        /// Each title and value field backs a property that raises its own change notification, so
        /// the view updates field by field as SetData assigns them.
        /// </summary>
        private string _plannedMaintenanceTitle;
        private string _plannedMaintenanceValue;
        private string _alternativeDateTitle;
        private string _alternativeDateValue;
        private string _estimatedStartTitle;
        private string _estimatedStartValue;
        private string _estimatedFinishTitle;
        private string _estimatedFinishValue;
        private string _detailsTitle;
        private string _detailsValue;

        private readonly IAlertService _alertService;
        private readonly ILocalizableStringsService _localizableStringsService;
        /// <summary>
        /// Only read in the constructor to get the currently selected maintenance entry.
        /// </summary>
        private readonly IMaintenanceAndFaultsService _maintenanceAndFaultsService;

        public string PlannedMaintenanceTitle
        {
            get => _plannedMaintenanceTitle;
            set
            {
                _plannedMaintenanceTitle = value;
                RaisePropertyChanged(() => PlannedMaintenanceTitle);
            }
        }

        public string PlannedMaintenanceValue
        {
            get => _plannedMaintenanceValue;
            set
            {
                _plannedMaintenanceValue = value;
                RaisePropertyChanged(() => PlannedMaintenanceValue);
            }
        }

        public string AlternativeDateTitle
        {
            get => _alternativeDateTitle;
            set
            {
                _alternativeDateTitle = value;
                RaisePropertyChanged(() => AlternativeDateTitle);
            }
        }

        public string AlternativeDateValue
        {
            get => _alternativeDateValue;
            set
            {
                _alternativeDateValue = value;
                RaisePropertyChanged(() => AlternativeDateValue);
            }
        }

        public string EstimatedStartTitle
        {
            get => _estimatedStartTitle;
            set
            {
                _estimatedStartTitle = value;
                RaisePropertyChanged(() => EstimatedStartTitle);
            }
        }

        public string EstimatedStartValue
        {
            get => _estimatedStartValue;
            set
            {
                _estimatedStartValue = value;
                RaisePropertyChanged(() => EstimatedStartValue);
            }
        }

        public string EstimatedFinishTitle
        {
            get => _estimatedFinishTitle;
            set
            {
                _estimatedFinishTitle = value;
                RaisePropertyChanged(() => EstimatedFinishTitle);
            }
        }

        public string EstimatedFinishValue
        {
            get => _estimatedFinishValue;
            set
            {
                _estimatedFinishValue = value;
                RaisePropertyChanged(() => EstimatedFinishValue);
            }
        }

        public string DetailsTitle
        {
            get => _detailsTitle;
            set
            {
                _detailsTitle = value;
                RaisePropertyChanged(() => DetailsTitle);
            }
        }

        public string DetailsValue
        {
            get => _detailsValue;
            set
            {
                _detailsValue = value;
                RaisePropertyChanged(() => DetailsValue);
            }
        }

        public PlannedMaintenanceDetailViewModel(ILocalizableStringsService localizableStringsService, IMaintenanceAndFaultsService maintenanceAndFaultsService, IAlertService alertService)
        {
            _alertService = alertService;
            _localizableStringsService = localizableStringsService;
            _maintenanceAndFaultsService = maintenanceAndFaultsService;

            // Set before SetData, so the screen title is in place even when SetData shows the
            // error alert.
            Title = _localizableStringsService.GetStringForKey("PlannedMaintenanceTitle");
            // Runs during construction, so the error alert for a missing selection is raised from
            // inside the constructor.
            SetData(_maintenanceAndFaultsService.SelectedMaintenanceService);
        }

        /// <summary>
        /// Public, so it can be called again to refill the fields; a null service leaves every
        /// field unchanged and only shows the alert.
        /// </summary>
        public void SetData(MaintenanceService service)
        {
            if (service != null)
            {
                PlannedMaintenanceTitle = _localizableStringsService.GetStringForKey("PlannedMaintenanceTitle");
                AlternativeDateTitle = _localizableStringsService.GetStringForKey("AlternativeDateTitle");
                EstimatedStartTitle = _localizableStringsService.GetStringForKey("EstimatedStartTitle");
                EstimatedFinishTitle = _localizableStringsService.GetStringForKey("EstimatedFinishTitle");
                DetailsTitle = _localizableStringsService.GetStringForKey("DetailsTitle");
                // Date fields use 'dd/MM/yy': day and month padded to two digits and a two-digit
                // year, joined by the current culture's date separator.
                PlannedMaintenanceValue = service.StartDateUtc.HasValue ? service.StartDateUtc.Value.ToNewZealandStandardTime().ToString("dd/MM/yy") : string.Empty;
                AlternativeDateValue = service.AlternateStartDateUtc.HasValue ? service.AlternateStartDateUtc.Value.ToNewZealandStandardTime().ToString("dd/MM/yy") : string.Empty;
                // The estimated start is the time part of the same StartDateUtc used for the
                // planned date. 'hh:mm tt' is a 12-hour clock with a designator, so 14:30 shows as
                // 02:30 PM in a culture whose designator is PM.
                EstimatedStartValue = service.StartDateUtc.HasValue ? service.StartDateUtc.Value.ToNewZealandStandardTime().ToString("hh:mm tt") : string.Empty;
                // The finish time comes from EndDateUtc alone; no finish date is shown, so an end
                // on a later day shows only its time.
                EstimatedFinishValue = service.EndDateUtc.HasValue ? service.EndDateUtc.Value.ToNewZealandStandardTime().ToString("hh:mm tt") : string.Empty;
                // Copied as is, with no fallback when the description is null.
                DetailsValue = service.OutageDescription;
            }
            else
            {
                // The alert has no title and runs DismissModalViews when acknowledged, closing
                // this modal without data.
                _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("Ok"), DismissModalViews);
            }
        }
    }
}
