/*
 * Fills the data section of the manage-plan screen. After the base class's shared setup it sets a
 * localized title, then scans the plan's breakdown rows to decide which legend labels to set.
 */
using System;
using System.Linq;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanMobileDataViewModel : BaseManagePlanDataViewModel
    {
        public ManagePlanMobileDataViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        /// <summary>
        /// These row names are matched exactly and case-sensitively against each breakdown entry's
        /// Name.
        /// </summary>
        public static string PLAN_TYPE = "PlanData";
        public static string ADDON_TYPE = "Addons";
        public static string CARRYOVER_TYPE = "Carryover";
        
        public void SetData(ManagePlanData managePlanData)
        {
            base.SetData(managePlanData);

            Title = _localizableStringsService.GetStringForKey("Data");

            var productBreakdownList = managePlanData.ProductBreakdownList;
            // A null list leaves only the title set, and rows with a null name are skipped.
            if (productBreakdownList != null)
            {
                // These rows are collected first, so the plan legend depends on whether add-on or
                // carry-over rows exist anywhere in the list, whatever their order.
                var addonList = productBreakdownList.Where(x => x.Name != null && x.Name.Equals(ADDON_TYPE)).ToArray();
                var carryoverList = productBreakdownList.Where(x => x.Name != null && x.Name.Equals(CARRYOVER_TYPE)).ToArray();

                foreach (var productBreakdownItem in managePlanData.ProductBreakdownList)
                {
                    var name = productBreakdownItem.Name;

                    if (name != null)
                    {

                        if (name.Equals(PLAN_TYPE))
                        {
                            // A plan row gets a legend only when other kinds sit beside it. Rows
                            // [PlanData, Addons] set the plan and add-on labels, while [PlanData]
                            // alone sets none.
                            if (addonList.Length != 0 || carryoverList.Length != 0)
                            {
                                PlanKeyText = _localizableStringsService.GetStringForKey("MobilePlanDataKeyText");
                            }
                        }

                        if (name.Equals(ADDON_TYPE))
                        {
                            AddonKeyText = _localizableStringsService.GetStringForKey("MobilePlanAddonKeyText");
                        }

                        if (name.Equals(CARRYOVER_TYPE))
                        {
                            RolloverKeyText = _localizableStringsService.GetStringForKey("MobilePlanRolloverKeyText");
                        }
                    }
                }
            }
        }
    }
}
