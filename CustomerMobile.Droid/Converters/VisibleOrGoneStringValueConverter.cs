using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Converters;

namespace CustomerMobile.Droid.Converters
{
    /// <summary>
    /// Value converter for determining whether a view should be seen or gone
    /// when the value is a string.
    /// </summary>
    public class VisibleOrGoneStringValueConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, empty or whitespace-only text collapses the view to Gone. Any other text shows
            // it.
            return !string.IsNullOrWhiteSpace(value) ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
