/*
 * Backs the dashboard's current balance card: the headline balance with a credit flag, a list of
 * due rows, the last payment line and a direct debit message. It also holds the Pay Now and
 * transaction history actions. SetData receives the BalanceSummary and reassigns every bindable
 * property, building one due-row view model for each earlier bill through the IoC container. Both
 * commands are rebuilt on every property read, so the Pay Now command reflects whatever reinstate
 * balance the product service holds when the view reads it. Fixed labels are looked up through the
 * localized strings service on every get.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Balances;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.Payment;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.CardViewModels
{
    public class BalanceSummaryCardViewModel : MvxViewModel, IRaisableScrollViewItem
    {
        private ILocalizableStringsService _localizableStringService;
        private IAlertService _alertService;
        private IProductService _productService;
        private readonly IMvxNavigationService _navigationService;
        private bool _isAccountInCredit;
        private string _currentBalance;
        private BalanceSummaryCardDueItemViewModel[] _items;
        private string _directDebitDisclaimerText;
        private string _lastPaymentReceivedText;

        public string HeadingText
        {
            get
            {
                return _localizableStringService.GetStringForKey("CurrentBalance");
            }
        }

        public string PayNowButtonText
        {
            get
            {
                return _localizableStringService.GetStringForKey("PayNow");
            }
        }

        /// <summary>
        /// The button's visibility follows the lookup: it is hidden whenever the
        /// ViewTransactionHistory key yields null or empty text.
        /// </summary>
        public bool IsViewTransactionHistoryButtonHidden
        {
            get
            {
                return string.IsNullOrEmpty(ViewTransactionHistoryButtonText);
            }
        }

        public string ViewTransactionHistoryButtonText
        {
            get
            {
                return _localizableStringService.GetStringForKey("ViewTransactionHistory");
            }
        }

        public bool IsAccountInCredit
        {
            get
            {
                return _isAccountInCredit;
            }
            set
            {
                _isAccountInCredit = value;
                RaisePropertyChanged(() => IsAccountInCredit);
            }
        }

        public string CurrentBalance
        {
            get
            {
                return _currentBalance;
            }
            set
            {
                _currentBalance = value;
                RaisePropertyChanged(() => CurrentBalance);
            }
        }

        public string CreditText
        {
            get
            {
                return _localizableStringService.GetStringForKey("Credit");
            }
        }

        public BalanceSummaryCardDueItemViewModel[] Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public string DirectDebitDisclaimerText
        {
            get { return _directDebitDisclaimerText; }
            set
            {
                _directDebitDisclaimerText = value;
                RaisePropertyChanged(() => DirectDebitDisclaimerText);
            }
        }

        /// <summary>
        /// The setter takes an already formatted date and stores the localized template with that
        /// date put into its {0} placeholder. A null value stores an empty string. Reading the
        /// property back returns the whole sentence, not the value that was assigned.
        /// </summary>
        public string LastPaymentReceivedText
        {
            get { return _lastPaymentReceivedText; }
            set
            {
                if (value != null)
                {
                    _lastPaymentReceivedText =
                        string.Format(_localizableStringService.GetStringForKey("LastPaymentReceivedText"), $"{value}");
                }
                else
                {
                    _lastPaymentReceivedText = string.Empty;
                }

                RaisePropertyChanged(() => LastPaymentReceivedText);
            }
        }

        /// <summary>
        /// A null summary leaves every property as it was. Otherwise every property is reassigned,
        /// so a second call fully replaces the earlier values.
        /// </summary>
        public void SetData(BalanceSummary balanceSummary)
        {
            if (balanceSummary == null)
                return;

            if (balanceSummary.CurrentBalance != null)
            {
                // A negative balance means credit. For example, -45.5 sets IsAccountInCredit to
                // true and, after Math.Abs below, displays "45.50".
                IsAccountInCredit = balanceSummary.CurrentBalance.Value < 0;

                var balance = Math.Abs(balanceSummary.CurrentBalance.Value);
                // Magnitudes below one cent show as "0" rather than "0.00": 0.004 gives "0", while
                // 0.01 gives "0.01". The en-NZ culture keeps the decimal separator independent of
                // the device locale.
                if (balance >= 0.01m)
                {
                    CurrentBalance = balance.ToString("0.00", new CultureInfo("en-NZ"));
                }
                else
                {
                    CurrentBalance = "0";
                }
            }
            else
            {
                // With no balance in the response, both values are cleared rather than kept from
                // an earlier call.
                IsAccountInCredit = false;
                CurrentBalance = string.Empty;
            }

            if (balanceSummary.Balances != null)
            {
                var dues = new List<BalanceSummaryCardDueItemViewModel>();
                foreach (Balance balance in balanceSummary.Balances)
                {
                    // Only balances explicitly marked as not the latest bill become due rows;
                    // IsLatestBill null or true is skipped. For example, flags [true, false, null,
                    // false] give two rows, kept in their original order.
                    if (balance.IsLatestBill != null && !balance.IsLatestBill.Value)
                    {
                        // IoCConstruct supplies the row's strings service from the container.
                        // SetData has to follow before the row is usable.
                        var due = Mvx.IoCProvider.IoCConstruct<BalanceSummaryCardDueItemViewModel>();
                        due.SetData(balance);
                        dues.Add(due);
                    }
                }

                Items = dues.ToArray();
            }
            else
            {
                // An empty array rather than null, so the bound list shows no rows and earlier
                // rows are cleared.
                Items = new BalanceSummaryCardDueItemViewModel[0];
            }

            // Formatted as dd/MM/yy with a two-digit year, unlike the four-digit year in the due
            // rows. The LastPaymentReceivedText setter then wraps it in the localized sentence,
            // and null becomes an empty string.
            LastPaymentReceivedText = balanceSummary.LastPaymentDate == null ? null : balanceSummary.LastPaymentDate.Value.ToNewZealandStandardTime().ToString("dd/MM/yy");
            // Reset first so the message appears only when this summary's flag is true; a null
            // flag counts as false.
            DirectDebitDisclaimerText = string.Empty;
            if (balanceSummary.ShowDirectDebitMessage ?? false)
            {
                DirectDebitDisclaimerText = string.IsNullOrEmpty(balanceSummary.AccountPaymentStateText) ? string.Empty : balanceSummary.AccountPaymentStateText;
            }
        }

        /// <summary>
        /// By default the command opens the payment summary modally. When the product service holds
        /// a reinstate balance, the command first shows a confirmation and opens the same screen
        /// only through the command given to the alert.
        /// </summary>
        public IMvxCommand PayNowCommand
        {
            get
            {
                var command = new MvxCommand(() => _navigationService.Navigate<PaymentSummaryViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal)));

                var balance = _productService.ReinstatePromptPaymentDiscountBalance;
                if (balance != null)
                {
                    // Both amounts are captured when the getter runs, not when the command
                    // executes. The message receives three amounts: the minimum payment, the
                    // discount total and their difference. For example, 120.00 and 20.00 give
                    // 100.00 as the third amount.
                    var minimumReinstateAmount = balance.MinimumPaymentForPPDReinstate.Value;
                    var discountTotal = _productService.ReinstatedPromptPaymentDiscountsTotal.Value;

                    command = new MvxCommand(() => _alertService.DisplayConfirmationWithCompletionBlock(null, string.Format(_localizableStringService.GetStringForKey("PromptPaymentDiscountConfirmationMessage"), minimumReinstateAmount.ToCurrencyString(), discountTotal.ToCurrencyString(), (minimumReinstateAmount - discountTotal).ToCurrencyString()), _localizableStringService.GetStringForKey("PromptPaymentDiscountConfirmationPayNowButton"), _localizableStringService.GetStringForKey("AlertCancelButtonText"),
                              new MvxCommand(() =>    _navigationService.Navigate<PaymentSummaryViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.Modal)))));
                }

                return command;
            }
        }

        /// <summary>
        /// When executed, it reads the transaction history URL from the product service and opens
        /// it modally in the authenticated web view, with RefreshOnExit set to false.
        /// </summary>
        public IMvxCommand ViewTransactionHistoryButtonCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    var parameter = new AuthenticatedWebViewModelParameter
                    {
                        UrlString = _productService.TransactionHistoryUrl,
                        Title = _localizableStringService.GetStringForKey("ViewTransactionHistory"),
                        WebViewType = WebViewType.Website,
                        RefreshOnExit = false
                    };

                    _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                });
            }
        }

        public BalanceSummaryCardViewModel(ILocalizableStringsService localizableStringService, IAlertService alertService, IProductService productService, IMvxNavigationService navigationService)
        {
            _localizableStringService = localizableStringService;
            _alertService = alertService;
            _productService = productService;
            // Only the navigation service is null-checked here; the other services are stored
            // exactly as given.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }
    }
}
