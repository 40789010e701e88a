using Android.Graphics;
using CustomerMobile.Core.Models;

namespace CustomerMobile.Droid.Converters
{
    /// <summary>
    /// Static class to assist with converting CoreColors into Native ones
    /// </summary>
    public class CoreColorConverter
    {
        public static Color GetColor(CoreColor color)
        {
            // A null CoreColor gives white.
            Color colorResult = Color.White;
            if (color != null)
            {
                 // Each component is narrowed to a byte, so only 0 to 255 keeps its value.
                 colorResult= new Color((byte)color.Red, (byte)color.Green, (byte)color.Blue, (byte)color.Alpha);
            }

            return colorResult;
        }
    }
}
