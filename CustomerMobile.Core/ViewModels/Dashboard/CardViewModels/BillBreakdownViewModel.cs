/*
 * Turns a dashboard balance into display text for the bill breakdown card, and opens the bill PDF
 * when the user asks to view it. SetData is the only entry point for data. It formats the issue
 * date, decides whether a PDF link exists, and builds one child view model per product. It fills
 * the due-date totals from the balance, then overwrites them from the prompt payment discount
 * block when there is one. Each bound property raises its own change notification when set. The
 * view-bill command reads whatever BillPdfLink holds when it is tapped.
 */
using System;
using System.Collections.Generic;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.CardViewModels
{
    public class BillBreakdownViewModel : MvxViewModel
    {
        ILocalizableStringsService _localizableStringsService;
        readonly IMvxNavigationService _navigationService;

        string _billIssuedDateText;
        public string BillIssuedDateText
        {
            get => _billIssuedDateText;
            set
            {
                // Puts the localized "bill issued" label and a space in front of whatever is
                // assigned, so the getter never returns the raw value. Assigning a formatted date
                // gives the label plus the date, and assigning an empty string still gives the
                // label followed by a space.
                _billIssuedDateText = $"{_localizableStringsService.GetStringForKey(@"BillBreakdownBillIssued")} {value}";
                RaisePropertyChanged(() => BillIssuedDateText);
            }
        }

        string _billPdfLink;
        public string BillPdfLink
        {
            get => _billPdfLink;
            set
            {
                _billPdfLink = value;
                RaisePropertyChanged(() => BillPdfLink);
                // IsBillPdfLinkHidden is computed from BillPdfLink, so it needs its own
                // notification here for bound views to read it again.
                RaisePropertyChanged(() => IsBillPdfLinkHidden);
            }
        }

        /// <summary>
        /// True for null or empty. SetData sets null when no usable link came back, which hides the
        /// view-bill control.
        /// </summary>
        public bool IsBillPdfLinkHidden => string.IsNullOrEmpty(BillPdfLink);

        public string ViewBillButtonText => _localizableStringsService.GetStringForKey("BillBreakdownViewBill");

        /// <summary>
        /// Each read builds a new command. Tapping it opens BillPdfLink in a modal PDF web view.
        /// </summary>
        public IMvxCommand ViewBillButtonCommand => new MvxCommand(ViewBillButtonOnTapped);

        string _promptPaymentSavingsAmountTitle;
        public string PromptPaymentSavingsAmountTitle
        {
            get => _promptPaymentSavingsAmountTitle;
            set
            {
                _promptPaymentSavingsAmountTitle = value;
                RaisePropertyChanged(() => PromptPaymentSavingsAmountTitle);
            }
        }

        string _promptPaymentSavingsAmount;
        public string PromptPaymentSavingsAmount
        {
            get => _promptPaymentSavingsAmount;
            set
            {
                _promptPaymentSavingsAmount = value;
                RaisePropertyChanged(() => PromptPaymentSavingsAmount);
            }
        }

        string _amountDueBeforeDueDateTitle;
        public string AmountDueBeforeDueDateTitle
        {
            get => _amountDueBeforeDueDateTitle;
            set
            {
                _amountDueBeforeDueDateTitle = value;
                RaisePropertyChanged(() => AmountDueBeforeDueDateTitle);
            }
        }

        string _amountDueBeforeDueDate;
        public string AmountDueBeforeDueDate
        {
            get => _amountDueBeforeDueDate;
            set
            {
                _amountDueBeforeDueDate = value;
                RaisePropertyChanged(() => AmountDueBeforeDueDate);
            }
        }

        string _amountDueAfterDueDateTitle;
        public string AmountDueAfterDueDateTitle
        {
            get => _amountDueAfterDueDateTitle;
            set
            {
                _amountDueAfterDueDateTitle = value;
                RaisePropertyChanged(() => AmountDueAfterDueDateTitle);
            }
        }

        string _amountDueAfterDueDate;
        public string AmountDueAfterDueDate
        {
            get => _amountDueAfterDueDate;
            set
            {
                _amountDueAfterDueDate = value;
                RaisePropertyChanged(() => AmountDueAfterDueDate);
            }
        }

        BillBreakdownProductViewModel[] _items;
        public BillBreakdownProductViewModel[] Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        bool _displaySeparator;
        public bool DisplaySeparator
        {
            get => _displaySeparator;
            set
            {
                _displaySeparator = value;
                RaisePropertyChanged(() => DisplaySeparator);
            }
        }

        bool _showPdfBillNotReadyMessage;
        public bool ShowPdfBillNotReadyMessage
        {
            get => _showPdfBillNotReadyMessage;
            set
            {
                _showPdfBillNotReadyMessage = value;
                RaisePropertyChanged(() => ShowPdfBillNotReadyMessage);
            }
        }
        public string PdfBillNotReadyMessage => _localizableStringsService
            .GetStringForKey(@"PdfBillNotReadyMessage");

        bool _hasPromptPaymentDiscount;
        public bool HasPromptPaymentDiscount
        {
            get => _hasPromptPaymentDiscount;
            set
            {
                _hasPromptPaymentDiscount = value;
                RaisePropertyChanged(() => HasPromptPaymentDiscount);
            }
        }

        /// <summary>
        /// Maps a dashboard balance onto the bound properties. A null balance leaves every property
        /// as it was.
        /// </summary>
        public void SetData(Models.WebResponses.Dashboard.Balance balance)
        {
            if (balance != null)
            {
                // A missing issue date gives an empty value, though the setter still adds the
                // label. Otherwise the date goes through ToNewZealandStandardTime and is formatted
                // as day/month/four-digit year.
                BillIssuedDateText = balance.BillIssueDate != null ? balance.BillIssueDate.Value.ToNewZealandStandardTime().ToString("dd/MM/yyyy") : string.Empty;
                // An empty link and the string form of Guid.Empty both count as no PDF. The link
                // is cleared and the not-ready message is shown instead.
                if (string.IsNullOrEmpty(balance.BillPdfLink) || balance.BillPdfLink == Guid.Empty.ToString())
                {
                    BillPdfLink = null;
                    ShowPdfBillNotReadyMessage = true;
                }
                else
                {
                    // The returned identifier is inserted into the ViewBillPdfUrl format string to
                    // build the full address the web view opens.
                    BillPdfLink = string.Format(StringConstants.Web.ViewBillPdfUrl, balance.BillPdfLink);
                    ShowPdfBillNotReadyMessage = false;
                }

                // When Products is null, Items keeps whatever an earlier call set.
                if (balance.Products != null)
                {
                    var products = new List<BillBreakdownProductViewModel>();
                    foreach (var product in balance.Products)
                    {
                        // Each product row is built through the MvvmCross IoC container so its
                        // constructor dependencies are injected, then filled from its product.
                        // Rows keep the order of balance.Products.
                        var viewModel = Mvx.IoCProvider.IoCConstruct<BillBreakdownProductViewModel>();
                        viewModel.SetData(product);
                        products.Add(viewModel);
                    }
                    Items = products.ToArray();
                }

                // A null flag is treated as no discount.
                HasPromptPaymentDiscount = balance.HasPromptPaymentDiscount == null ? false : balance.HasPromptPaymentDiscount.Value;

                // All four discount-related texts are cleared first, so a balance without a
                // discount block shows no values from an earlier call. The after-due-date pair
                // defaults to the balance total instead. An empty TotalAmountText falls back to
                // the localized BillBreakdownTotalAfterDateTitle, and a null Amount gives an empty
                // string.
                PromptPaymentSavingsAmountTitle = string.Empty;
                PromptPaymentSavingsAmount = string.Empty;
                AmountDueBeforeDueDateTitle = string.Empty;
                AmountDueBeforeDueDate = string.Empty;
                AmountDueAfterDueDateTitle = string.IsNullOrEmpty(balance.TotalAmountText) ? _localizableStringsService.GetStringForKey("BillBreakdownTotalAfterDateTitle") : balance.TotalAmountText;
                AmountDueAfterDueDate = balance.Amount == null ? string.Empty : balance.Amount.Value.ToCurrencyString();

                // When a discount block is present, its texts and amounts replace the defaults,
                // including the after-due-date pair. Here a null amount or empty text becomes an
                // empty string rather than falling back. The savings amount goes through
                // ToNegativeDecimal before currency formatting.
                if (balance.PromptPaymentDiscount != null)
                {
                    PromptPaymentSavingsAmountTitle = string.IsNullOrEmpty(balance.PromptPaymentDiscount.PromptPaymentDiscountText) ? string.Empty
                        : balance.PromptPaymentDiscount.PromptPaymentDiscountText;
                    PromptPaymentSavingsAmount = balance.PromptPaymentDiscount.PromptPaymentSavingsAmount == null ? string.Empty
                        : balance.PromptPaymentDiscount.PromptPaymentSavingsAmount.Value.ToNegativeDecimal().ToCurrencyString();

                    AmountDueBeforeDueDateTitle = string.IsNullOrEmpty(balance.PromptPaymentDiscount.TotalBeforeDueDateText) ? string.Empty
                        : balance.PromptPaymentDiscount.TotalBeforeDueDateText;
                    AmountDueBeforeDueDate = balance.PromptPaymentDiscount.AmountDueBeforeDueDate == null ? string.Empty
                        : balance.PromptPaymentDiscount.AmountDueBeforeDueDate.Value.ToCurrencyString();

                    AmountDueAfterDueDateTitle = string.IsNullOrEmpty(balance.PromptPaymentDiscount.TotalAfterDueDateText) ? string.Empty
                        : balance.PromptPaymentDiscount.TotalAfterDueDateText;
                    AmountDueAfterDueDate = balance.PromptPaymentDiscount.AmountDueAfterDueDate == null ? string.Empty
                        : balance.PromptPaymentDiscount.AmountDueAfterDueDate.Value.ToCurrencyString();
                }
            }
        }

        /// <summary>
        /// Only the navigation service gets a null check. The strings service is stored as given,
        /// and the property getters and setters call it directly.
        /// </summary>
        public BillBreakdownViewModel(
            ILocalizableStringsService localizableStringService,
            IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        // MARK: - Event Handlers

        void ViewBillButtonOnTapped() => _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(new AuthenticatedWebViewModelParameter
        {
            UrlString = BillPdfLink,
            Title = _localizableStringsService.GetStringForKey("PdfBillScreenTitle"),
            WebViewType = Models.WebViewType.PDF,
            RefreshOnExit = false
        }, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
    }
}
