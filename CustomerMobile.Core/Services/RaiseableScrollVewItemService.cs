/*
 * Builds the list of dashboard cards for the raisable scroll view from account and product state.
 * The constructor resolves its two services from the MvvmCross container, and every call
 * constructs fresh card view models through the container. An onboarding customer gets only the
 * understanding-your-bill card. Otherwise the list holds an optional prompt payment discount card,
 * then the balance summary card, then a bill breakdowns card when any balance is flagged as a
 * breakdown.
 */
using System.Collections.Generic;
using System.Linq;
using CustomerMobile.Core.Models.WebResponses.Dashboard;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.Dashboard.CardViewModels;
using MvvmCross;

namespace CustomerMobile.Core.Services
{
    public class RaiseableScrollVewItemService : IRaisableScrollViewItemService
    {
        IProductService _productService;
        IAccountInfoService _accountInfoService;

        public RaiseableScrollVewItemService()
        {
            _productService = Mvx.IoCProvider.Resolve<IProductService>();
            _accountInfoService = Mvx.IoCProvider.Resolve<IAccountInfoService>();
        }

        /// <summary>
        /// Returns a new array on every call, in the order the cards were added below.
        /// </summary>
        public IRaisableScrollViewItem[] GetItems()
        {
            var items = new List<IRaisableScrollViewItem>();
            if (_accountInfoService.IsCustomerOnboarding)
            {
                var underStandingBillCard = Mvx.IoCProvider.IoCConstruct<UnderstandingYourBillCardViewModel>();
                items.Add(underStandingBillCard);
            }
            else
            {
                // A non-null balance here puts the prompt payment discount card ahead of the
                // balance summary.
                Balance paymentDiscountBalance = _productService.ReinstatePromptPaymentDiscountBalance;
                if (paymentDiscountBalance != null)
                {
                    var promptPaymentDiscountCardViewModel = Mvx.IoCProvider.IoCConstruct<PromptPaymentDiscountCardViewModel>();
                    promptPaymentDiscountCardViewModel.SetData(paymentDiscountBalance);
                    items.Add(promptPaymentDiscountCardViewModel);
                }

                var balanceSummaryCardViewModel = Mvx.IoCProvider.IoCConstruct<BalanceSummaryCardViewModel>();
                balanceSummaryCardViewModel.SetData(_productService.BalanceSummary);
                items.Add(balanceSummaryCardViewModel);
                // Example: balances with IsBillBreakdown of null, false and true give a count of
                // 1, so the card is added; a null flag counts as not a breakdown.
                if (_productService.BalanceSummary.Balances != null
                    && _productService.BalanceSummary.Balances.Count(balance => balance.IsBillBreakdown.HasValue && balance.IsBillBreakdown.Value) > 0)
                {
                    var billBreakdownsCardViewModel = Mvx.IoCProvider.IoCConstruct<BillBreakdownsCardViewModel>();
                    // The card receives the whole Balances list, not only the flagged entries.
                    billBreakdownsCardViewModel.SetData(_productService.BalanceSummary.Balances);
                    items.Add(billBreakdownsCardViewModel);
                }
            }

            return items.ToArray();
        }
    }
}
