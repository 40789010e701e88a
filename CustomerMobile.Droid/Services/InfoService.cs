/*
 * Reads the installed package's version code and version name from the package manager on each
 * property access. Nothing is cached.
 */
using Android.App;
using Android.Content.PM;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Droid.Services
{
    public class InfoService : IInfoService
    {
        public string AppVersionCode
        {
            get
            {
                var context = Application.Context;
                var info = context.PackageManager.GetPackageInfo(context.PackageName, 0);
                // VersionCode is the integer build number, returned as its decimal string.
                return info.VersionCode.ToString();
            }
        }

        public string AppVersionString
        {
            get
            {
                var context = Application.Context;
                var info = context.PackageManager.GetPackageInfo(context.PackageName, 0);
                return info.VersionName;
            }
        }
    }
}
