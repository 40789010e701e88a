// Stand-in for MvvmCross.Converters (MvvmCross 6.x) value converters.
using System;
using System.Globalization;

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value;
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => Convert((TFrom)value, targetType, parameter, culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => ConvertBack((TTo)value, targetType, parameter, culture);

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) => default;
        /// <summary>
        /// ConvertBack that is not overridden gives default(TFrom) in this stub, where MvvmCross
        /// throws NotImplementedException.
        /// </summary>
        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture) => default;
    }
}
