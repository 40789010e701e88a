/*
 * Declares four concrete add-on summary screens, one per add-on category, each binding the generic
 * BaseManagePlanBuyAddonSummaryViewModel to its own option item view model type. The constructors
 * only forward their services to the base and fill in localized text, and all other behaviour is
 * inherited. ManagePlanBuyAddonViewModel chooses one of these types as the navigation target for
 * the matching add-on category.
 */
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    /// <summary>
    /// Data pack summary, whose option rows are MobilePlanAddonsDataOptionItemViewModel instances.
    /// </summary>
    public class ManagePlanBuyAddonDataSummaryViewModel : BaseManagePlanBuyAddonSummaryViewModel<MobilePlanAddonsDataOptionItemViewModel>
    {
        public ManagePlanBuyAddonDataSummaryViewModel(ILocalizableStringsService localizableStringsService,
                                                        IMobileService mobileService,
                                                        IAlertService alertService,
                                                        IExternalBrowserService externalBrowserService,
                                                        IMvxNavigationService navigationService)
                                                            : base(localizableStringsService, mobileService, alertService, externalBrowserService, navigationService)
        {
            // _headerText and Title use separate localized keys: a prompt to choose a pack size
            // and the data packs screen title.
            _headerText = _localizableStringsService.GetStringForKey("AddOnsChooseDataPackSizeTitleText");
            Title = _localizableStringsService.GetStringForKey("AddOnDataPacks");
        }
    }

    /// <summary>
    /// Hotspot summary over MobilePlanAddonsHotspotOptionItemViewModel rows.
    /// </summary>
    public class ManagePlanBuyAddonHotspotSummaryViewModel : BaseManagePlanBuyAddonSummaryViewModel<MobilePlanAddonsHotspotOptionItemViewModel>
    {
        public ManagePlanBuyAddonHotspotSummaryViewModel(ILocalizableStringsService localizableStringsService,
                                                        IMobileService mobileService,
                                                        IAlertService alertService,
                                                        IExternalBrowserService externalBrowserService,
                                                        IMvxNavigationService navigationService)
                                                            : base(localizableStringsService, mobileService, alertService, externalBrowserService, navigationService)
        {
            // The same localized key feeds both the header text and the title, so both show the
            // same string.
            _headerText = _localizableStringsService.GetStringForKey("Hotspot");
            Title = _localizableStringsService.GetStringForKey("Hotspot");
        }
    }

    /// <summary>
    /// Roaming summary over MobilePlanAddonsRoamingOptionItemViewModel rows.
    /// </summary>
    public class ManagePlanBuyAddonRoamingSummaryViewModel : BaseManagePlanBuyAddonSummaryViewModel<MobilePlanAddonsRoamingOptionItemViewModel>
    {
        public ManagePlanBuyAddonRoamingSummaryViewModel(ILocalizableStringsService localizableStringsService,
                                                        IMobileService mobileService,
                                                        IAlertService alertService,
                                                        IExternalBrowserService externalBrowserService,
                                                        IMvxNavigationService navigationService)
                                                            : base(localizableStringsService, mobileService, alertService, externalBrowserService, navigationService)
        {
            // Follows the data pattern: a choose-a-pack prompt as header and a separate screen
            // title.
            _headerText = _localizableStringsService.GetStringForKey("AddOnsChooseRoamingPackTitleText");
            Title = _localizableStringsService.GetStringForKey("RoamingPacks");
        }
    }

    /// <summary>
    /// Speed boost summary over MobilePlanAddonsSpeedBoostOptionItemViewModel rows.
    /// </summary>
    public class ManagePlanBuyAddonSpeedBoostSummaryViewModel : BaseManagePlanBuyAddonSummaryViewModel<MobilePlanAddonsSpeedBoostOptionItemViewModel>
    {
        public ManagePlanBuyAddonSpeedBoostSummaryViewModel(ILocalizableStringsService localizableStringsService,
                                                        IMobileService mobileService,
                                                        IAlertService alertService,
                                                        IExternalBrowserService externalBrowserService,
                                                        IMvxNavigationService navigationService)
                                                            : base(localizableStringsService, mobileService, alertService, externalBrowserService, navigationService)
        {
            // Only Title is set here. Unlike the data, hotspot and roaming screens, this
            // constructor leaves _headerText unassigned.
            Title = _localizableStringsService.GetStringForKey("SpeedBoostTitle");
        }
    }
}
