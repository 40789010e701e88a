/*
 * A form row that shows the customer's current internet plan above the plans they can switch to.
 * It holds a localized heading set at construction, the plan description and a monthly price line.
 * The owner builds it through the IoC container and then calls SetData with the current internet
 * product. Each text property raises change notification, so bound views refresh as SetData fills
 * them.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Form;


namespace CustomerMobile.Core.ViewModels.Dashboard.Internet
{
    public class FormCurrentInternetPlanLineItemViewModel : FormSectionItemViewModel
    {
        private ILocalizableStringsService _localizableStringsService;
        private string _headingText;
        private string _planDataText;
        private string _planPricingText;

        public string HeadingText
        {
            get => _headingText;
            set
            {
                _headingText = value;
                RaisePropertyChanged(() => HeadingText);
            }
        }

        public string PlanDataText
        {
            get => _planDataText;
            set
            {
                _planDataText = value;
                RaisePropertyChanged(() => PlanDataText);
            }
        }

        public string PlanPricingText
        {
            get => _planPricingText;
            set
            {
                _planPricingText = value;
                RaisePropertyChanged(() => PlanPricingText);
            }
        }

        public FormCurrentInternetPlanLineItemViewModel(ILocalizableStringsService localizableStringsService, IProductService productService)
        {
            _localizableStringsService = localizableStringsService;
            HeadingText = _localizableStringsService.GetStringForKey("InternetChangePlanCurrentPlan");
        }

        /// <summary>
        /// Expects a non-null product, since its fields are read directly. The description is
        /// copied as it is.
        /// </summary>
        public void SetData(CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Internet internet)
        {
            PlanDataText = internet.Description;
            // The price line appears only for a positive price. A MonthlyPrice of 45 gives the
            // formatted currency followed by the localized monthly suffix. A null or zero price
            // leaves the text empty, so no price line shows.
            PlanPricingText = internet.MonthlyPrice != null && internet.MonthlyPrice.Value > 0 ? string.Format("{0} {1}", internet.MonthlyPrice.Value.ToCurrencyString(), _localizableStringsService.GetStringForKey("InternetChangeCurrentPlanMonthlyPrice")) : string.Empty;
        }
    }
}
