/*
 * A roaming data item that runs the base roaming-pack setup and then sets its title to the
 * localized "Data" string.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class MobileRoamingPackDataViewModel : BaseMobileRoamingPackDataViewModel
    {
        public MobileRoamingPackDataViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        public void SetData(ManagePlanData roamingData, bool isHideTitle)
        {
            base.SetData(roamingData, isHideTitle);
            // Assigned after the base call, so this title is the final value whatever the base
            // set.
            Title = _localizableStringsService.GetStringForKey("Data");
        }
    }
}
