// Stand-in for Android.OS (Mono.Android): Build.VERSION (API 33), Handler (Post runs at once, PostDelayed on
// the thread pool), Environment folders under ActivityThread.DataDirectory, StrictMode and IBinder.
using System;
using System.Threading.Tasks;
using Android.App;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
        Tiramisu = 33,
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    public class Handler : Java.Lang.Object
    {
        /// <summary>
        /// Android queues the action on the handler's looper thread; here it runs on the caller's
        /// thread before Post returns.
        /// </summary>
        public bool Post(Action action)
        {
            action();
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, delayMillis))).ContinueWith(_ => action());
            return true;
        }

    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
        public const string DirectoryPictures = "Pictures";

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(ActivityThread.DataPath("external"));
    }

    public sealed class StrictMode : Java.Lang.Object
    {
        public static void SetVmPolicy(VmPolicy policy) { }

        public sealed class VmPolicy : Java.Lang.Object
        {
            public sealed class Builder : Java.Lang.Object
            {
                public VmPolicy Build() => new VmPolicy();
            }
        }
    }

    public interface IBinder
    {
    }
}
