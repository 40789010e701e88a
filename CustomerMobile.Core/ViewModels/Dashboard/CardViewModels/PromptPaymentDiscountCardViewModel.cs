/*
 * Fills a dashboard card that offers to reinstate prompt payment discounts and, once the user
 * confirms, opens the payment summary. SetData reads the overdue amount from the balance and the
 * reinstated discount total from the product service, and formats both as currency strings for
 * binding. The pay-now command reads the product service again for the minimum reinstate payment
 * and shows a confirmation alert built from those figures. Only the alert's confirm action
 * navigates. SetData should run before the command, so that PromptPaymentDiscountAmount holds the
 * text the alert inserts.
 */
using System;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Payment;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.CardViewModels
{
    public class PromptPaymentDiscountCardViewModel : MvxViewModel, IRaisableScrollViewItem
    {
        private ILocalizableStringsService _localizableStringService;
        private IAlertService _alertService;
        private IProductService _productService;
        private readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// Only the navigation service gets a null check. The other three services are stored as
        /// given.
        /// </summary>
        public PromptPaymentDiscountCardViewModel(
            ILocalizableStringsService localizableStringService,
            IAlertService alertService,
            IProductService productService,
            IMvxNavigationService navigationService)
        {
            _alertService = alertService;
            _localizableStringService = localizableStringService;
            _productService = productService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        string _headingText;
        public string HeadingText
        {
            get => _headingText;
            set
            {
                _headingText = value;
                RaisePropertyChanged(() => HeadingText);
            }
        }

        string _overdueTitle;
        public string OverdueTitle
        {
            get => _overdueTitle;
            set
            {
                _overdueTitle = value;
                RaisePropertyChanged(() => OverdueTitle);
            }
        }

        string _overdueAmount;
        public string OverdueAmount
        {
            get => _overdueAmount;
            set
            {
                _overdueAmount = value;
                RaisePropertyChanged(() => OverdueAmount);
            }
        }

        string _promptPaymentDiscountTitle;
        public string PromptPaymentDiscountTitle
        {
            get => _promptPaymentDiscountTitle;
            set
            {
                _promptPaymentDiscountTitle = value;
                RaisePropertyChanged(() => PromptPaymentDiscountTitle);
            }
        }

        string _promptPaymentDiscountAmount;
        public string PromptPaymentDiscountAmount
        {
            get => _promptPaymentDiscountAmount;
            set
            {
                _promptPaymentDiscountAmount = value;
                RaisePropertyChanged(() => PromptPaymentDiscountAmount);
            }
        }

        string _getYourDiscountTitle;
        public string GetYourDiscountTitle
        {
            get => _getYourDiscountTitle;
            set
            {
                _getYourDiscountTitle = value;
                RaisePropertyChanged(() => GetYourDiscountTitle);
            }
        }

        string _payNowAndSaveTitle;
        public string PayNowAndSaveTitle
        {
            get => _payNowAndSaveTitle;
            set
            {
                _payNowAndSaveTitle = value;
                RaisePropertyChanged(() => PayNowAndSaveTitle);
            }
        }

        string _promptPaymentDisclaimerText;
        public string PromptPaymentDisclaimerText
        {
            get => _promptPaymentDisclaimerText;
            set
            {
                _promptPaymentDisclaimerText = value;
                RaisePropertyChanged(() => PromptPaymentDisclaimerText);
            }
        }

        /// <summary>
        /// balance is dereferenced without a check, so callers must pass a non-null balance. A null
        /// Amount or a null reinstated total gives an empty string rather than a zero amount.
        /// </summary>
        public void SetData(Models.WebResponses.Dashboard.Balance balance)
        {
            HeadingText = _localizableStringService.GetStringForKey(@"PromptPaymentDiscountPayNowAndSave");
            OverdueTitle = _localizableStringService.GetStringForKey(@"OverdueUpperCase");
            OverdueAmount = balance.Amount == null ? string.Empty : balance.Amount.Value.ToCurrencyString();
            PromptPaymentDiscountTitle = _localizableStringService.GetStringForKey(@"PromptPaymentDiscountIfPaid");
            PromptPaymentDiscountAmount = _productService.ReinstatedPromptPaymentDiscountsTotal == null ? string.Empty : _productService.ReinstatedPromptPaymentDiscountsTotal.Value.ToCurrencyString();
            // Uses the same key as HeadingText and appends the formatted discount amount. It must
            // therefore come after PromptPaymentDiscountAmount is set above. An empty amount
            // leaves the localized text followed by a space.
            PayNowAndSaveTitle = $"{_localizableStringService.GetStringForKey(@"PromptPaymentDiscountPayNowAndSave")} {PromptPaymentDiscountAmount}";
            PromptPaymentDisclaimerText = _localizableStringService.GetStringForKey(@"PromptPaymentDiscountGetDiscountBack");
        }

        #region Commands
        /// <summary>
        /// Each read returns a new command bound to the tap handler.
        /// </summary>
        public MvxCommand PayNowAndSaveCommand => new MvxCommand(PayNowAndSaveCommandTapped);

        private void PayNowAndSaveCommandTapped()
        {
            // Both nullable figures fall back to zero. ReinstatePromptPaymentDiscountBalance
            // itself is dereferenced, so the product service must already hold it when the button
            // is tapped.
            var totalReinstateAmount = _productService.ReinstatePromptPaymentDiscountBalance.MinimumPaymentForPPDReinstate.GetValueOrDefault();
            var totalReinstatedPromptPaymentDiscounts = _productService.ReinstatedPromptPaymentDiscountsTotal.GetValueOrDefault();
            // The message format receives three values: the minimum payment, the discount text
            // already formatted by SetData, and the minimum minus the discount total. For example,
            // a minimum of 120 with a discount total of 20 gives 100 as the third value. The alert
            // has no title and no cancel action.
            _alertService.DisplayConfirmationWithCompletionBlock(
                null,
                string.Format(_localizableStringService.GetStringForKey(@"PromptPaymentDiscountConfirmationMessage"), totalReinstateAmount.ToCurrencyString(), PromptPaymentDiscountAmount, (totalReinstateAmount - totalReinstatedPromptPaymentDiscounts).ToCurrencyString()),
                _localizableStringService.GetStringForKey(@"PromptPaymentDiscountConfirmationPayNowButton"),
                _localizableStringService.GetStringForKey(@"AlertCancelButtonText"),
                new MvxCommand(() =>
                {
                    // Only the confirm button reaches this navigation, which opens the payment
                    // summary modally with true as its parameter.
                    _navigationService.Navigate<PaymentSummaryViewModel, bool>(true, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                }),
                null);
        }
        #endregion
    }
}
