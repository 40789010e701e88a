/*
 * Fills the minutes section of the manage-plan screen. After the shared base setup it sets the
 * title and the plan and add-on legend labels to fixed localized strings, whatever the data
 * contains.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanMobileMinutesViewModel : BaseManagePlanDataViewModel
    {
        public ManagePlanMobileMinutesViewModel(ILocalizableStringsService localizableStringsService)
        {
            // Stores the service in the inherited field that SetData reads.
            _localizableStringsService = localizableStringsService;
        }

        public void SetData(ManagePlanData managePlanData)
        {
            base.SetData(managePlanData);
            Title = _localizableStringsService.GetStringForKey("MinutesKeyText");
            PlanKeyText = _localizableStringsService.GetStringForKey("MobilePlanMinutesKeyText");
            AddonKeyText = _localizableStringsService.GetStringForKey("MobilePlanAddonMinutesKeyText");
        }
    }
}
