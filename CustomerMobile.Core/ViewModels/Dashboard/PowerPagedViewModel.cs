/*
 * Power variant of the past-bill page: the constructor only sets its service type and two
 * localized titles, and everything else comes from BasePastBillPagedViewModel.
 */
using CustomerMobile.Core.Models.Dashboard;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Dashboard
{
    public class PowerPagedViewModel : BasePastBillPagedViewModel
    {
        public PowerPagedViewModel(ILocalizableStringsService localizableStringService) : base(localizableStringService)
        {
            ServiceType = ProductType.Power;
            Title = localizableStringService.GetStringForKey("PowerProductName");
            PastBillsTitle = localizableStringService.GetStringForKey("PowerPastBillsTitle");
        }
    }
}
