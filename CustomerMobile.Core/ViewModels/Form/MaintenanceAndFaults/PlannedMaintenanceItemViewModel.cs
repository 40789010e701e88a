/*
 * Builds the view model for one planned-maintenance location: SetData copies the response's
 * location into Address and splits its services into one PlannedMaintenanceServiceViewModel per
 * distinct non-empty service type. Each child is constructed through the MvvmCross IoC container
 * so its own dependencies are injected, then given the services of its type. The address caption
 * is localized once in the constructor.
 */
using System.Collections.Generic;
using System.Linq;

using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;
using CustomerMobile.Core.Services.Interfaces;

using MvvmCross;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Form.MaintenanceAndFaults
{
    public class PlannedMaintenanceItemViewModel : FormSectionItemViewModel
    {
        ILocalizableStringsService _localizableStringsService;
        string _addressTitle, _address;
        PlannedMaintenanceServiceViewModel[] _services;

        public string AddressTitle
        {
            get { return _addressTitle; }
            set { _addressTitle = value; RaisePropertyChanged(() => AddressTitle); }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; RaisePropertyChanged(() => Address); }
        }

        public PlannedMaintenanceServiceViewModel[] Services
        {
            get { return _services; }
            set { _services = value; RaisePropertyChanged(() => Services); }
        }
       
        public PlannedMaintenanceItemViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;

            AddressTitle = _localizableStringsService.GetStringForKey("MaintenanceAddress");
        }

        public void SetData(PlannedMaintenanceResponse plannedMaintenance)
        {
            Address = plannedMaintenance.Location;

            // Distinct keeps first-seen order and compares case-sensitively, so types differing
            // only in case form separate groups; services with a null or empty type fall into no
            // group. E.g. types A, B, A, "" give two groups: A with two services, B with one.
            var serviceTypes = plannedMaintenance.Services.Where(x => !string.IsNullOrEmpty(x.ServiceType)).Select(x => x.ServiceType).Distinct();

            var serviceViewModels = new List<PlannedMaintenanceServiceViewModel>();

            foreach (var serviceType in serviceTypes)
            {
                var serviceViewModel = Mvx.IoCProvider.IoCConstruct<PlannedMaintenanceServiceViewModel>();
                serviceViewModel.SetData(plannedMaintenance.Services.Where(x => x.ServiceType == serviceType).ToArray());
                serviceViewModels.Add(serviceViewModel);
            }

            Services = serviceViewModels.ToArray();
        }
    }
}
