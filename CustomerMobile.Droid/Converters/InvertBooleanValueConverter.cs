using System;
using System.Globalization;
using MvvmCross.Converters;

namespace CustomerMobile.Droid.Converters
{
    /// <summary>
    /// Value converter to convert a boolean to its inverted state
    /// </summary>
    public class InvertBooleanValueConverter : MvxValueConverter<bool, bool>
    {
        /// <summary>
        /// Only Convert is overridden. True binds as false and false as true.
        /// </summary>
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
    }
}
