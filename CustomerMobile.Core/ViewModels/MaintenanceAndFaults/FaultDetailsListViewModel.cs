/*
 * Shows the details of the faults at one location as numbered cards in a single form section.
 * Navigation passes in the location reference through Prepare, and the value is held until
 * InitializeOnAppearing runs the base initialization and then fetches the details. When a
 * connection exists, a loading animation is shown around the service call. Each returned detail
 * becomes a FaultDetailViewModel numbered in order. A null or empty result leads to the
 * down-for-maintenance check, and otherwise to an error alert whose completion dismisses the modal
 * views. Without a connection nothing is loaded and no alert is shown.
 */
using MvvmCross.ViewModels;
using MvvmCross;
using System.Collections.Generic;
using System.Threading.Tasks;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;
using CustomerMobile.Core.ViewModels.Form.MaintenanceAndFaults;
using CustomerMobile.Core.ViewModels.Base;

namespace CustomerMobile.Core.ViewModels.MaintenanceAndFaults
{
    public class FaultDetailsListViewModel : BaseModalFormViewModel, IMvxViewModel<string>
    {
        ILoadingAnimationService _loadingAnimationService;
        ILocalizableStringsService _localizableStringsService;
        IMaintenanceAndFaultsService _maintenanceAndFaultsService;
        IAlertService _alertService;
        string _locationReference;

        /// <summary>
        /// Receives the value that CurrentFaultsMapViewModel.FaultPinSelected sends, and stores it
        /// for the fetch run on appearing.
        /// </summary>
        public void Prepare(string locationReference)
        {
            _locationReference = locationReference;
        }

        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();

            // The base initialization is awaited first, and Sections is rebuilt from a fresh fetch
            // every time this method runs.
            await GetFaultDetailsAsync(_locationReference);
        }

        public FaultDetailsListViewModel(ILocalizableStringsService localizableStringsService,
                                         ILoadingAnimationService loadingAnimationService,
                                         IMaintenanceAndFaultsService maintenanceAndFaultsService,
                                         IAlertService alertService)
        {
            _maintenanceAndFaultsService = maintenanceAndFaultsService;
            _loadingAnimationService = loadingAnimationService;
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;

            Title = _localizableStringsService.GetStringForKey("CurrentFaults");            
        }

        async Task GetFaultDetailsAsync(string locationReference)
        {
            if (_maintenanceAndFaultsService.CheckConnection())
            {
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));

                var currentFaultDetails = await _maintenanceAndFaultsService.GetFaultDetailsListAsync(locationReference);

                _loadingAnimationService.Stop();

                // An empty array is treated as a failure, just like null, so a location with no
                // details ends in the error path rather than in an empty form.
                if (currentFaultDetails != null && currentFaultDetails.Length > 0)
                {
                    var section1List = new List<FaultDetailViewModel>();

                    // Card numbers start at 1 and follow the order the service returns; three
                    // details get the numbers 1, 2 and 3.
                    var cardCount = 1;

                    foreach (var detail in currentFaultDetails)
                    {
                        var viewModel = Mvx.IoCProvider.IoCConstruct<FaultDetailViewModel>();
                        viewModel.SetData(cardCount, detail);
                        section1List.Add(viewModel);
                        cardCount++;
                    }

                    // Any previous Sections are replaced with exactly one section holding every
                    // card.
                    Sections = new FormSectionViewModel[]
                    {
                        new FormSectionViewModel
                        {
                            Items = section1List.ToArray()
                        }
                    };
                }
                else if (!await CheckAndHandleDownForMaintenance())
                {
                    _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("Ok"), DismissModalViews);
                }
            }
        }
    }
}
