/*
 * Reticulated gas variant of the past-bill page; the constructor sets the service type and looks
 * up the page title and past-bills heading from localized strings, leaving all other behaviour to
 * the base class.
 */
using CustomerMobile.Core.Models.Dashboard;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Dashboard
{
    public class ReticulatedGasPagedViewModel : BasePastBillPagedViewModel
    {
        public ReticulatedGasPagedViewModel(ILocalizableStringsService localizableStringService) : base(localizableStringService)
        {
            ServiceType = ProductType.ReticulatedGas;
            Title = localizableStringService.GetStringForKey("ReticulatedGasTitle");
            PastBillsTitle = localizableStringService.GetStringForKey("ReticulatedGasPastBillsTitle");
        }
    }
}
