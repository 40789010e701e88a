/*
 * Binding converter that turns a boxed decimal into an en-NZ currency string via ToCurrencyString,
 * and returns null for null or for any value that is not a decimal.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace CustomerMobile.Core.Utilities
{
    public class DecimalToCurrencyStringValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || !(value is decimal?))
                return null;

            var number = value as decimal?;
            return number.HasValue ? number.Value.ToCurrencyString() : null;
        }
    }
}
