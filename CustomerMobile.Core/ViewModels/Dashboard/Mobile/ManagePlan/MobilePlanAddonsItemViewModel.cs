/*
 * Holds the display state of one buy-add-on card: title, description and, for a single-pack card,
 * that pack's price. SetData stores the given click command and response and fills the bound
 * properties, each of which raises a property-changed notification. It then decides from the pack
 * count whether the price is shown.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using MvvmCross.Commands;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class MobilePlanAddonsItemViewModel : FormSectionItemViewModel
    {
        #region View
        string _addonTitle;
        string _addonDescription;
        string _addonValueText;
        bool _isSingleCard;
        bool _shouldShowValueText;
        /// <summary>
        /// Set only through SetData; AddOnCardClickedCommand returns null until then.
        /// </summary>
        IMvxCommand _addOnCardClickedCommand;
        public string AddonTitle { get => _addonTitle; set { _addonTitle = value; RaisePropertyChanged(() => AddonTitle); } }
        public string AddonDescription { get => _addonDescription; set { _addonDescription = value; RaisePropertyChanged(() => AddonDescription); } }
        public string AddonValueText { get => _addonValueText; set { _addonValueText = value; RaisePropertyChanged(() => AddonValueText); } }
        public bool IsSingleCard { get => _isSingleCard; set { _isSingleCard = value; RaisePropertyChanged(() => IsSingleCard); } }
        public bool ShouldShowValueText { get => _shouldShowValueText; set { _shouldShowValueText = value; RaisePropertyChanged(() => ShouldShowValueText); } }
        public IMvxCommand AddOnCardClickedCommand => _addOnCardClickedCommand;
        #endregion

        #region LifeCycle
        ILocalizableStringsService _localizableStringsService;
        ManagePlanResponse _managePlanResponse;

        public MobilePlanAddonsItemViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        /// <summary>
        /// addonItem must be non-null. Its Packs may be null, and is then replaced with an empty
        /// array on the passed object itself, so later readers of that object also see an empty
        /// array.
        /// </summary>
        public void SetData(MvxCommand navigationCommand, BuyAddOnItem addonItem, ManagePlanResponse managePlan)
        {
            _managePlanResponse = managePlan;
            _addOnCardClickedCommand = navigationCommand;

            AddonTitle = addonItem.Title;
            AddonDescription = addonItem.SubTitle;

            if (addonItem.Packs == null)
                addonItem.Packs = new BuyAddonPack[] { };

            // Exactly one pack gives a single card showing that pack's price. Zero packs, or two
            // or more, hide the value text and leave AddonValueText as it was.
            IsSingleCard = addonItem.Packs.Length == 1;
            if (IsSingleCard)
            {
                ShouldShowValueText = true;
                AddonValueText = addonItem.Packs[0].Price;
            }
            else
                ShouldShowValueText = false;
        }
        #endregion
    }
}
