/*
 * Presents one add-on data pack on a manage-plan form and offers a route to buy more packs. A
 * derived class calls the protected SetData with an AddonDataPack and the plan it belongs to.
 * SetData copies the pack's text into bindable properties and keeps the plan for
 * GetMorePacksCommand. That command then navigates to ManagePlanBuyAddonViewModel, passing the
 * stored plan as its parameter.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.ViewModels.Form;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class BaseManagePlanAddonPackViewModel : FormSectionItemViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// Set only by SetData and passed unchanged to the buy-addon screen, so it is null if the
        /// command runs before SetData.
        /// </summary>
        private ManagePlanResponse _selectedMobilePlan;

        private string _packCode;
        private string _packTitle;
        private string _usedText;
        private string _validToText;
        private string _footerText;
        private bool _isFooterLink;

        public string PackCode
        {
            get => _packCode;
            set
            {
                _packCode = value;
                RaisePropertyChanged(() => PackCode);
            }
        }

        public string PackTitle
        {
            get => _packTitle;
            set
            {
                _packTitle = value;
                RaisePropertyChanged(() => PackTitle);
            }
        }

        public string UsedText
        {
            get => _usedText;
            set
            {
                _usedText = value;
                RaisePropertyChanged(() => UsedText);
            }
        }

        public string ValidToText
        {
            get => _validToText;
            set
            {
                _validToText = value;
                RaisePropertyChanged(() => ValidToText);
            }
        }

        public string FooterText
        {
            get => _footerText;
            set
            {
                _footerText = value;
                RaisePropertyChanged(() => FooterText);
            }
        }

        public bool IsFooterLink
        {
            get => _isFooterLink;
            set
            {
                _isFooterLink = value;
                RaisePropertyChanged(() => IsFooterLink);
            }
        }

        public IMvxCommand GetMorePacksCommand
        {
            // A new command object is built on each read of this property. It pushes the buy-addon
            // screen using a Push navigation bundle.
            get => new MvxCommand(() =>
            {
                _navigationService.Navigate<ManagePlanBuyAddonViewModel, ManagePlanResponse>(_selectedMobilePlan, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
            });
        }

        public BaseManagePlanAddonPackViewModel(IMvxNavigationService navigationService)
        {
            // The command depends on navigation, so a null service fails here at construction
            // rather than later on tap.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        protected void SetData(AddonDataPack addon, ManagePlanResponse selectedMobilePlan)
        {
            _selectedMobilePlan = selectedMobilePlan;
            PackCode = addon.PackCode;
            PackTitle = addon.PackTitle;
            UsedText = addon.UsedText;
            ValidToText = addon.ValidToText;
            // The footer is copied from the pack's FooterHtml field, so FooterText holds whatever
            // that field carries rather than separately prepared plain text.
            FooterText = addon.FooterHtml;
            IsFooterLink = addon.IsFooterLink;
        }
    }
}
