/*
 * Runs a modal form for switching a wireless broadband product to another plan. Prepare receives
 * the product and builds two sections: the current plan, and one selectable row per alternative
 * plan. ItemSelectedCommand keeps at most one row selected and enables submission. Submit asks for
 * confirmation, and confirming runs ConfirmSubmitChangePlan, which posts the change and then
 * either pushes a success screen or shows an error alert. The selected row is shared state between
 * these commands, so selection must happen before submission.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Wireless;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless.ChangePlan;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.Wireless
{
    public class WirelessBroadbandChangePlanViewModel : BaseModalFormViewModel,
        IMvxViewModel<WirelessBroadband>
    {
        private IProductService _productService;
        private IAlertService _alertService;
        private ILocalizableStringsService _localizableStringsService;
        private readonly IMvxNavigationService _navigationService;

        private WirelessBroadband _wirelessBroadband;
        
        private WirelessBroadbandPlanViewModel _selectedWirelessBroadbandPlanViewModel;
        
        /// <summary>
        /// Computed from the current selection, so it has to be re-raised by hand whenever the
        /// selection changes, as ItemSelectedCommand does.
        /// </summary>
        public override bool IsSubmitButtonEnabled => _selectedWirelessBroadbandPlanViewModel != null;
        
        public WirelessBroadbandChangePlanViewModel(IProductService productService, IAlertService alertService,
            ILocalizableStringsService localizableStringsService, IMvxNavigationService navigationService)
        {
            _productService = productService;
            _alertService = alertService;
            _localizableStringsService = localizableStringsService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            
            Title = _localizableStringsService.GetStringForKey("InternetChangePlanTitle");
            
            SubmitButtonText = _localizableStringsService.GetStringForKey("ChangePlanButton");
        }
        
        /// <summary>
        /// Sections are built here and not in the constructor, because the product only arrives
        /// with navigation.
        /// </summary>
        public void Prepare(WirelessBroadband wirelessBroadband)
        {
            _wirelessBroadband = wirelessBroadband;
            
            SetData();
        }
        
        private void SetData()
        {
            var viewModels = new List<WirelessBroadbandPlanViewModel>();

            // One row per entry in OtherAvailableServicePlans; IoCConstruct lets the container
            // supply each row's constructor dependencies.
            foreach (var wirelessBroadbandPlan in _wirelessBroadband.OtherAvailableServicePlans)
            {
                var wirelessBroadbandPlanViewModel = Mvx.IoCProvider.IoCConstruct<WirelessBroadbandPlanViewModel>();
                wirelessBroadbandPlanViewModel.SetData(wirelessBroadbandPlan);
                
                viewModels.Add(wirelessBroadbandPlanViewModel);
            }
            
            Sections = CreateSections(viewModels);
        }

        #region Commands

        public override IMvxCommand ItemSelectedCommand => new MvxCommand<object>((selectedWirelessBroadbandPlanViewModel) =>
        {
            // Taps on other row types, such as the current-plan row, are ignored.
            if (selectedWirelessBroadbandPlanViewModel is WirelessBroadbandPlanViewModel)
            {
                // Single selection: the previous row is cleared only when a different row is
                // tapped, so tapping the selected row again keeps it selected.
                if (_selectedWirelessBroadbandPlanViewModel != null && _selectedWirelessBroadbandPlanViewModel != selectedWirelessBroadbandPlanViewModel)
                {
                    _selectedWirelessBroadbandPlanViewModel.IsSelected = false;
                }
                        
                _selectedWirelessBroadbandPlanViewModel = selectedWirelessBroadbandPlanViewModel as WirelessBroadbandPlanViewModel;
                _selectedWirelessBroadbandPlanViewModel.IsSelected = true;
                
                RaisePropertyChanged(() => IsSubmitButtonEnabled);
            }
        });
        
        public override IMvxCommand Submit => new MvxCommand(() =>
        {
            // Nothing happens without a selection. With one, the message is filled with the plan
            // title and its value plus the lower-case pricing frequency, and the confirm button
            // runs ConfirmSubmitChangePlan.
            if (_selectedWirelessBroadbandPlanViewModel != null)
            {
                _alertService.DisplayConfirmationWithCompletionBlock(null, string.Format(_localizableStringsService.GetStringForKey("WirelessBroadbandChangePlanConfirmationMessage"), _selectedWirelessBroadbandPlanViewModel.TitleText, string.Format("{0} {1}", _selectedWirelessBroadbandPlanViewModel.ValueText, _localizableStringsService.GetStringForKey("InternetChangePlanPricingFrequencyLowerCase"))), _localizableStringsService.GetStringForKey("AlertConfirmButtonText"), _localizableStringsService.GetStringForKey("AlertCancelButtonText"), ConfirmSubmitChangePlan);
            }
        });

        protected IMvxCommand ConfirmSubmitChangePlan => new MvxCommand(async () =>
        {
            // IsProcessing stays true across the connection check, the request and any navigation,
            // and is reset at the end on every path.
            IsProcessing = true;
            
            // If CheckConnection returns false, nothing is posted; DismissModalViews is handed to
            // it as a callback.
            if (_productService.CheckConnection(DismissModalViews))
            {
                var statusCode = await _productService.PostWirelessBroadbandChangePlan(_selectedWirelessBroadbandPlanViewModel.WirelessBroadbandPlan.ChangePlanRequestUrl, _selectedWirelessBroadbandPlanViewModel.WirelessBroadbandPlan.ChangePlanID);
                
                // Only 200 OK and 202 Accepted count as success; a null status or any other code
                // falls through to the error branch.
                if (statusCode.HasValue && (statusCode == HttpStatusCode.Accepted || statusCode == HttpStatusCode.OK))
                {
                    var successMessage = new SuccessMessage()
                    {
                        Message = _localizableStringsService.GetStringForKey("WirelessBroadbandChangePlanSuccessful"),
                        Type = SuccessMessageType.General
                    };
                
                    await _navigationService.Navigate<SuccessMessageViewModel, SuccessMessage>(successMessage,MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
                }
                else if (!await CheckAndHandleDownForMaintenance(false))
                {
                    _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("InternetChangePlanErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), DismissModalViews);
                }
            }

            IsProcessing = false;
        });
        
        #endregion
        
        #region Methods
        
        /// <summary>
        /// Builds exactly two sections: the first holds only the current plan's description and
        /// monthly cost, and the second lists the selectable plans.
        /// </summary>
        private FormSectionViewModel[] CreateSections(IEnumerable<FormSectionItemViewModel> viewModels)
        {
            var section0 = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            
            var currentBroadbandView = Mvx.IoCProvider.IoCConstruct<FormCurrentWirelessBroadbandPlanItemViewModel>();
            currentBroadbandView.SetData(_wirelessBroadband.Description, _wirelessBroadband.MonthlyCost);
            section0.Items = new  FormSectionItemViewModel[]{ currentBroadbandView };
            
            var section1 = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            section1.Items = viewModels.ToArray();
            section1.HeaderText = _localizableStringsService.GetStringForKey("InternetChangePlanSectionHeader");
            // The footer joins the three display messages with no separator, so any spacing has to
            // come from the messages themselves.
            section1.FooterText = _wirelessBroadband.ChangePlanScreenDisplayMessages.ChangePeriod + _wirelessBroadband.ChangePlanScreenDisplayMessages.InternetPricing + _wirelessBroadband.ChangePlanScreenDisplayMessages.EndlessDisclaimer; 
            
            return new FormSectionViewModel[] { section0, section1 };
        }
        
        #endregion
    }
}
