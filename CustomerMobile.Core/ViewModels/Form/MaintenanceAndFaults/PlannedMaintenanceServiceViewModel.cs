/*
 * Groups the maintenance services of one service type: SetData takes the icon and type from the
 * first service, flags whether any service has planned maintenance, picks the matching localized
 * status message, and wraps each service in a PlannedMaintenanceServiceItemViewModel built through
 * the IoC container. A null array yields null icon and type, the no-planned-maintenance message
 * and an empty item list.
 */
using System.Collections.Generic;
using System.Linq;


using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Form.MaintenanceAndFaults
{
    public class PlannedMaintenanceServiceViewModel : MvxViewModel
    {
        ILocalizableStringsService _localizableStringsService;
        bool _isMaintenancePlanned;
        string _plannedMaintenanceStatusMessage;
        string _productIcon;
        string _serviceType;
        PlannedMaintenanceServiceItemViewModel[] _serviceItems;

        public bool IsMaintenancePlanned
        {
            get { return _isMaintenancePlanned; }
            set { _isMaintenancePlanned = value; RaisePropertyChanged(() => IsMaintenancePlanned); }
        }

        public string PlannedMaintenanceStatusMessage
        {
            get { return _plannedMaintenanceStatusMessage; }
            set { _plannedMaintenanceStatusMessage = value; RaisePropertyChanged(() => PlannedMaintenanceStatusMessage); }
        }

        public string ProductIcon
        {
            get { return _productIcon; }
            set { _productIcon = value; RaisePropertyChanged(() => ProductIcon); }
        }

        public string ServiceType
        {
            get { return _serviceType; }
            set { _serviceType = value; RaisePropertyChanged(() => ServiceType); }
        }

        public PlannedMaintenanceServiceItemViewModel[] ServiceItems
        {
            get { return _serviceItems; }
            set { _serviceItems = value; RaisePropertyChanged(() => ServiceItems); }
        }

        public PlannedMaintenanceServiceViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        public void SetData(MaintenanceService[] services)
        {
            // Icon and type come from the first entry only; the type matches across entries when
            // the caller groups by type, but the icons of later entries are ignored.
            ProductIcon = services != null ? services.FirstOrDefault()?.ProductIcon : null;
            ServiceType = services != null ? services.FirstOrDefault()?.ServiceType : null;
            // True if at least one service's OutageType is exactly "Planned"; e.g. outage types
            // null, "Unplanned", "Planned" give true, so the planned message is shown.
            IsMaintenancePlanned = services != null && services.Any(x => !string.IsNullOrWhiteSpace(x.OutageType) && x.OutageType.Equals("Planned"));
            // Reads IsMaintenancePlanned, so it must run after the line above.
            PlannedMaintenanceStatusMessage = IsMaintenancePlanned ? _localizableStringsService.GetStringForKey("PlannedMaintenanceMessage") : _localizableStringsService.GetStringForKey("NoPlannedMaintenanceMessage");

            var serviceItemViewModels = new List<PlannedMaintenanceServiceItemViewModel>();

            // Falls back to an empty array so a null input still yields an empty ServiceItems
            // array rather than null.
            foreach (MaintenanceService item in services ?? new MaintenanceService[0])
            {
                var serviceItemViewModel = Mvx.IoCProvider.IoCConstruct<PlannedMaintenanceServiceItemViewModel>();
                serviceItemViewModel.SetData(item);
                serviceItemViewModels.Add(serviceItemViewModel);
            }

            ServiceItems = serviceItemViewModels.ToArray();
        }
    }
}
