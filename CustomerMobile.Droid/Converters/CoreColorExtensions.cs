using Android.Graphics;
using CustomerMobile.Core.Models;

namespace CustomerMobile.Droid.Converters
{
    /// <summary>
    /// Extension to convert a CoreColor into a native one, through CoreColorConverter
    /// </summary>
    public static class CoreColorExtensions
    {
        /// <summary>
        /// Adds no logic of its own; the result is whatever CoreColorConverter returns.
        /// </summary>
        public static Color GetColor(this CoreColor color)
        {
            return CoreColorConverter.GetColor(color);
        }
    }
}
