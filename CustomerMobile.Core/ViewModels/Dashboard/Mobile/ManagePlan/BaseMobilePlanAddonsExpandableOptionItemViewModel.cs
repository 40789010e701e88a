/*
 * Option row for an add-on pack that can also expand to show extra pack information. The parent
 * screen passes in the command that toggles expansion, so the parent can close other rows.
 * IsExpanded is the state the view binds to.
 */
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    /// <summary>
    /// Built through IoC by the buy-add-on summary screen. It is set up with the two-argument
    /// SetData rather than the inherited one-argument version.
    /// </summary>
    public class BaseMobilePlanAddonsExpandableOptionItemViewModel : BaseMobilePlanAddonsOptionItemViewModel
    {
        private string _informationTitle;
        public string InformationTitle
        {
            get => _informationTitle;
            set
            {
                _informationTitle = value;
                RaisePropertyChanged(() => InformationTitle);
            }
        }

        private string _packInformation;
        public string PackInformation
        {
            get => _packInformation;
            set
            {
                _packInformation = value;
                RaisePropertyChanged(() => PackInformation);
            }
        }

        private bool _isExpanded;
        /// <summary>
        /// Flipped by the parent's expand command rather than by this class.
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        private IMvxCommand _expandViewCommand;
        /// <summary>
        /// Null until SetData runs. After that it is the command passed in by the parent, which
        /// receives this row as its argument.
        /// </summary>
        public IMvxCommand ExpandViewCommand => _expandViewCommand;

        private IMvxCommand _blankViewCommand;
        /// <summary>
        /// A command that does nothing. It is created fresh on each SetData call.
        /// </summary>
        public IMvxCommand BlankViewCommand => _blankViewCommand;
        
        public BaseMobilePlanAddonsExpandableOptionItemViewModel(ILocalizableStringsService localizableStringsService, 
                                                                 IExternalBrowserService externalBrowserService, 
                                                                 IMvxNavigationService navigationService) : base(localizableStringsService, externalBrowserService, navigationService)
        {
        }

        /// <summary>
        /// This is an overload, not an override. The pack fields are filled by the base version
        /// first, then the expandable content is added.
        /// </summary>
        public void SetData(BuyAddonPack packOption, IMvxCommand expandViewCommand)
        {
            base.SetData(packOption);
            
            PackInformation = packOption.PackInformation;
            // The heading is a fixed localised string and is the same for every pack.
            InformationTitle = _localizableStringsService.GetStringForKey("PackInformation");

            _expandViewCommand = expandViewCommand;
            
            _blankViewCommand = new MvxCommand(() => { });
        }
    }
}
