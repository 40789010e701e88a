/*
 * Confirmation screen shown modally after a flow succeeds, prepared with a SuccessMessage. Prepare
 * stores it, sets the localized title and, for order tracking, flags the dashboard to refresh.
 * Dismissing routes back according to the message's entry point first and its type second.
 */
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Core.ViewModels.Settings;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;

namespace CustomerMobile.Core.ViewModels.General
{
    public class SuccessMessageViewModel : BaseModalViewModel, IMvxViewModel<SuccessMessage>
    {
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IProductService _productService;
        private readonly IMvxNavigationService _navigationService;

        private SuccessMessage _successMessage;

        public SuccessMessage SuccessMessage
        {
            get => _successMessage;
            set
            {
                _successMessage = value;
                RaisePropertyChanged(() => SuccessMessage);
            }
        }

        public SuccessMessageViewModel(ILocalizableStringsService localizableStringsService,
                                       IProductService productService,
                                       IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _productService = productService;
            // Only the navigation service is null-checked; it is needed by every branch of
            // DismissModalViews except the last.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        /// <summary>
        /// Expects a non-null message, since its Type is read straight away.
        /// </summary>
        public void Prepare(SuccessMessage successMessage)
        {
            SuccessMessage = successMessage;
            if (successMessage.Type == SuccessMessageType.OrderTracking)
            {
                // Set during preparation rather than on dismissal, so the flag is raised however
                // the screen is closed.
                _productService.RefreshDashboardOnAppear = true;
            }

            Title = _localizableStringsService.GetStringForKey("ConfirmationScreenTitle");
        }

        public override IMvxAsyncCommand DismissModalViews => new MvxAsyncCommand(() =>
        {
            // Entry point wins over type: a DirectDebit message whose entry point is
            // TrackYourOrder pops to TrackAddressServicesViewModel, not to settings.
            if (SuccessMessage.EntryPoint == FlowEntryPoint.TrackYourOrder)
            {
                return _navigationService.PopToViewModel<TrackAddressServicesViewModel>();
            }
            else if (SuccessMessage.EntryPoint == FlowEntryPoint.MobileManagePlan)
            {
                return _navigationService.PopToViewModel<MobileManagePlanViewModel>();
            }
            else if (SuccessMessage.Type == SuccessMessageType.WirelessBroadbandAndroid)
            {
                // Closes just this view instead of popping to an earlier screen.
                return _navigationService.Close(this);
            }
            else if(SuccessMessage.Type == SuccessMessageType.DirectDebit)
            {
                // Direct debit and credit card confirmations both return to SettingsViewModel.
                return _navigationService.PopToViewModel<SettingsViewModel>();
            }
            else if(SuccessMessage.Type == SuccessMessageType.CreditCard)
            {
                return _navigationService.PopToViewModel<SettingsViewModel>();
            }
            else
            {
                // Any other combination falls back to the base modal dismissal.
                return base.DismissModalViews.ExecuteAsync();
            }
        });
    }
}
