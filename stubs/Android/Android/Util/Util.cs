// Stand-in for Android.Util (Mono.Android): DisplayMetrics of a common phone (1080x2220, density 2.625), IAttributeSet,
// TypedValue.ApplyDimension and Log (written to standard error).
using System;

namespace Android.Util
{
    public interface IAttributeSet
    {
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// A new instance starts with these fixed phone values; on Android a new DisplayMetrics
        /// holds zeros until it is filled in.
        /// </summary>
        public float Density { get; set; } = 2.625f;
        public float ScaledDensity { get; set; } = 2.625f;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2220;

        internal void SetTo(DisplayMetrics o)
        {
            Density = o.Density; ScaledDensity = o.ScaledDensity; WidthPixels = o.WidthPixels; HeightPixels = o.HeightPixels;
        }
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
        {
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.ScaledDensity,
            _ => value,
        };
    }

    public static class Log
    {
        static int Write(string level, string tag, string msg) { Console.Error.WriteLine($"{level}/{tag}: {msg}"); return 0; }
        public static int Error(string tag, string msg) => Write("E", tag, msg);
    }
}
