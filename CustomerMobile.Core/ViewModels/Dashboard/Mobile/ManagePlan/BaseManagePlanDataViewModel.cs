/*
 * Base for a form row that shows a plan usage breakdown. SetData copies the usage text and the
 * breakdown items from a ManagePlanData, and each property raises a change notification so bound
 * views update.
 */
using System.Collections.Generic;
using System.Linq;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    /// <summary>
    /// Subclasses call the protected SetData. The title and key-text properties are public setters
    /// for their own use.
    /// </summary>
    public class BaseManagePlanDataViewModel : FormSectionItemViewModel
    {
        protected ManagePlanData _managePlanData;
        protected ILocalizableStringsService _localizableStringsService;

        private List<ProductBreakdownItem> _productList;
        /// <summary>
        /// Holds a fresh list built from the model's breakdown items, so reassigning or growing it
        /// does not change the source.
        /// </summary>
        public List<ProductBreakdownItem> ProductList
        {
            get => _productList;
            set
            {
                _productList = value;
                RaisePropertyChanged(() => ProductList);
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

        private string _usedTitlet;
        /// <summary>
        /// Filled from ManagePlanData.UsedText by SetData.
        /// </summary>
        public string UsedTitle
        {
            get => _usedTitlet;
            set
            {
                _usedTitlet = value;
                RaisePropertyChanged(() => UsedTitle);
            }
        }

        private string _planKeyText;
        /// <summary>
        /// SetData never touches PlanKeyText, AddonKeyText or RolloverKeyText. They stay null until
        /// something assigns them.
        /// </summary>
        public string PlanKeyText
        {
            get => _planKeyText;
            set
            {
                _planKeyText = value;
                RaisePropertyChanged(() => PlanKeyText);
            }
        }

        private string _addonKeyText;
        public string AddonKeyText
        {
            get => _addonKeyText;
            set
            {
                _addonKeyText = value;
                RaisePropertyChanged(() => AddonKeyText);
            }
        }

        private string _rolloverKeyText;
        public string RolloverKeyText
        {
            get => _rolloverKeyText;
            set
            {
                _rolloverKeyText = value;
                RaisePropertyChanged(() => RolloverKeyText);
            }
        }

        /// <summary>
        /// Keeps a reference to the model in _managePlanData for subclasses. The model and its
        /// ProductBreakdownList must not be null, because ToList throws on a null source.
        /// </summary>
        protected void SetData(ManagePlanData managePlanData)
        {
            _managePlanData = managePlanData;

            UsedTitle = _managePlanData.UsedText;

            ProductList = _managePlanData.ProductBreakdownList.ToList();
        }
    }
}
