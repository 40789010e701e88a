/*
 * Represents one selectable plan as a radio-button line in the change-plan form. SetData keeps the
 * whole plan object in a bindable property and maps its description and monthly cost onto the base
 * class's title and value texts.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Wireless;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.Dashboard.Wireless.ChangePlan
{
    public class WirelessBroadbandPlanViewModel : FormRadioButtonLineItemViewModel
    {
        private readonly ILocalizableStringsService _localizableStringsService;

        private WirelessBroadbandAvailableChangePlan _wirelessBroadbandPlan;
        public WirelessBroadbandAvailableChangePlan WirelessBroadbandPlan
        {
            get => _wirelessBroadbandPlan;
            set { _wirelessBroadbandPlan = value; RaisePropertyChanged(() => WirelessBroadbandPlan); }
        }

        private string _pricingFrequencyText;
        public string PricingFrequencyText
        {
            get => _pricingFrequencyText;
            set { _pricingFrequencyText = value; RaisePropertyChanged(() => PricingFrequencyText); }
        }

        public WirelessBroadbandPlanViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        public void SetData(WirelessBroadbandAvailableChangePlan wirelessBroadbandPlan)
        {
            WirelessBroadbandPlan = wirelessBroadbandPlan;
            
            TitleText = wirelessBroadbandPlan.Description;

            // Without a monthly cost, ValueText is not touched, so it keeps whatever the base
            // class or an earlier SetData call left in it.
            if (wirelessBroadbandPlan.MonthlyCost.HasValue)
            {
                ValueText = wirelessBroadbandPlan.MonthlyCost.Value.ToCurrencyString();
            }

            // The frequency label is the same localised text for every plan, whether or not the
            // plan has a cost.
            PricingFrequencyText = _localizableStringsService.GetStringForKey("InternetChangePlanPricingFrequency");
        }
    }
}
