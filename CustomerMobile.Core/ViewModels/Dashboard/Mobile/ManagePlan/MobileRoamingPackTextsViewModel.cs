/*
 * A roaming texts item built on the same base as the roaming data item, with its hide-title flag
 * fixed to false and its title set to the localized texts string.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class MobileRoamingPackTextsViewModel : BaseMobileRoamingPackDataViewModel
    {
        public MobileRoamingPackTextsViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        public void SetData(ManagePlanData roamingData)
        {
            // Resolves to the base two-argument SetData. Title is set afterwards, so the localized
            // texts title is the final value.
            SetData(roamingData, false);
            Title = _localizableStringsService.GetStringForKey("MobilePlanTextsKeyText");
        }
    }
}
