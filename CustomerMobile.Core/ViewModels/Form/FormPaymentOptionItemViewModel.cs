/*
 * A fixed payment option whose display string Value also drives a numeric ValueDecimal. Setting
 * Value strips '$' and ',' and parses the rest with New Zealand English number rules. The parsed
 * number is what the options list returns when this option is selected.
 */
using System.Globalization;
using CustomerMobile.Core.ViewModels.Form.Interfaces;

namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormPaymentOptionItemViewModel : FormSectionItemViewModel, IFormPaymentOption
    {
        private string _subText;
        private string _title;
        private bool _isSelected;
        private bool _entryIsVisible;
        private decimal _valueDecimal;
        private string _value;


        public string SubText
        {
            get
            {
                return _subText;
            }
            set
            {
                _subText = value;
                RaisePropertyChanged(() => SubText);
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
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

        /// <summary>
        /// This is false, so selecting this option never reveals an entry field.
        /// </summary>
        public bool HasEntry => false;

        public bool EntryIsVisible
        {
            get => _entryIsVisible;
            set
            {
                _entryIsVisible = value;
                RaisePropertyChanged(() => EntryIsVisible);
            }
        }

        public decimal ValueDecimal
        {
            get => _valueDecimal;
            set
            {
                _valueDecimal = value;
                RaisePropertyChanged(() => ValueDecimal);
            }
        }

        public string Value
        {
            get => _value;
            set
            {
                _value = value;
                // The string is stored and announced before it is parsed, so the displayed text is
                // kept even when it cannot be parsed.
                RaisePropertyChanged(() => Value);
                var sanitisedString = value.Replace("$", string.Empty);
                sanitisedString = sanitisedString.Replace(",", string.Empty);
                // For example, "$1,234.50" becomes "1234.50" and parses to 1234.50. Empty or
                // whitespace-only text resets the number to zero.
                if (!string.IsNullOrWhiteSpace(sanitisedString))
                {
                    // If parsing fails, as it would for "abc", ValueDecimal keeps its previous
                    // value instead of dropping to zero.
                    if (decimal.TryParse(sanitisedString, NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-NZ"), out var convertedVal))
                    {
                        ValueDecimal = convertedVal;
                    }
                }
                else
                {
                    ValueDecimal = decimal.Zero;
                }
            }
        }
    }
}
