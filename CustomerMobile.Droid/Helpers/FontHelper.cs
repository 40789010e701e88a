/*
 * Holds asset-relative paths to four font files as public static strings, which any code can
 * reassign.
 */
namespace CustomerMobile.Droid.Helpers
{
    public class FontHelper
    {
        public static string LightFontFile = "fonts/Rubrik-Light.otf";
        public static string RegularFontFile = "fonts/Rubrik-Regular.otf";
        public static string RegularItalicFontFile = "fonts/Rubrik-Italic.otf";
        public static string MediumFontFile = "fonts/Rubrik-Medium.otf";
    }
}
