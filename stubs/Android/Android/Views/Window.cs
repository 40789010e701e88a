// Stand-in for Android.Views.Window, IWindowManager and Display (Mono.Android), and Android.Views.InputMethods'
// InputMethodManager (the soft keyboard: nothing to show here).
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        public Window(Context context) { }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public sealed class Display : Java.Lang.Object
    {
        static DisplayMetrics Metrics => Android.Content.Res.Resources.Instance.DisplayMetrics;

        public void GetMetrics(DisplayMetrics outMetrics) => outMetrics.SetTo(Metrics);
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
    }

    public enum ImeAction
    {
        Unspecified = 0,
        Done = 6,
    }

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Both calls return true and change nothing here, as there is no soft keyboard; on Android
        /// their result depends on the system.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;
        public bool ShowSoftInput(View view, ShowFlags flags) => true;
    }
}
