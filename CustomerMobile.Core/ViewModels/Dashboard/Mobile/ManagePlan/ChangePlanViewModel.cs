/*
 * Modal screen that lists mobile plans the customer can switch to. Prepare stores the service and
 * consumer ids. Each InitializeOnAppearing call fetches the options and SetData turns them into
 * one section: a summary of the current plan followed by one expandable row per other plan.
 * ItemExpandedCommand keeps at most one row open, and DismissModalViews returns to the manage-plan
 * screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ChangePlanViewModel : BaseModalFormViewModel, IMvxViewModel<ChangePlanViewModelParameter>
    {
        private ILocalizableStringsService _localizableStringsService;
        private IMobileService _mobileService;
        private ILoadingAnimationService _loadingAnimationService;
        private IAlertService _alertService;
        /// <summary>
        /// The row most recently opened through ItemExpandedCommand. It is closed when a different
        /// row opens.
        /// </summary>
        private ChangePlanViewOptionViewModel _expandedChangePlanViewOptionViewModel;
        private ChangePlanViewModelParameter _parameter;
        private readonly IMvxNavigationService _navigationService;

         
         public ChangePlanViewModel(ILocalizableStringsService localizableStringsService,
                               IMobileService mobileService, ILoadingAnimationService loadingAnimationService,
                               IAlertService alertService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _mobileService = mobileService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;

            _navigationService = navigationService ?? throw new System.ArgumentNullException(nameof(navigationService));
        }

        /// <summary>
        /// Must run before InitializeOnAppearing, which reads the ids from _parameter.
        /// </summary>
        public void Prepare(ChangePlanViewModelParameter parameter)
        {
            _parameter = parameter;
            Title =  _localizableStringsService.GetStringForKey("ChangePlanPageTitle");
        }

        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();
            // Loads after the base initialisation, using the ids passed to Prepare.
            await GetChangePlanAsync(_parameter.ServiceId, _parameter.ConsumerId);
        }

        /// <summary>
        /// With a connection, it shows a blocking loader around the request. A response builds the
        /// list, a service error shows its message and closes the screen on OK, and when neither
        /// comes back the screen is left as it is.
        /// </summary>
        private async Task GetChangePlanAsync(string serviceId, string consumerId)
        {
                if(_mobileService.CheckConnection())
                { 
                
                    _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), isOpaque: false, shouldAllowInteraction: false);
                    var (response, errorResult) = await _mobileService.GetChangePlan(serviceId, consumerId);
                     
                    // Stopped before the result is examined, so the loader is gone whichever
                    // branch follows.
                    _loadingAnimationService.Stop();
                    
                    if (response != null) 
                    {
                        SetData(response);
                        
                        
                    }
                    else if (errorResult != null)
                    {
                        _alertService.DisplayAlertWithCompletionBlock(null, errorResult.ErrorMessage, _localizableStringsService.GetStringForKey("Ok") , CloseSelf);
                    }
                } 
                else 
                {
                    // Without a connection, the maintenance check runs first. Only if the service
                    // is not down is the generic error shown, and its OK returns to the
                    // manage-plan screen.
                    if(!await CheckAndHandleDownForMaintenance(false))
                    {
                        _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("Ok"), DismissModalViews);
                    }
                }
        }

        /// <summary>
        /// A null or empty options array leaves Sections unchanged.
        /// </summary>
        private void SetData(ChangePlanResponse changePlanResponse )
        {
            var changePlanDetails = changePlanResponse.ChangePlanOptions;
            if (changePlanDetails != null && changePlanDetails.Length > 0)
            {
                var viewModels = new List<BaseChangePlanItemViewModel>();
                // Takes the first option flagged as the current plan for the summary row.
                var currentPlan = changePlanDetails.Where((x) => x.IsCurrentPlan).FirstOrDefault();
                var summaryViewModel = Mvx.IoCProvider.IoCConstruct<ChangePlanSummaryViewModel>();
                summaryViewModel.SetData(currentPlan);
                viewModels.Add(summaryViewModel);
                int count = 1;
                // Every flagged option is left out of the selectable rows, and the remaining
                // options keep the response's order. For example, [A current, B, C] gives the rows
                // summary(A), B, C.
                var changePlanOptions = changePlanDetails.Where((x) => x.IsCurrentPlan == false);
                foreach (var detail in changePlanOptions)
                {
                    var viewModel = Mvx.IoCProvider.IoCConstruct<ChangePlanViewOptionViewModel>();
                    // Each row gets the response-wide modal, processing and success texts, plus
                    // this screen's expand command so its toggles come back here.
                    viewModel.SetData(detail, changePlanResponse.ModalText,changePlanResponse.ProcessingText,changePlanResponse.SuccessScreenText, ItemExpandedCommand);
                    viewModels.Add(viewModel);
                    count++;
                }

                
                    Sections = new[]
                    {
                        new FormSectionViewModel
                        {                        
                            Items = viewModels.ToArray()
                        }
                    };
                
            }
        }
        /// <summary>
        /// Pops the navigation stack back to the manage-plan screen instead of closing only this
        /// modal.
        /// </summary>
        public override IMvxAsyncCommand DismissModalViews => new MvxAsyncCommand(() => _navigationService.PopToViewModel<MobileManagePlanViewModel>());

        /// <summary>
        /// Accordion rule using IsCellClosed, where true means collapsed. Opening a closed row
        /// closes the previously opened one first. Tapping an open row just closes it.
        /// </summary>
        public IMvxCommand ItemExpandedCommand => new MvxCommand<ChangePlanViewOptionViewModel>(
              new System.Action<ChangePlanViewOptionViewModel>((ChangePlanViewOptionViewModel changePlanViewOptionViewModel) =>
              {
                  if (changePlanViewOptionViewModel.IsCellClosed)
                  {
                      if (_expandedChangePlanViewOptionViewModel != null && _expandedChangePlanViewOptionViewModel != changePlanViewOptionViewModel)
                      {
                          _expandedChangePlanViewOptionViewModel.IsCellClosed = true;
                      }

                      _expandedChangePlanViewOptionViewModel = changePlanViewOptionViewModel;
                  }

                  changePlanViewOptionViewModel.IsCellClosed = !changePlanViewOptionViewModel.IsCellClosed;
              }));
    }
    /// <summary>
    /// Passed to Prepare. The ids go to GetChangePlan as given.
    /// </summary>
    public class ChangePlanViewModelParameter
    {
        public string ServiceId { get; set; }
        public string ConsumerId { get; set; }
    }
}
