/*
 * Runs the modal form for moving an internet connection to a different plan. Navigation passes an
 * internet name id to Prepare, which looks up the matching product. When the view appears, the
 * view model fetches the available plans, keeps those not marked as selected, and lays them out as
 * a current-plan section and a selectable plans section. Tapping a plan goes through PlanSelected,
 * which keeps one choice and enables Submit. Submit shows a confirmation dialog whose confirm
 * command posts the change, then either pushes a success screen or shows an error alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Form;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.Internet
{
    public class InternetChangePlanViewModel : BaseModalFormViewModel, IMvxViewModel<string>
    {
        /// <summary>
        /// Set by Prepare. It stays null when no product has the given id.
        /// </summary>
        private CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Internet _selectedInternet;
        private IProductService _productService;
        private IAlertService _alertService;
        private ILocalizableStringsService _localizableStringsService;
        private InternetPlanViewModel _selectedPlanViewModel;
        private IPhoneService _phoneService;
        private readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// Re-read by bindings after PlanSelected raises change notification for it.
        /// </summary>
        public override bool IsSubmitButtonEnabled => _selectedPlanViewModel != null;
        public override string ProcessingMessage => _localizableStringsService.GetStringForKey("InternetChangePlanProcessingChange");
        /// <summary>
        /// These command properties are expression-bodied, so each read builds a new command
        /// instance.
        /// </summary>
        public override IMvxCommand Submit => new MvxCommand(PopulateModal);
        /// <summary>
        /// Wraps the post so IsProcessing is true for its whole run and set back to false
        /// afterwards.
        /// </summary>
        protected IMvxCommand ConfirmSubmitChangePlan => new MvxCommand(async () => { IsProcessing = true; await SubmitChangePlan(); IsProcessing = false; });
        public override IMvxCommand ItemSelectedCommand => new MvxCommand<object>(PlanSelected);

        public void Prepare(string internetNameId)
        {
            // Must run before InitializeOnAppearing, because the plan fetch and both sections read
            // this field.
            _selectedInternet = _productService.Products.Internet.Where(x => x.InternetNameId == internetNameId).FirstOrDefault();
        }

        public override async System.Threading.Tasks.Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();
            await RetrieveAvailableInternetPlans();
        }

        public InternetChangePlanViewModel(IProductService productService, IAlertService alertService, ILocalizableStringsService localizableStringsService, IPhoneService phoneService, IMvxNavigationService navigationService)
        {
            _productService = productService;
            _alertService = alertService;
            _localizableStringsService = localizableStringsService;
            _phoneService = phoneService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            Title = _localizableStringsService.GetStringForKey("InternetChangePlanTitle");
            SubmitButtonText = _localizableStringsService.GetStringForKey("ChangePlanButton");
        }

        async System.Threading.Tasks.Task RetrieveAvailableInternetPlans()
        {
            IsLoading = true;
            // The fetch runs only when CheckConnection returns true, and it is handed
            // DismissModalViews. IsLoading is reset below on either path.
            if (_productService.CheckConnection(DismissModalViews))
            {
                var internetPlans = await _productService.GetAvailableInternetPlans(_selectedInternet);
                IEnumerable<InternetPlanViewModel> plans = new List<InternetPlanViewModel>();
                if (internetPlans != null)
                {
                    // Plans whose Selected flag is null or true are dropped, which leaves only
                    // plans the customer can move to. The query is deferred, so each enumeration
                    // (Count here and below, ToArray in CreateSections) runs the Select again and
                    // constructs fresh InternetPlanViewModel instances. The rows displayed are the
                    // ones built by ToArray.
                    plans = internetPlans.Where(x => x.Selected != null && !x.Selected.Value).Select((CustomerMobile.Core.Models.WebResponses.ChangePlan.InternetPlan internetPlan) =>
                    {
                        var viewModel = Mvx.IoCProvider.IoCConstruct<InternetPlanViewModel>();
                        viewModel.SetData(internetPlan);
                        return viewModel;
                    });
                    // Sections are replaced only when at least one plan remains; otherwise the
                    // existing sections stay.
                    if (plans.Count() > 0)
                    {
                        Sections = CreateSections(plans);
                    }
                }
                // The no-options dialog is considered only when the maintenance check returns
                // false. It then needs a null fetch result or no remaining plans, and a view that
                // is not in the background. For example, three plans all with Selected true leave
                // a count of 0, so the dialog shows.
                if (!await CheckAndHandleDownForMaintenance(false))
                {
                    if (internetPlans == null || plans.Count() < 1)
                    {
                        if (!ViewEnteredBackground)
                        {
                            DisplayNoAvailableOptionsErrorDialog();
                        }
                    }
                }

            }
            IsLoading = false;
        }

        /// <summary>
        /// Builds exactly two sections. The first holds a single row for the current plan, filled
        /// by FormCurrentInternetPlanLineItemViewModel.SetData. The second holds the selectable
        /// plans under a localized header and footer.
        /// </summary>
        FormSectionViewModel[] CreateSections(IEnumerable<FormSectionItemViewModel> viewModels)
        {
            FormSectionViewModel currentPlan = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            var currentPlanViewModel = Mvx.IoCProvider.IoCConstruct<FormCurrentInternetPlanLineItemViewModel>();
            currentPlanViewModel.SetData(_selectedInternet);
            currentPlan.Items = new[] { currentPlanViewModel };
            FormSectionViewModel plans = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            plans.Items = viewModels.ToArray();
            plans.HeaderText = _localizableStringsService.GetStringForKey("InternetChangePlanSectionHeader");
            plans.FooterText = _localizableStringsService.GetStringForKey("InternetChangePlanSectionFooter");
            return new[] { currentPlan, plans };
        }

        /// <summary>
        /// Keeps a single selection across rows. An earlier, different choice is cleared before the
        /// new one is marked, and choosing the same row again leaves it selected. Objects of any
        /// other type are ignored.
        /// </summary>
        void PlanSelected(object internetPlanViewModel)
        {
            if (internetPlanViewModel is InternetPlanViewModel)
            {
                if (_selectedPlanViewModel != null && _selectedPlanViewModel != internetPlanViewModel)
                {
                    _selectedPlanViewModel.IsSelected = false;
                }
                _selectedPlanViewModel = internetPlanViewModel as InternetPlanViewModel;
                _selectedPlanViewModel.IsSelected = true;
                RaisePropertyChanged(() => IsSubmitButtonEnabled);
            }
        }

        async System.Threading.Tasks.Task SubmitChangePlan()
        {
            if (_productService.CheckConnection(DismissModalViews))
            {
                // Both ids are read through .Value, so the current product must have a consumer
                // and the chosen plan must have a plan id.
                var statusCode = await _productService.PostInternetChangePlan(_selectedInternet.Consumer.Value, _selectedPlanViewModel.InternetPlan.PlanId.Value);
                // Either 200 OK or 202 Accepted counts as success; any other status goes to the
                // error branch.
                if (statusCode == System.Net.HttpStatusCode.Accepted || statusCode == System.Net.HttpStatusCode.OK)
                {
                    var successMessage = new SuccessMessage() { Message = _localizableStringsService.GetStringForKey("InternetChangePlanSuccessful"), Type = SuccessMessageType.General };
                    await _navigationService.Navigate<ViewModels.General.SuccessMessageViewModel, SuccessMessage>(successMessage, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
                }
                else
                {
                    // The error alert is shown only when the maintenance check returns false.
                    // Dismissing it runs DismissModalViews.
                    if (!await CheckAndHandleDownForMaintenance(false))
                    {
                        _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("InternetChangePlanErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), DismissModalViews);
                    }
                }
            }
        }

        void PopulateModal()
        {
            if (_selectedInternet != null)
            {
                // Fills the localized template with the chosen plan's description and its price,
                // followed by a lowercase frequency word. Confirming runs ConfirmSubmitChangePlan.
                _alertService.DisplayConfirmationWithCompletionBlock(null, string.Format(_localizableStringsService.GetStringForKey("InternetChangePlanConfirmationMessage"), _selectedPlanViewModel.InternetPlan.Description, string.Format("{0} {1}", _selectedPlanViewModel.InternetPlan.Price.Value.ToCurrencyString(false), _localizableStringsService.GetStringForKey("InternetChangePlanPricingFrequencyLowerCase"))), _localizableStringsService.GetStringForKey("AlertConfirmButtonText"), _localizableStringsService.GetStringForKey("AlertCancelButtonText"), ConfirmSubmitChangePlan);
            }
        }

        void DisplayNoAvailableOptionsErrorDialog()
        {
            // Offers an OK button, which runs DismissModalViews, and a call button. The call
            // button's command first dismisses the modal views and then dials the number stored
            // under a localized key.
            _alertService.DisplayAlertWithNeutralButton(null, _localizableStringsService.GetStringForKey("InternetChangePlanErrorRetrievingAvailablePlans"), _localizableStringsService.GetStringForKey("AlertOkText"), _localizableStringsService.GetStringForKey("PhoneCallButtonTitle"), null, DismissModalViews, new MvxCommand(() => { DismissModalViews.Execute(); _phoneService.Call(_localizableStringsService.GetStringForKey("PhoneNumberPelbedor")); }));
        }
    }
}
