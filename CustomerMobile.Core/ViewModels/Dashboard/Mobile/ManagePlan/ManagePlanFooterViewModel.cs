/*
 * Backs the footer of the manage-plan screen, which holds a buy-add-ons action plus an optional
 * message shown when the plan has no add-ons. SetData fills the labels from localized strings and
 * uses the plan's add-on flag to decide whether the message is visible. It also stores the plan
 * that BuyAddOnsCommand passes when it pushes the add-on purchase screen.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanFooterViewModel : FormSectionItemViewModel
    {
        private ILocalizableStringsService _localizableStringsService;
        /// <summary>
        /// This plan is handed to the add-on purchase screen; SetData must run before the buy
        /// command for it to be set.
        /// </summary>
        private ManagePlanResponse _selectedMobilePlan;
        private readonly IMvxNavigationService _navigationService;
        private string _addonTitle;
        private bool _showFooterText;
        private string _footerTitle;
        private string _footerText;


        public string AddonTitle
        {
            get { return _addonTitle; }
            set
            {
                _addonTitle = value;
                RaisePropertyChanged(() => AddonTitle);
            }
        }

        public bool ShowFooterText
        {
            get { return _showFooterText; }
            set
            {
                _showFooterText = value;
                RaisePropertyChanged(() => ShowFooterText);
            }
        }

        public string FooterTitle
        {
            get { return _footerTitle; }
            set
            {
                _footerTitle = value;
                RaisePropertyChanged(() => FooterTitle);
            }
        }

        public string FooterText
        {
            get { return _footerText; }
            set
            {
                _footerText = value;
                RaisePropertyChanged(() => FooterText);
            }
        }

        /// <summary>
        /// A new command is built on every read; it pushes the purchase screen with the stored plan
        /// and the push navigation bundle.
        /// </summary>
        public IMvxCommand BuyAddOnsCommand => new MvxCommand(() =>
        {
            _navigationService.Navigate<ManagePlanBuyAddonViewModel, ManagePlanResponse>(_selectedMobilePlan, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
        });

        public ManagePlanFooterViewModel(ILocalizableStringsService localizableStringsService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        public void SetData(ManagePlanResponse mobilePlan)
        {

            AddonTitle = _localizableStringsService.GetStringForKey("BuyAddOns");
            // When add-ons exist, the message is hidden and its title and text keep their earlier
            // values; only the no-add-ons branch writes them.
            if (mobilePlan.Addon.HasAddons)
            {
                ShowFooterText = false;
            }
            else
            {
                ShowFooterText = true;
                FooterTitle = _localizableStringsService.GetStringForKey("MyAddOns");
                FooterText = _localizableStringsService.GetStringForKey("NoAddOnsMessage");
            }


            _selectedMobilePlan = mobilePlan;
        }
    }
}
