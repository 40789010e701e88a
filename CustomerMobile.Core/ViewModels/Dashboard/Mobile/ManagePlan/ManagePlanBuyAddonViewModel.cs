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
            IsLoading = true;

            if (_mobileService.CheckConnection(CloseSelf))
            {
                var (mobileAddonResponseResponse, errorMessage) = await _mobileService.GetAddonsService(_selectedMobile.ServiceID.ToString(), _selectedMobile.ConsumerNumber.ToString());

                List<MobilePlanAddonsItemViewModel> items = new List<MobilePlanAddonsItemViewModel>();

                if (mobileAddonResponseResponse != null)
                {
                    if (!mobileAddonResponseResponse.HasAddonOptions)
                    {
                        DisplayNoAvailableOptionsErrorDialog(mobileAddonResponseResponse.NoAddonsAvailableErrorMessage);
                    }
                    else
                    {
                        if (mobileAddonResponseResponse.AddonData != null)
                        {
                            MobilePlanAddonsItemViewModel buyAddonItem = Mvx.IoCProvider.IoCConstruct<MobilePlanAddonsItemViewModel>();
                            var buyAddOnSummaryDataCommand = ResolveBuyAddOnSummaryViewModelCommand<ManagePlanBuyAddonDataSummaryViewModel, MobilePlanAddonsDataOptionItemViewModel>(mobileAddonResponseResponse.AddonData, _selectedMobile, mobileAddonResponseResponse.ModalFailedMessage, mobileAddonResponseResponse.ModalSuccessMessage);
                            buyAddonItem.SetData(buyAddOnSummaryDataCommand, mobileAddonResponseResponse.AddonData, _selectedMobile);
                            items.Add(buyAddonItem);
                        }

                        if (mobileAddonResponseResponse.AddonVoice != null)
                        {
                            MobilePlanAddonsItemViewModel buyAddonItemVoice = Mvx.IoCProvider.IoCConstruct<MobilePlanAddonsItemViewModel>();
                            var buyAddOnSummaryVoiceCommand = ResolveBuyAddOnSummaryViewModelCommand<ManagePlanBuyAddonVoiceSummaryViewModel, MobilePlanAddonsVoiceOptionItemViewModel>(mobileAddonResponseResponse.AddonVoice, _selectedMobile, mobileAddonResponseResponse.ModalFailedMessage, mobileAddonResponseResponse.ModalSuccessMessage);
                            buyAddonItemVoice.SetData(buyAddOnSummaryVoiceCommand, mobileAddonResponseResponse.AddonVoice, _selectedMobile);
                            items.Add(buyAddonItemVoice);
                        }

                        if (mobileAddonResponseResponse.AddonRoaming != null)
                        {
                            MobilePlanAddonsItemViewModel buyAddonItemRoaming = Mvx.IoCProvider.IoCConstruct<MobilePlanAddonsItemViewModel>();
                            var buyAddOnSummaryRoamingCommand = ResolveBuyAddOnSummaryViewModelCommand<ManagePlanBuyAddonRoamingSummaryViewModel, MobilePlanAddonsRoamingOptionItemViewModel>(mobileAddonResponseResponse.AddonRoaming, _selectedMobile, mobileAddonResponseResponse.ModalFailedMessage, mobileAddonResponseResponse.ModalSuccessMessage);
                            buyAddonItemRoaming.SetData(buyAddOnSummaryRoamingCommand, mobileAddonResponseResponse.AddonRoaming, _selectedMobile);
                            items.Add(buyAddonItemRoaming);
                        }

                        if (mobileAddonResponseResponse.AddonHotspot != null)
                        {
                            MobilePlanAddonsItemViewModel buyAddonHotspot = Mvx.IoCProvider.IoCConstruct<MobilePlanAddonsItemViewModel>();
                            var buyAddOnSummaryHotspotCommand = ResolveBuyAddOnSummaryViewModelCommand<ManagePlanBuyAddonHotspotSummaryViewModel, MobilePlanAddonsHotspotOptionItemViewModel>(mobileAddonResponseResponse.AddonHotspot, _selectedMobile, mobileAddonResponseResponse.ModalFailedMessage, mobileAddonResponseResponse.ModalSuccessMessage);
                            buyAddonHotspot.SetData(buyAddOnSummaryHotspotCommand, mobileAddonResponseResponse.AddonHotspot, _selectedMobile);
                            items.Add(buyAddonHotspot);
                        }

                        if (mobileAddonResponseResponse.AddonSpeedBoost != null)
                        {
                            MobilePlanAddonsItemViewModel buyAddonSpeedBoost = Mvx.IoCProvider.IoCConstruct<MobilePlanAddonsItemViewModel>();
                            var buyAddOnSummarySpeedBoostCommand = ResolveBuyAddOnSummaryViewModelCommand<ManagePlanBuyAddonSpeedBoostSummaryViewModel, MobilePlanAddonsSpeedBoostOptionItemViewModel>(mobileAddonResponseResponse.AddonSpeedBoost, _selectedMobile, mobileAddonResponseResponse.ModalFailedMessage, mobileAddonResponseResponse.ModalSuccessMessage);
                            buyAddonSpeedBoost.SetData(buyAddOnSummarySpeedBoostCommand, mobileAddonResponseResponse.AddonSpeedBoost, _selectedMobile);
                            items.Add(buyAddonSpeedBoost);
                        }

                        Sections = CreateSections(items);
                    }
                }
                else if (errorMessage != null)
                {
                    _alertService.DisplayAlertWithCompletionBlock(null, errorMessage.ErrorMessage, _localizableStringsService.GetStringForKey("Ok"), CloseSelf);
                }
            }

            IsLoading = false;
        }

        MvxCommand ResolveBuyAddOnSummaryViewModelCommand<T, T1>(BuyAddOnItem addonItem, ManagePlanResponse managePlan, string errorMessage, string successMessage) where T : BaseManagePlanBuyAddonSummaryViewModel<T1> where T1 : BaseMobilePlanAddonsOptionItemViewModel
        {
            return new MvxCommand(() =>
            {
                var managePlanParameter = new ManagePlanBuyAddOnSummaryViewModelParameter()
                {
                    AddOnData = addonItem, ManagePlanResponse = managePlan, ErrorMessage = errorMessage, SuccessMessage = successMessage
                };
                
                _navigationService.Navigate<T, ManagePlanBuyAddOnSummaryViewModelParameter>(managePlanParameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
            });
        }

        FormSectionViewModel[] CreateSections(IEnumerable<FormSectionItemViewModel> viewModels)
        {
            var sections = new FormSectionViewModel[1];

            sections[0] = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            sections[0].Items = viewModels.ToArray();
            sections[0].HeaderText = _localizableStringsService.GetStringForKey("AddOnsAvailablePackTitleText");
            sections[0].HideSeparator = true;

            return sections;
        }

        void DisplayNoAvailableOptionsErrorDialog(string errorMessage)
        {
            _alertService.DisplayAlertWithCompletionBlock(null,
                                                    errorMessage,
                                                    _localizableStringsService.GetStringForKey("AlertOkText"), 
                                                    CloseSelf);
        }
    }
}
