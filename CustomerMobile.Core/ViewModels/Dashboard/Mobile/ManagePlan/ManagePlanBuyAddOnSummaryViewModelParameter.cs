/*
 * Carries what a buy-add-on summary screen needs when it is navigated to: the chosen add-on
 * category, the plan it belongs to, and the failure and success messages from the add-ons
 * response.
 */
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanBuyAddOnSummaryViewModelParameter
    {
        public BuyAddOnItem AddOnData { get; set; }
        public ManagePlanResponse ManagePlanResponse { get; set; }
        public string ErrorMessage { get; set; }
        public string SuccessMessage { get; set; }
    }
}
