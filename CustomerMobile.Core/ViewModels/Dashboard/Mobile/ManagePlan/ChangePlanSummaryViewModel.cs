/*
 * First row of the change-plan list, describing the plan the customer is on now. SetData runs the
 * base mapping, then relabels the row with localised current-plan and other-plans headings and
 * uses the plan's PriceDescription as the price.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ChangePlanSummaryViewModel : BaseChangePlanItemViewModel
    {
        protected ILocalizableStringsService _localizableStringsService;

        private string _availablePlanTitleText;
        public string AvailablePlanTitleText
        {
            get => _availablePlanTitleText;
            set
            {
                _availablePlanTitleText = value;
                RaisePropertyChanged(() => AvailablePlanTitleText);
            }
        }
        public ChangePlanSummaryViewModel( ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

       /// <summary>
       /// The assignments come after the base call, so they replace any PlanTitle or PlanPrice the
       /// base set. The detail must not be null, because PriceDescription is read from it.
       /// </summary>
       public override void SetData(ChangePlanDetail changePlanDetail)
        {
            base.SetData(changePlanDetail);
            PlanTitle = _localizableStringsService.GetStringForKey("InternetChangePlanCurrentPlan");
            PlanPrice = changePlanDetail.PriceDescription;
            AvailablePlanTitleText = _localizableStringsService.GetStringForKey("OtherPlansAvailableTitle");
        }
    }
}
