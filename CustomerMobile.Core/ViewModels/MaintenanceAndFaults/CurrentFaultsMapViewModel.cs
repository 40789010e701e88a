/*
 * Keeps the current faults that have map coordinates and exposes a filtered subset of them for a
 * map view. SetData drops every fault without MapDetails, Latitude or Longitute and stores the
 * rest in _currentFaultsList. It then runs the power filter, so the display starts on power
 * faults. Each filter command records its FilterType in SelectedFilterType and replaces
 * CurrentFaultsDisplayList with the stored faults whose Services contain matching names; the All
 * command shows the whole stored list. Tapping a pin opens the fault details list modally and
 * passes it the fault's LocationReference.
 */
using System;
using System.Linq;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;
using CustomerMobile.Core.Models.MaintenanceAndFaults;
using MvvmCross.Navigation;
using CustomerMobile.Core.Navigation;
using MvvmCross.Commands;
using CustomerMobile.Core.ViewModels.Base;

namespace CustomerMobile.Core.ViewModels.MaintenanceAndFaults
{
    public class CurrentFaultsMapViewModel : BaseModalViewModel
    {
        /// <summary>
        /// Used only in the constructor to set the localized Title and FilterTitle.
        /// </summary>
        ILocalizableStringsService _localizableStringsService;
        readonly IMvxNavigationService _navigationService;

        FilterType _selectedFilterType;
        public FilterType SelectedFilterType
        {
            get
            {
                return _selectedFilterType;
            }
            set
            {
                _selectedFilterType = value;
                RaisePropertyChanged(() => SelectedFilterType);
            }
        }

        /// <summary>
        /// Unfiltered source list that SetData sets and that the filter commands only read. It is
        /// null until SetData runs, so a filter command run before then changes SelectedFilterType
        /// but leaves the display list as it was.
        /// </summary>
        CurrentFaultsResponse[] _currentFaultsList;

        private string _filterTitle;
        public string FilterTitle
        {
            get
            {
                return _filterTitle;
            }
            set
            {
                _filterTitle = value;
                RaisePropertyChanged(() => FilterTitle);
            }
        }

        private CurrentFaultsResponse[] _currentFaultsDisplayList;
        public CurrentFaultsResponse[] CurrentFaultsDisplayList
        {
            get
            {
                return _currentFaultsDisplayList;
            }
            set 
            {
                _currentFaultsDisplayList = value;
                RaisePropertyChanged(() => CurrentFaultsDisplayList);
            }
        }

        /// <summary>
        /// Each read of this property builds a new MvxCommand. This command assigns the stored
        /// array itself to the display list rather than a copy.
        /// </summary>
        public IMvxCommand FilterAllSelectedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SelectedFilterType = FilterType.All;

                    if (_currentFaultsList != null)
                    {
                        CurrentFaultsDisplayList = _currentFaultsList;
                    }
                });
            }
        }

        public IMvxCommand FilterPowerSelectedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SelectedFilterType = FilterType.Power;

                    if (_currentFaultsList != null)
                    {
                        // Matching uses exact, case-sensitive Equals on each service name, and a
                        // fault appears if any of its services matches. A fault with services
                        // "Power" and "Gas" therefore shows under both the Power and Gas filters.
                        // Every stored fault needs a non-null Services, or Any throws.
                        CurrentFaultsDisplayList = _currentFaultsList.Where(x => x.Services.Any(s => s.Equals("Power"))).ToArray();
                    }
                });
            }
        }

        public IMvxCommand FilterPhoneAndInternetSelectedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SelectedFilterType = FilterType.PhoneAndInternet;

                    if (_currentFaultsList != null)
                    {
                        // Either name qualifies a fault. For example, a fault with services
                        // "Phone" and "Water" matches once and is listed once.
                        CurrentFaultsDisplayList = _currentFaultsList.Where(x => x.Services.Any(s => s.Equals("Internet") || s.Equals("Phone"))).ToArray();
                    }
                });
            }
        }

        public IMvxCommand FilterGasSelectedCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SelectedFilterType = FilterType.Gas;

                    if (_currentFaultsList != null)
                    {
                        // "Gas" and "LPG" are grouped together, so a fault with only "LPG" still
                        // shows under the Gas filter.
                        CurrentFaultsDisplayList = _currentFaultsList.Where(x => x.Services.Any(s => s.Equals("Gas") || s.Equals("LPG"))).ToArray();
                    }
                });
            }
        }

        public CurrentFaultsMapViewModel(ILocalizableStringsService localizableStringsService,
                                         IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            // Title is inherited from the base view model.
            Title = _localizableStringsService.GetStringForKey("FaultsTitle");
            FilterTitle = _localizableStringsService.GetStringForKey("FilterTitle");
        }

        /// <summary>
        /// faultsList must not be null, because the foreach dereferences it. A fault is kept only
        /// when MapDetails, Latitude and Longitute are all present. For example, out of three
        /// faults where one has null MapDetails and one has a null Longitute, only one is stored.
        /// </summary>
        public void SetData(CurrentFaultsResponse[] faultsList)
        {
            var list = new System.Collections.Generic.List<CurrentFaultsResponse>();

            foreach (var fault in faultsList)
            {
                if (fault.MapDetails != null)
                {
                    if (fault.MapDetails.Latitude != null)
                    {
                        if (fault.MapDetails.Longitute != null)
                        {
                            list.Add(fault);
                        }
                    }
                }
            }

            // The whole stored list is replaced on each call. Running the power filter afterwards
            // resets SelectedFilterType to Power, whatever filter was chosen before.
            _currentFaultsList = list.ToArray();
            FilterPowerSelectedCommand.Execute();
        }

        /// <summary>
        /// The LocationReference becomes the string parameter that FaultDetailsListViewModel
        /// receives in Prepare, and the bundle asks for modal presentation.
        /// </summary>
        public void FaultPinSelected(CurrentFaultsResponse fault)
        {
            _navigationService.Navigate<FaultDetailsListViewModel, string>(fault.LocationReference, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
        }
    }
}
