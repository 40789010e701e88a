/*
 * Fills one expandable fault entry: the constructor loads the localized captions, and SetData
 * later copies values from a fault details response into the matching value properties. Captions
 * come from ILocalizableStringsService by key and are fixed per instance, while the values are
 * replaced on each SetData call. The expected restore time comes from the first service on the
 * fault, converted with ToNewZealandStandardTime and formatted, or else a localized fallback text
 * is used. IsExpanded starts false and is not changed anywhere else in this class.
 */
using System.Linq;

using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;

using CustomerMobile.Core.Utilities;
using MvvmCross.Commands;
using Xamarin.Essentials;

namespace CustomerMobile.Core.ViewModels.Form.MaintenanceAndFaults
{
    public class FaultDetailViewModel : FormSectionItemViewModel
    {
        /// <summary>
        /// Kept after construction because SetData also reads localized strings: the area title
        /// format and the no-date fallback.
        /// </summary>
        ILocalizableStringsService _localizableStringsService;
        string _areaTitle;
        string _outageIdTitle;
        string _outageIdValue;
        string _areasTitle;
        string _areasValue;
        string _affectedTitle;
        string _affectedValue;
        string _expectedRestoreTitle;
        string _expectedRestoreValue;
        string _statusTitle;
        string _statusValue;
        string _detailsTitle;
        string _detailsValue;
        bool _isExpanded;

        public string AreaTitle
        {
            get { return _areaTitle; }
            set { _areaTitle = value; RaisePropertyChanged(() => AreaTitle); }
        }

        public string OutageIdTitle
        {
            get { return _outageIdTitle; }
            set { _outageIdTitle = value; RaisePropertyChanged(() => OutageIdTitle); }
        }

        public string OutageIdValue
        {
            get { return _outageIdValue; }
            set { _outageIdValue = value; RaisePropertyChanged(() => OutageIdValue); }
        }

        public string AreasTitle
        {
            get { return _areasTitle; }
            set { _areasTitle = value; RaisePropertyChanged(() => AreasTitle); }
        }

        public string AreasValue
        {
            get { return _areasValue; }
            set { _areasValue = value; RaisePropertyChanged(() => AreasValue); }
        }

        public string AffectedTitle
        {
            get { return _affectedTitle; }
            set { _affectedTitle = value; RaisePropertyChanged(() => AffectedTitle); }
        }

        public string AffectedValue
        {
            get { return _affectedValue; }
            set { _affectedValue = value; RaisePropertyChanged(() => AffectedValue); }
        }

        public string ExpectedRestoreTitle
        {
            get { return _expectedRestoreTitle; }
            set { _expectedRestoreTitle = value; RaisePropertyChanged(() => ExpectedRestoreTitle); }
        }

        public string ExpectedRestoreValue
        {
            get { return _expectedRestoreValue; }
            set { _expectedRestoreValue = value; RaisePropertyChanged(() => ExpectedRestoreValue); }
        }

        public string StatusTitle
        {
            get { return _statusTitle; }
            set { _statusTitle = value; RaisePropertyChanged(() => StatusTitle); }
        }

        public string StatusValue
        {
            get { return _statusValue; }
            set { _statusValue = value; RaisePropertyChanged(() => StatusValue); }
        }

        public string DetailsTitle
        {
            get { return _detailsTitle; }
            set { _detailsTitle = value; RaisePropertyChanged(() => DetailsTitle); }
        }

        public string DetailsValue
        {
            get { return _detailsValue; }
            set { _detailsValue = value; RaisePropertyChanged(() => DetailsValue); }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { _isExpanded = value; RaisePropertyChanged(() => IsExpanded); }
        }

        /// <summary>
        /// AreaTitle is not set here because it depends on the count passed to SetData, so it stays
        /// null until that call.
        /// </summary>
        public FaultDetailViewModel(ILocalizableStringsService localizableStringService)
        {
            _localizableStringsService = localizableStringService;

            OutageIdTitle = _localizableStringsService.GetStringForKey("OutageIdTitle");
            AreasTitle = _localizableStringsService.GetStringForKey("AreasTitle");
            AffectedTitle = _localizableStringsService.GetStringForKey("AffectedTitle");
            ExpectedRestoreTitle = _localizableStringsService.GetStringForKey("ExpectedRestoreTitle");
            StatusTitle = _localizableStringsService.GetStringForKey("StatusTitle");
            DetailsTitle = _localizableStringsService.GetStringForKey("DetailsTitle");


            IsExpanded = false;
        }

        /// <summary>
        /// faultDetails must not be null; its fields are copied as they are, so a null field leaves
        /// the bound value null.
        /// </summary>
        public void SetData(int count, FaultDetailsResponse faultDetails)
        {
            // The localized text is used as a composite format string with count as argument {0}:
            // if it were "Fault {0}", a count of 2 would give "Fault 2", and a text without a
            // placeholder ignores the count.
            AreaTitle = string.Format(_localizableStringsService.GetStringForKey("FaultAreaTitle"),count);
            OutageIdValue = faultDetails.OutageReferenceId;
            AreasValue = faultDetails.Area;
            AffectedValue = faultDetails.Affected;

            FaultService service;

            // Only the first service counts; a null Services list and an empty one both give null
            // here, which falls through to the fallback text.
            service = faultDetails.Services?.FirstOrDefault();
            if (service != null && 
                service.EstimatedClosedDateUtc.HasValue)
            {
                // hh is the 12-hour clock paired with the AM/PM designator from tt, so a converted
                // time of 14:05 shows as "02:05 PM" after the date; the slashes and the designator
                // follow the current culture.
                ExpectedRestoreValue = service.EstimatedClosedDateUtc.Value.ToNewZealandStandardTime().ToString("dd/MM/yyyy hh:mm tt");
            }
            else
            {
                // Used when there is no service or the first service has no estimated close time.
                ExpectedRestoreValue = _localizableStringsService.GetStringForKey("OutageIdNoDateValue");
            }
            StatusValue = faultDetails.OutageStatus;
            DetailsValue = faultDetails.Description;
        }
    }
}
