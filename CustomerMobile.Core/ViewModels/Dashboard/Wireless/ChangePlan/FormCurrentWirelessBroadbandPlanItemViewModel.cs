/*
 * Shows the customer's current wireless broadband plan in a change-plan form section: the
 * constructor sets a localised heading, and SetData fills in the plan description and a monthly
 * price line.
 */
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.Dashboard.Wireless.ChangePlan
{
    public class FormCurrentWirelessBroadbandPlanItemViewModel : FormSectionItemViewModel
    {
        private readonly ILocalizableStringsService _localizableStringsService;

        private string _headingText;
        public string HeadingText
        {
            get => _headingText;
            set { _headingText = value; RaisePropertyChanged(() => HeadingText); }
        }

        private string _planDataText;
        public string PlanDataText
        {
            get => _planDataText;
            set { _planDataText = value; RaisePropertyChanged(() => PlanDataText); }
        }

        private string _planPricingText;
        public string PlanPricingText
        {
            get => _planPricingText;
            set { _planPricingText = value; RaisePropertyChanged(() => PlanPricingText); }
        }

        public FormCurrentWirelessBroadbandPlanItemViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;

            // The heading is fixed at construction; SetData does not change it.
            HeadingText = _localizableStringsService.GetStringForKey("InternetChangePlanCurrentPlan");
        }

        /// <summary>
        /// With no price the pricing text is an empty string. With a price it is the
        /// currency-formatted amount, then a space, then the localised monthly-price suffix.
        /// </summary>
        public void SetData(string description, decimal? price)
        {
            PlanDataText = description;
            PlanPricingText = price.HasValue ? $"{price.Value.ToCurrencyString()} {_localizableStringsService.GetStringForKey("InternetChangeCurrentPlanMonthlyPrice")}" : string.Empty;
        }
    }
}
