/*
 * Declares the summary screen for voice minute add-ons, binding the generic base summary view
 * model to MobilePlanAddonsVoiceOptionItemViewModel rows; ManagePlanBuyAddonViewModel navigates
 * here for the voice category.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanBuyAddonVoiceSummaryViewModel : BaseManagePlanBuyAddonSummaryViewModel<MobilePlanAddonsVoiceOptionItemViewModel>
    {
        public ManagePlanBuyAddonVoiceSummaryViewModel(ILocalizableStringsService localizableStringsService,
                                                        IMobileService mobileService,
                                                        IAlertService alertService,
                                                        IExternalBrowserService externalBrowserService,
                                                        IMvxNavigationService navigationService)
                                                            : base(localizableStringsService, mobileService, alertService, externalBrowserService, navigationService)
        {
            // Only Title is set, from the "MinutesTitle" key; this constructor does not assign
            // _headerText.
            Title = _localizableStringsService.GetStringForKey("MinutesTitle");
        }
    }
}
