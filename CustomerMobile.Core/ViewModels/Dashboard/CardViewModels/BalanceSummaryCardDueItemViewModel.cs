/*
 * Turns one Balance record from the dashboard response into the flags and display strings for a
 * single due row on the balance summary card. SetData is the only thing that fills the properties.
 * It derives the flags first, because OverdueTitle depends on IsReinstatePpd, and then builds the
 * titles and amounts. Every label comes from the localized strings service passed to the
 * constructor. The card view model creates one instance for each qualifying balance through the
 * IoC container and calls SetData straight after construction.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard.CardViewModels
{
    public class BalanceSummaryCardDueItemViewModel : MvxViewModel 
    {
        /// <summary>
        /// Injected through the constructor and used by SetData for every title, so it must be
        /// non-null before SetData runs.
        /// </summary>
        private ILocalizableStringsService _localizableStringService;
        private bool _isReinstatePpd;
        private bool _isOverDue;
        private string _overdueTitle;
        private string _accountDueTitle;
        private string _accountDueAmount;
        private string _includesSavingsTitle;
        private string _includesSavingsAmount;
        private bool _hasPromptPaymentDiscount;

        public bool IsReinstatePpd
        {
            get
            {
                return _isReinstatePpd;
            }
            set
            {
                _isReinstatePpd = value;
                RaisePropertyChanged(() => IsReinstatePpd);
            }
        }

        public bool IsOverDue
        {
            get
            {
                return _isOverDue;
            }
            set
            {
                _isOverDue = value;
                RaisePropertyChanged(() => IsOverDue);
            }
        }

        public string OverdueTitle
        {
            get
            {
                return _overdueTitle;
            }
            set
            {
                _overdueTitle = value;
                RaisePropertyChanged(() => OverdueTitle);
            }
        }

        public string AccountDueTitle
        {
            get
            {
                return _accountDueTitle;
            }
            set
            {
                _accountDueTitle = value;
                RaisePropertyChanged(() => AccountDueTitle);
            }
        }

        public string AccountDueAmount
        {
            get
            {
                return _accountDueAmount;
            }

            set
            {
                _accountDueAmount = value;
                RaisePropertyChanged(() => AccountDueAmount);
            }
        }

        public string IncludesSavingsTitle
        {
            get
            {
                return _includesSavingsTitle;
            }

            set
            {
                _includesSavingsTitle = value;
                RaisePropertyChanged(() => IncludesSavingsTitle);
            }
        }

        public string IncludesSavingsAmount
        {
            get
            {
                return _includesSavingsAmount;
            }

            set
            {
                _includesSavingsAmount = value;
            }
        }

        public bool HasPromptPaymentDiscount
        {
            get
            {
                return _hasPromptPaymentDiscount;
            }

            set
            {
                _hasPromptPaymentDiscount = value;
                RaisePropertyChanged(() => HasPromptPaymentDiscount);
            }
        }

        /// <summary>
        /// balance must be non-null, since every line dereferences it. Nullable flags default to
        /// false, and a missing due date or amount produces an empty string rather than a
        /// placeholder.
        /// </summary>
        public void SetData(Balance balance)
        {
            // True only when a reinstate minimum is present and strictly positive, so null or 0
            // leaves it false. It is set before OverdueTitle because that title reads it.
            IsReinstatePpd = balance.MinimumPaymentForPPDReinstate != null && balance.MinimumPaymentForPPDReinstate > 0;
            HasPromptPaymentDiscount = balance.HasPromptPaymentDiscount ?? false;
            IsOverDue = balance.IsOverdue ?? false;
            // Uses the lower-case overdue label when a prompt payment discount can be reinstated,
            // and the upper-case one otherwise.
            OverdueTitle = IsReinstatePpd ? _localizableStringService.GetStringForKey("OverdueLowerCase") : _localizableStringService.GetStringForKey("OverdueUpperCase");

            // The date is converted with ToNewZealandStandardTime, formatted as dd/MM/yyyy and
            // placed after the localized AccountDue label with a single space between them.
            AccountDueTitle = balance.DueDate != null ? $"{_localizableStringService.GetStringForKey("AccountDue")} {balance.DueDate.Value.ToNewZealandStandardTime().ToString("dd/MM/yyyy")}" : string.Empty;
            AccountDueAmount = balance.Amount != null ? balance.Amount.Value.ToCurrencyString() : string.Empty;

            // This is the default savings title. It is replaced below whenever the response
            // carries a PromptPaymentDiscount object, and becomes empty if that object's text is
            // null or empty.
            IncludesSavingsTitle = _localizableStringService.GetStringForKey("IncludesPromptPaymentSavings");

            if (balance.PromptPaymentDiscount != null)
            {
                IncludesSavingsTitle = string.IsNullOrEmpty(balance.PromptPaymentDiscount.IncludesPromptPaymentSavingsText) ? string.Empty : balance.PromptPaymentDiscount.IncludesPromptPaymentSavingsText;
                // When there is no PromptPaymentDiscount this amount is left unassigned. When the
                // object exists but has no amount, it becomes an empty string.
                IncludesSavingsAmount = balance.PromptPaymentDiscount.PromptPaymentSavingsAmount == null ? string.Empty : balance.PromptPaymentDiscount.PromptPaymentSavingsAmount.Value.ToCurrencyString();
            }
        }

        /// <summary>
        /// The card creates this through IoCConstruct, which resolves the strings service from the
        /// container.
        /// </summary>
        public BalanceSummaryCardDueItemViewModel(ILocalizableStringsService localizableStringService)
        {
            _localizableStringService = localizableStringService;
        }
    }
}
