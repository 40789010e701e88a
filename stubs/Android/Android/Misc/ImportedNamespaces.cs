// Namespaces of Mono.Android and AndroidX that the Droid imports without using a type from them; each holds one real
// type of that namespace so that the imports resolve.
namespace Android.InputMethodServices
{
    public class KeyboardView : Android.Views.View
    {
        public KeyboardView(Android.Content.Context context) : base(context) { }
    }
}

namespace Android.Text.Util
{
    public static class Linkify
    {
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
    public static class DrawableCompat
    {
    }
}

namespace AndroidX.Core.Content.Res
{
    public static class ConfigurationHelper
    {
    }
}

namespace Com.Viewpagerindicator
{
    // The indicator library's own Java package name, as its binding exposes it.
    public interface IPageIndicator
    {
    }
}
