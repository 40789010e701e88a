// Stand-in for Android.Content.PM (Mono.Android): PackageManager / PackageInfo and the enums used in [Activity] attributes.
using System;

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        Density = 0x1000,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    [Flags]
    public enum PackageInfoFlags
    {
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; } = "1.0";
        public int VersionCode { get; set; } = 1;
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Ignores packageName and flags and never throws, where Android throws
        /// NameNotFoundException for a package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var version = Android.App.ActivityThread.AppAssembly?.GetName().Version;
            return new PackageInfo
            {
                VersionName = version != null ? $"{version.Major}.{version.Minor}" : "1.0",
                VersionCode = version != null ? Math.Max(1, version.Build) : 1,
            };
        }
    }
}
