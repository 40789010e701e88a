/*
 * Drives the modal screen that lists the add-on categories available for one mobile plan. Prepare
 * receives the plan and sets the title. Each time InitializeOnAppearing runs, the add-ons are
 * fetched again and Sections is rebuilt. Every category present in the response becomes one
 * MobilePlanAddonsItemViewModel whose command pushes the matching summary view model with a
 * ManagePlanBuyAddOnSummaryViewModelParameter. When the response reports no options or an error,
 * an alert is shown and the screen closes itself after it is dismissed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CustomerMobile.Core.Models;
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
    public class ManagePlanBuyAddonViewModel : BaseModalFormViewModel, IMvxViewModel<ManagePlanResponse>
    {
        ILocalizableStringsService _localizableStringsService;
        IMobileService _mobileService;
        IAlertService _alertService;
        readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// Plan passed to Prepare. Its ServiceID and ConsumerNumber drive the add-ons request, and
        /// it is forwarded to every item and summary screen, so Prepare must run before
        /// InitializeOnAppearing, which dereferences it.
        /// </summary>
        ManagePlanResponse _selectedMobile;

        public ManagePlanBuyAddonViewModel(ILocalizableStringsService localizableStringsService, IMobileService mobileService, IAlertService alertService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _mobileService = mobileService;
            _alertService = alertService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        public void Prepare(ManagePlanResponse parameter)
        {
            _selectedMobile = parameter;
            SetData();
        }

        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();
           
           await RetrieveAvailableMobilePlanDataAddons();
        }

        public void SetData()
        {
            Title = _localizableStringsService.GetStringForKey("AddOns");
        }

        async Task RetrieveAvailableMobilePlanDataAddons()
        {
            // IsLoading is set back to false on every path that returns normally, including when
            // the connection check fails.
            IsLoading = true;

            // Without a connection the request is skipped and Sections stays as it was; CloseSelf
            // is handed to the check.
            if (_mobileService.CheckConnection(CloseSelf))
            {
                // Both identifiers are converted with ToString before being sent to the service.
                var (addonsResponse, errorResult) = await _mobileService.GetAddonsService(_selectedMobile.ServiceID.ToString(), _selectedMobile.ConsumerNumber.ToString());

                List<MobilePlanAddonsItemViewModel> items = new List<MobilePlanAddonsItemViewModel>();

                // The response takes precedence over the error. An error is only shown when no
                // response came back, and if both are null nothing is shown and Sections is left
                // unchanged.
                if (addonsResponse != null)
                {
                    // No options means no list: the service's own message is shown, and the screen
                    // closes when the alert is dismissed.
                    if (!addonsResponse.HasAddonOptions)
                    {
                        DisplayNoAvailableOptionsErrorDialog(addonsResponse.NoAddonsAvailableErrorMessage);
                    }
                    else
                    {
                        // Items are added in a fixed order (data, voice, roaming, hotspot, speed
                        // boost), and any category the response leaves null is skipped. Example: a
                        // response with only AddonData and AddonHotspot yields two rows, data then
                        // hotspot.
                        if (addonsResponse.AddonData != null)
                        {
                            MobilePlanAddonsItemViewModel buyAddonItem = Mvx.IoCProvider.IoCConstruct<MobilePlanAddonsItemViewModel>();
                            // The command is built before the item, and the item stores it with
                            // the category and plan. Every category uses the same failed and
                            // success modal messages from the response.
                            var buyAddOnSummaryDataCommand = ResolveBuyAddOnSummaryViewModelCommand<ManagePlanBuyAddonDataSummaryViewModel, MobilePlanAddonsDataOptionItemViewModel>(addonsResponse.AddonData, _selectedMobile, addonsResponse.ModalFailedMessage, addonsResponse.ModalSuccessMessage);
                            buyAddonItem.SetData(buyAddOnSummaryDataCommand, addonsResponse.AddonData, _selectedMobile);
                            items.Add(buyAddonItem);
                        }

                        if (addonsResponse.AddonVoice != null)
                        {
                            MobilePlanAddonsItemViewModel buyAddonItemVoice = Mvx.IoCProvider.IoCConstruct<MobilePlanAddonsItemViewModel>();
                            var buyAddOnSummaryVoiceCommand = ResolveBuyAddOnSummaryViewModelCommand<ManagePlanBuyAddonVoiceSummaryViewModel, MobilePlanAddonsVoiceOptionItemViewModel>(addonsResponse.AddonVoice, _selectedMobile, addonsResponse.ModalFailedMessage, addonsResponse.ModalSuccessMessage);
                            buyAddonItemVoice.SetData(buyAddOnSummaryVoiceCommand, addonsResponse.AddonVoice, _selectedMobile);
                            items.Add(buyAddonItemVoice);
                        }

                        if (addonsResponse.AddonRoaming != null)
                        {
                            MobilePlanAddonsItemViewModel buyAddonItemRoaming = Mvx.IoCProvider.IoCConstruct<MobilePlanAddonsItemViewModel>();
                            var buyAddOnSummaryRoamingCommand = ResolveBuyAddOnSummaryViewModelCommand<ManagePlanBuyAddonRoamingSummaryViewModel, MobilePlanAddonsRoamingOptionItemViewModel>(addonsResponse.AddonRoaming, _selectedMobile, addonsResponse.ModalFailedMessage, addonsResponse.ModalSuccessMessage);
                            buyAddonItemRoaming.SetData(buyAddOnSummaryRoamingCommand, addonsResponse.AddonRoaming, _selectedMobile);
                            items.Add(buyAddonItemRoaming);
                        }

                        if (addonsResponse.AddonHotspot != null)
                        {
                            MobilePlanAddonsItemViewModel buyAddonHotspot = Mvx.IoCProvider.IoCConstruct<MobilePlanAddonsItemViewModel>();
                            var buyAddOnSummaryHotspotCommand = ResolveBuyAddOnSummaryViewModelCommand<ManagePlanBuyAddonHotspotSummaryViewModel, MobilePlanAddonsHotspotOptionItemViewModel>(addonsResponse.AddonHotspot, _selectedMobile, addonsResponse.ModalFailedMessage, addonsResponse.ModalSuccessMessage);
                            buyAddonHotspot.SetData(buyAddOnSummaryHotspotCommand, addonsResponse.AddonHotspot, _selectedMobile);
                            items.Add(buyAddonHotspot);
                        }

                        if (addonsResponse.AddonSpeedBoost != null)
                        {
                            MobilePlanAddonsItemViewModel buyAddonSpeedBoost = Mvx.IoCProvider.IoCConstruct<MobilePlanAddonsItemViewModel>();
                            var buyAddOnSummarySpeedBoostCommand = ResolveBuyAddOnSummaryViewModelCommand<ManagePlanBuyAddonSpeedBoostSummaryViewModel, MobilePlanAddonsSpeedBoostOptionItemViewModel>(addonsResponse.AddonSpeedBoost, _selectedMobile, addonsResponse.ModalFailedMessage, addonsResponse.ModalSuccessMessage);
                            buyAddonSpeedBoost.SetData(buyAddOnSummarySpeedBoostCommand, addonsResponse.AddonSpeedBoost, _selectedMobile);
                            items.Add(buyAddonSpeedBoost);
                        }

                        // Replaces Sections as a whole. If options are reported but every category
                        // is null, the single section has no items.
                        Sections = CreateSections(items);
                    }
                }
                else if (errorResult != null)
                {
                    // Unlike the no-options dialog, this alert uses the localized "Ok" key; the
                    // screen closes after it is dismissed.
                    _alertService.DisplayAlertWithCompletionBlock(null, errorResult.ErrorMessage, _localizableStringsService.GetStringForKey("Ok"), CloseSelf);
                }
            }

            IsLoading = false;
        }

        /// <summary>
        /// Builds a deferred navigation command. T is the summary screen and T1 the option item
        /// type it is constrained to, so a summary type can only be paired with its own option
        /// items. Nothing navigates until the command executes.
        /// </summary>
        MvxCommand ResolveBuyAddOnSummaryViewModelCommand<T, T1>(BuyAddOnItem addonItem, ManagePlanResponse managePlan, string errorMessage, string successMessage) where T : BaseManagePlanBuyAddonSummaryViewModel<T1> where T1 : BaseMobilePlanAddonsOptionItemViewModel
        {
            return new MvxCommand(() =>
            {
                // A fresh parameter is created on each execution from the values captured when the
                // command was built, and the target is opened with the Push navigation bundle.
                var managePlanParameter = new ManagePlanBuyAddOnSummaryViewModelParameter()
                {
                    AddOnData = addonItem, ManagePlanResponse = managePlan, ErrorMessage = errorMessage, SuccessMessage = successMessage
                };
                
                _navigationService.Navigate<T, ManagePlanBuyAddOnSummaryViewModelParameter>(managePlanParameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
            });
        }

        FormSectionViewModel[] CreateSections(IEnumerable<FormSectionItemViewModel> viewModels)
        {
            // Always exactly one section, constructed through the IoC container, holding all rows
            // in the order given under a localized header with its separator hidden.
            var sections = new FormSectionViewModel[1];

            sections[0] = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            sections[0].Items = viewModels.ToArray();
            sections[0].HeaderText = _localizableStringsService.GetStringForKey("AddOnsAvailablePackTitleText");
            sections[0].HideSeparator = true;

            return sections;
        }

        void DisplayNoAvailableOptionsErrorDialog(string errorMessage)
        {
            // Uses the localized "AlertOkText" key for the button and closes the screen once the
            // alert is dismissed.
            _alertService.DisplayAlertWithCompletionBlock(null,
                                                    errorMessage,
                                                    _localizableStringsService.GetStringForKey("AlertOkText"), 
                                                    CloseSelf);
        }
    }
}
