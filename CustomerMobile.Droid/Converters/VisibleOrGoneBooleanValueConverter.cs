using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Converters;

namespace CustomerMobile.Droid.Converters
{
    /// <summary>
    /// Value converter for determining whether a view should be seen or gone
    /// when the value is a boolean.
    /// </summary>
    public class VisibleOrGoneBooleanValueConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            // False gives Gone, which removes the view from layout rather than just hiding it.
            return value == false ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
