/*
 * Wraps one account for a selectable row in an account switcher list: SetData copies display text
 * from an AccountV2 into bindable properties, uses the injected localized-strings service for the
 * account-number prefix, and clears the selection flag. Each setter raises a change notification
 * so that bound views refresh.
 */
using System;
using CustomerMobile.Core.Models.WebResponses.Account;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Dashboard
{
    public class AccountSwitcherItemViewModel : MvxViewModel
    {
        private ILocalizableStringsService _localizableStringService;
        private string _title;
        private string _subTitle;
        private bool _isSelected;
        private string _category;

        /// <summary>
        /// Holds the account last passed to SetData, which is the only code that sets it.
        /// </summary>
        public AccountV2 Account { get; private set; }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string SubTitle
        {
            get => _subTitle;
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public string Category
        {
            get => _category;
            set
            {
                _category = value;
                RaisePropertyChanged(() => Category);
            }
        }

        public AccountSwitcherItemViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringService = localizableStringsService;
        }

        public void SetData(AccountV2 account)
        {
            Account = account;
            // The nickname wins unless it is null, empty or whitespace; for example, a nickname of
            // "   " falls back to AccountName.
            Title = !string.IsNullOrWhiteSpace(account.AccountNickName) ? account.AccountNickName : account.AccountName;
            // The result is the localized prefix, a space and the number; with no AccountNumber,
            // the text is the prefix followed by a trailing space.
            SubTitle = String.Format("{0} {1}", _localizableStringService.GetStringForKey("AccountSwitcherAccountNumberPrefix"),
                                                    account.AccountNumber.HasValue ? account.AccountNumber.Value.ToString() : string.Empty);
            Category = account.Category;
            // Every call to SetData resets the row to unselected.
            IsSelected = false;
        }
    }
}
