/*
 * Declares a speed boost add-on option item that adds nothing to
 * BaseMobilePlanAddonsOptionItemViewModel and only forwards its string, browser and navigation
 * services to the base constructor.
 */
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class MobilePlanAddonsSpeedBoostOptionItemViewModel : BaseMobilePlanAddonsOptionItemViewModel
    {
        public MobilePlanAddonsSpeedBoostOptionItemViewModel(ILocalizableStringsService localizableStringsService, IExternalBrowserService externalBrowserService, IMvxNavigationService navigationService) : base(localizableStringsService, externalBrowserService, navigationService) { }
    }
}
