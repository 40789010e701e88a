/*
 * Declares a voice add-on option item that adds nothing to BaseMobilePlanAddonsOptionItemViewModel
 * and only passes its three services to the base constructor.
 */
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class MobilePlanAddonsVoiceOptionItemViewModel : BaseMobilePlanAddonsOptionItemViewModel
    {
        public MobilePlanAddonsVoiceOptionItemViewModel(ILocalizableStringsService localizableStringsService, IExternalBrowserService externalBrowserService, IMvxNavigationService navigationService) : base(localizableStringsService, externalBrowserService, navigationService) { }
    }
}
