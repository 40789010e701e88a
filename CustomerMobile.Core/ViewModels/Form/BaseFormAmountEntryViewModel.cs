/*
 * Keeps a typed dollar amount as text plus a parsed decimal. The setter strips '$', treats a comma
 * as the decimal point under comma-decimal cultures, stores only digits with up to two decimals,
 * then notifies the view and revalidates.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace CustomerMobile.Core.ViewModels.Form
{
    public class BaseFormAmountEntryViewModel : FormSectionItemViewModel
    {
        private string _entryValue;

        public decimal EntryDecimal { get; private set; }

        public string EntryValue
        {
            get => string.Format(new CultureInfo("en-NZ"), "${0}", _entryValue);

            set
            {
                var sanitizedValue = value.Replace("$", string.Empty);
                if (CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator == ",")
                {
                    sanitizedValue = sanitizedValue.Replace(",", ".");
                }

                // Example: '12,5' in a comma culture becomes '12.5', matches, and sets
                // EntryDecimal to 12.5; '12.345' fails, so the previous text and decimal are kept.
                // Empty text matches and resets the decimal to zero.
                if (Regex.IsMatch(sanitizedValue, @"^[0-9]*\.?[0-9]{0,2}$"))
                {
                    _entryValue = sanitizedValue;
                    if (!string.IsNullOrWhiteSpace(_entryValue))
                    {

                        if (decimal.TryParse(_entryValue, System.Globalization.NumberStyles.Number, CultureInfo.CreateSpecificCulture("en-NZ"), out decimal result))
                        {
                            EntryDecimal = result;
                        }
                    }
                    else
                    {
                        EntryDecimal = decimal.Zero;
                    }
                }

                RaisePropertyChanged(() => EntryValue);
                ValidatingViewModel?.ValidateFields();
            }
        }
    }
}
