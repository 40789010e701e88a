/*
 * Base for a roaming-pack usage row. SetData copies the usage text into SubTitle and the breakdown
 * items into a new list, and it records whether the title should be hidden. All properties raise
 * change notifications for binding.
 */
using System.Collections.Generic;
using System.Linq;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    /// <summary>
    /// Subclasses call the protected SetData. Title is not assigned here.
    /// </summary>
    public class BaseMobileRoamingPackDataViewModel : FormSectionItemViewModel
    {
        protected ManagePlanData _roamingData;
        protected ILocalizableStringsService _localizableStringsService;

        private bool _isHideTitle;
        /// <summary>
        /// Bound by the view to hide the title. It defaults to false unless SetData is given true.
        /// </summary>
        public bool IsHideTitle
        {
            get => _isHideTitle;
            set
            {
                _isHideTitle = value;
                RaisePropertyChanged(() => IsHideTitle);
            }
        }

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        private string _subTitle;
        /// <summary>
        /// Shows the roaming data's UsedText.
        /// </summary>
        public string SubTitle
        {
            get => _subTitle;
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
            }
        }

        private List<ProductBreakdownItem> _productItemList;
        /// <summary>
        /// A new list built from the model's breakdown items, separate from the source collection.
        /// </summary>
        public List<ProductBreakdownItem> ProductItemList
        {
            get => _productItemList;
            set
            {
                _productItemList = value;
                RaisePropertyChanged(() => ProductItemList);
            }
        }

        /// <summary>
        /// The model is kept in _roamingData for subclasses. It and its ProductBreakdownList must
        /// not be null, because ToList throws on a null source.
        /// </summary>
        protected void SetData(ManagePlanData roamingData, bool isHideTitle = false)
        {
            _roamingData = roamingData;
            IsHideTitle = isHideTitle;

            SubTitle = _roamingData.UsedText;
            ProductItemList = _roamingData.ProductBreakdownList.ToList();
        }
    }
}
