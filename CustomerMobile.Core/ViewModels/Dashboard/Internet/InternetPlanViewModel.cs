/*
 * Presents one internet plan as a radio-button line in a change-plan form. The plan description
 * becomes the title, its price becomes the value text, and a localized pricing-frequency label is
 * added. The plan object itself is kept in InternetPlan alongside this display text.
 */
using MvvmCross.ViewModels;
using CustomerMobile.Core.Models.WebResponses.ChangePlan;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.Dashboard.Internet
{
    public class InternetPlanViewModel : FormRadioButtonLineItemViewModel
    {
        private ILocalizableStringsService _localizableStringsService;
        private InternetPlan _internetPlan;
        private string _pricingFrequencyText;

        public InternetPlan InternetPlan
        {
            get { return _internetPlan; }
            set
            {
                _internetPlan = value;
                RaisePropertyChanged(() => InternetPlan);
            }
        }

        public string PricingFrequencyText
        {
            get { return _pricingFrequencyText; }
            set
            {
                _pricingFrequencyText = value;
                RaisePropertyChanged(() => PricingFrequencyText);
            }
        }

        public InternetPlanViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        /// <summary>
        /// internetPlan must be non-null. When Price has no value, ValueText is left as it was
        /// rather than cleared. The frequency text is set in either case.
        /// </summary>
        public void SetData(InternetPlan internetPlan)
        {
            InternetPlan = internetPlan;

            TitleText = internetPlan.Description;

            if (internetPlan.Price.HasValue)
            {
                ValueText = internetPlan.Price.Value.ToCurrencyString(false);
            }

            PricingFrequencyText = _localizableStringsService.GetStringForKey("InternetChangePlanPricingFrequency");
        }
    }
}
