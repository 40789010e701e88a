using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross.Binding.Extensions;
using System.Text.RegularExpressions;

namespace CustomerMobile.Core.ViewModels.Form
{
    /// <summary>
    /// Four-field bank account entry (bank, branch, account, suffix). Each field keeps digits only,
    /// moves focus forward when full and back when emptied. A long paste is split across all four
    /// fields.
    /// </summary>
    public class FormBankAccountEntryViewModel : FormSectionItemViewModel
    {
        private readonly ILocalizableStringsService _localizableStringsService;

        private bool _isEditable;
        private string _bankValueText;
        private string _bankPlaceholderText;
        private string _branchValueText;
        private string _branchPlaceholderText;
        private string _accountValueText;
        private string _accountPlaceholderText;
        private string _suffixValueText;
        private string _suffixPlaceholderText;
        private bool _isPlaceholderTextFloating;

        private bool _bankValueHasFocus;
        private bool _branchValueHasFocus;
        private bool _accountValueHasFocus;
        private bool _suffixValueHasFocus;

        public FormBankAccountEntryViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;

            BankPlaceholderText = _localizableStringsService.GetStringForKey("DirectDebitBankPlaceholderShort");
            BranchPlaceholderText = _localizableStringsService.GetStringForKey("DirectDebitBranch");
            AccountPlaceholderText = _localizableStringsService.GetStringForKey("DirectDebitAccount");
            SuffixPlaceholderText = _localizableStringsService.GetStringForKey("DirectDebitSuffix");
        }

        /// <summary>
        /// Set to true if this form is for entering a bank account number.
        /// </summary>
        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                _isEditable = value;

                RaisePropertyChanged(() => IsEditable);
            }
        }

        /// <summary>
        /// Combined, formatted bank account number.
        /// </summary>
        public string BankAccountNumber
        {
            // Needs SuffixValueText to have been set, since its backing field starts null.
            // Example: bank "12", branch "3456", account "7890123" and suffix "4" give
            // "12-3456-7890123-004".
            get
            {
                // Always pad the suffix with leading '0's if there are less than 3 digits
                var formattedSuffix = SuffixValueText.PadLeft(3, '0');

                return $"{BankValueText}-{BranchValueText}-{AccountValueText}-{formattedSuffix}";
            }
        }

        /// <summary>
        /// Text in the bank field
        /// </summary>
        public string BankValueText
        {
            get
            {
                return _bankValueText;
            }
            set
            {
                // Stripped first so both the paste check and the length checks count digits only.
                string val = StripNonNumericCharacters(value);

                //Paste handling
                if (!HandlePaste(BankValueText, val))
                {
                    // Accepts the value if the field is not yet full or the new value is shorter
                    // than the maximum. Deleting from a full field therefore always works, while
                    // typing past the maximum is dropped.
                    if (BankValueText.Count() < NumberConstants.BankAccountConstants.BankValueMaxCharacterCount || val.Count() < NumberConstants.BankAccountConstants.BankValueMaxCharacterCount)
                    {
                        _bankValueText = val;
                    }

                    if (BankValueText.Count() >= NumberConstants.BankAccountConstants.BankValueMaxCharacterCount)
                    {
                        // Shift focus to the next field
                        BranchValueHasFocus = true;
                    }
                }

                // Raised even when the value was rejected, so the view falls back to the stored
                // text.
                RaisePropertyChanged(() => BankValueText);

                // Runs after every change, including rejected and pasted ones, so the owning form
                // can re-check its submit state.
                ValidatingViewModel?.ValidateFields();
            }
        }

        /// <summary>
        /// Text displayed in the empty bank field.
        /// </summary>
        public string BankPlaceholderText
        {
            get { return _bankPlaceholderText; }
            set
            {
                _bankPlaceholderText = value;

                RaisePropertyChanged(() => BankPlaceholderText);
            }
        }

        /// <summary>
        /// Text in the branch field
        /// </summary>
        public string BranchValueText
        {
            get
            {
                return _branchValueText;
            }

            set
            {
                string val = StripNonNumericCharacters(value);

                //Paste handling
                if (!HandlePaste(BranchValueText, val))
                {
                    if (BranchValueText.Count() < NumberConstants.BankAccountConstants.BranchValueMaxCharacterCount || val.Count() < NumberConstants.BankAccountConstants.BranchValueMaxCharacterCount)
                    {
                        _branchValueText = val;
                    }

                    //Handle a backspace to return to the bank.
                    if (BranchValueText.Count() == 0)
                    {
                        BankValueHasFocus = true;
                    }
                    else if (BranchValueText.Count() >= NumberConstants.BankAccountConstants.BranchValueMaxCharacterCount)
                    {
                        AccountValueHasFocus = true;
                    }
                }

                RaisePropertyChanged(() => BranchValueText);

                ValidatingViewModel?.ValidateFields();
            }
        }

        /// <summary>
        /// Text displayed in the empty branch field.
        /// </summary>
        public string BranchPlaceholderText
        {
            get { return _branchPlaceholderText; }
            set
            {
                _branchPlaceholderText = value;

                RaisePropertyChanged(() => BranchPlaceholderText);
            }
        }

        /// <summary>
        /// Text in the account field
        /// </summary>
        public string AccountValueText
        {
            get
            {
                return _accountValueText;
            }
            set
            {
                string val = StripNonNumericCharacters(value);

                //Paste handling
                if (!HandlePaste(AccountValueText, val))
                {
                    if (AccountValueText.Count() < NumberConstants.BankAccountConstants.AccountValueMaxCharacterCount || val.Count() < NumberConstants.BankAccountConstants.AccountValueMaxCharacterCount)
                    {
                        _accountValueText = val;
                    }

                    //Handle a backspace to return to the branch.
                    if (AccountValueText.Count() == 0)
                    {
                        BranchValueHasFocus = true;
                    }
                    else if (AccountValueText.Count() >= NumberConstants.BankAccountConstants.AccountValueMaxCharacterCount)
                    {
                        SuffixValueHasFocus = true;
                    }
                }

                RaisePropertyChanged(() => AccountValueText);

                ValidatingViewModel?.ValidateFields();
            }
        }

        /// <summary>
        /// Text displayed in the empty account field.
        /// </summary>
        public string AccountPlaceholderText
        {
            get { return _accountPlaceholderText; }
            set
            {
                _accountPlaceholderText = value;

                RaisePropertyChanged(() => AccountPlaceholderText);
            }
        }

        /// <summary>
        /// Text in the suffix field
        /// </summary>
        public string SuffixValueText {
            get
            {
                return _suffixValueText;
            }
            set
            {

                string val = StripNonNumericCharacters(value);

                //Paste handling
                if (!HandlePaste(SuffixValueText, val))
                {
                    if (SuffixValueText.Count() < NumberConstants.BankAccountConstants.SuffixValueMaxCharacterCount || value.Count() < NumberConstants.BankAccountConstants.SuffixValueMaxCharacterCount)
                    {
                        _suffixValueText = val;
                    }

                    //Handle a backspace to return to the account.
                    if (SuffixValueText.Count() == 0)
                    {
                        AccountValueHasFocus = true;
                    }
                    else if (SuffixValueText.Count() >= NumberConstants.BankAccountConstants.SuffixValueMaxCharacterCount)
                    {
                        // The suffix is the last field, so when full it releases focus instead of
                        // advancing.
                        SuffixValueHasFocus = false;
                    }
                }

                RaisePropertyChanged(() => SuffixValueText);

                ValidatingViewModel?.ValidateFields();
            }
        }

        /// <summary>
        /// Text displayed in the empty suffix field.
        /// </summary>
        public string SuffixPlaceholderText
        {
            get { return _suffixPlaceholderText; }
            set
            {
                _suffixPlaceholderText = value;

                RaisePropertyChanged(() => SuffixPlaceholderText);
            }
        }

        /// <summary>
        /// Indicates whether the placeholder text should animate to float at the top of the entry field.
        /// </summary>
        public bool IsPlaceholderTextFloating
        {
            get { return _isPlaceholderTextFloating; }
            set
            {
                _isPlaceholderTextFloating = value;

                RaisePropertyChanged(() => IsPlaceholderTextFloating);
            }
        }

        /// <summary>
        /// When this is set to true, the view will give focus to the bank entry field.
        /// This will immediately set itself back to false.
        /// </summary>
        public bool BankValueHasFocus
        {
            // As with the other focus flags, this reads false outside the change notification, so
            // the view must act on the notification itself.
            get
            {
                return _bankValueHasFocus;
            }
            set
            {
                _bankValueHasFocus = value;

                RaisePropertyChanged(() => BankValueHasFocus);

                // Immediately set this back to false so we do not continually force focus on the bank entry.
                _bankValueHasFocus = false;
            }
        }

        /// <summary>
        /// When this is set to true, the view will give focus to the branch entry field.
        /// This will immediately set itself back to false.
        /// </summary>
        public bool BranchValueHasFocus
        {
            get
            {
                return _branchValueHasFocus;
            }
            set
            {
                _branchValueHasFocus = value;

                RaisePropertyChanged(() => BranchValueHasFocus);

                // Immediately set this back to false so we do not continually force focus on the branch entry.
                _branchValueHasFocus = false;
            }
        }

        /// <summary>
        /// When this is set to true, the view will give focus to the account entry field.
        /// This will immediately set itself back to false.
        /// </summary>
        public bool AccountValueHasFocus
        {
            get
            {
                return _accountValueHasFocus;
            }
            set
            {
                _accountValueHasFocus = value;

                RaisePropertyChanged(() => AccountValueHasFocus);

                // Immediately set this back to false so we do not continually force focus on the account entry.
                _accountValueHasFocus = false;
            }
        }

        /// <summary>
        /// When this is set to true, the view will give focus to the suffix entry field.
        /// This will immediately set itself back to false.
        /// </summary>
        public bool SuffixValueHasFocus
        {
            get
            {
                return _suffixValueHasFocus;
            }
            set
            {
                _suffixValueHasFocus = value;

                RaisePropertyChanged(() => SuffixValueHasFocus);

                // Immediately set this back to false so we do not continually force focus on the suffix entry.
                _suffixValueHasFocus = false;
            }
        }

        /// <summary>
        /// This shows whether or not the placeholder text should be in its floating position.
        /// </summary>
        private void UpdatePlaceholderText()
        {
            IsPlaceholderTextFloating = !string.IsNullOrWhiteSpace(BankValueText) ||
                                        !string.IsNullOrWhiteSpace(BranchValueText) ||
                                        !string.IsNullOrWhiteSpace(AccountValueText) ||
                                        !string.IsNullOrWhiteSpace(SuffixValueText);
        }

        /// <summary>
        /// Makes sure the bank account doesn't allow pasting values longer than the max allowed.
        /// </summary>
        private bool HandlePaste(string oldValue, string newValue)
        {
            bool hasPasted = false;

            // Normalised so Equals below is never called on null.
            if (oldValue == null)
                oldValue = string.Empty;

            // Any digit string of 15 or more that differs from the field's current text counts as
            // a paste of a whole number. Shorter pastes go through the normal per-field path.
            if (newValue.Count() >= 15 && !oldValue.Equals(newValue))
            {
                hasPasted = true;
                if (newValue.Count() > NumberConstants.BankAccountConstants.BankAccountMaxCharacterCount)
                {
                    // Keeps the first 16 digits.
                    newValue = newValue.Remove(16);
                }

                // Fixed slices: digits 0-1 are the bank, 2-5 the branch, 6-12 the account and 13
                // onward the suffix. Example: "123456789012345" gives "12", "3456", "7890123" and
                // suffix "45", padded to "045" when shorter than the suffix maximum. Backing
                // fields are set directly, so the setters' length limits and focus moves do not
                // run.
                _bankValueText = newValue.Remove(2);
                _branchValueText = newValue.Remove(0, 2).Remove(4);
                _accountValueText = newValue.Remove(0, 6).Remove(7);
                var suffix = newValue.Remove(0, 13);
                if (suffix.Count() < NumberConstants.BankAccountConstants.SuffixValueMaxCharacterCount)
                {
                    suffix = suffix.PadLeft(3, '0');
                }
                _suffixValueText = suffix;

                //Update the property values.
                RaisePropertyChanged(() => BankValueText);
                RaisePropertyChanged(() => BranchValueText);
                RaisePropertyChanged(() => AccountValueText);
                RaisePropertyChanged(() => SuffixValueText);
            }

            // True tells the calling setter to skip its own length and focus handling.
            return hasPasted;
        }

        /// <summary>
        /// Strips out all non numeric characters from the string provided
        /// </summary>
        public string StripNonNumericCharacters(string textValue)
        {
            // Null or whitespace becomes empty, so a setter never stores null. Example: "12-3456 "
            // becomes "123456".
            if (string.IsNullOrWhiteSpace(textValue))
            {
                return string.Empty;
            }

            return Regex.Replace(textValue, @"[^0-9]", string.Empty);
        }
    }
}
