/*
 * Lists upcoming planned maintenance in a single form section, followed by a button that opens the
 * maintenance FAQ page. The caller passes the entries to SetData, which builds one item view model
 * per entry. With no entries, HasPlannedMaintenance turns false and no section is built.
 */
using System;
using System.Collections.Generic;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.Form.MaintenanceAndFaults;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.MaintenanceAndFaults
{
    public class PlannedMaintenanceViewModel : BaseModalFormViewModel
    {
        private bool _hasPlannedMaintenance;
        private string _noPlannedMaintenanceMessage;

        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IMvxNavigationService _navigationService;

        public bool HasPlannedMaintenance
        {
            get => _hasPlannedMaintenance;
            set
            {
                _hasPlannedMaintenance = value;
                RaisePropertyChanged(() => HasPlannedMaintenance);
            }
        }

        public string NoPlannedMaintenanceMessage
        {
            get => _noPlannedMaintenanceMessage;
            set
            {
                _noPlannedMaintenanceMessage = value;
                RaisePropertyChanged(() => NoPlannedMaintenanceMessage);
            }
        }

        /// <summary>
        /// Returns a new command on each read. It opens AuthenticatedWebViewModel as a modal with
        /// the FAQ URL and localized title; the parameter's RefreshOnExit is left false, so closing
        /// that page does not flag a dashboard refresh.
        /// </summary>
        public IMvxCommand OpenMaintenanceInfoWebViewCommand
           => new MvxCommand(() =>
           {
               var bundle = new AuthenticatedWebViewModelParameter
               {
                   UrlString = StringConstants.Web.MaintenanceAndFaultsFaqUrl,
                   Title = _localizableStringsService.GetStringForKey("Faq"),
                   WebViewType = WebViewType.Website
               };
               _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(bundle, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));
           });

        public PlannedMaintenanceViewModel(
         ILocalizableStringsService localizableStringsService,
         IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            // Only the navigation service is null-checked; the strings service is used straight
            // away for the title.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            Title = _localizableStringsService.GetStringForKey("MaintenanceTitle");

            // Starts true, so before SetData runs the screen is treated as having maintenance
            // rather than showing the empty message.
            HasPlannedMaintenance = true;
            NoPlannedMaintenanceMessage = _localizableStringsService.GetStringForKey("PendingCustomerPlannedMaintenanceMessage");
        }

        public void SetData(PlannedMaintenanceResponse[] plannedMaintenanceList)
        {
            // A null array throws here. An empty array sets the flag false and leaves Sections as
            // they were.
            HasPlannedMaintenance = plannedMaintenanceList.Length > 0;

            if(HasPlannedMaintenance)
            {
                var list = new List<FormSectionItemViewModel>();

                foreach (var plannedMaintenance in plannedMaintenanceList)
                {
                    // Each entry gets its own item built through the IoC container so its
                    // dependencies are injected, then filled from that entry.
                    var plannedMaintenanceItemViewModel = Mvx.IoCProvider.IoCConstruct<PlannedMaintenanceItemViewModel>();
                    plannedMaintenanceItemViewModel.SetData(plannedMaintenance);
                    list.Add(plannedMaintenanceItemViewModel);
                }

                var aboutMaintenanceButton = Mvx.IoCProvider.IoCConstruct<FormButtonViewModel>();
                aboutMaintenanceButton.Title = _localizableStringsService.GetStringForKey("AboutMaintenanceButtonTitle");
                aboutMaintenanceButton.Action = OpenMaintenanceInfoWebViewCommand;
                aboutMaintenanceButton.ButtonType = ButtonType.Secondary;
                // The button goes after every entry: three entries give four items, one entry
                // gives two.
                list.Add(aboutMaintenanceButton);

                // Replaces the whole Sections array, which raises one change notification for the
                // new single section.
                Sections = new FormSectionViewModel[]
                {
                    new FormSectionViewModel
                    {
                        Items = list.ToArray(),
                        HeaderText = _localizableStringsService.GetStringForKey("MaintenanceAndFaultsHeading")
                    }
                };
            }
        }
    }
}
