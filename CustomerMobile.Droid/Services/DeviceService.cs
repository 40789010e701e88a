/*
 * Returns the platform name and the device's Android ID, which is read from the system's secure
 * settings through the application context.
 */
using Android.App;
using Android.Provider;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Droid.Services
{
    public class DeviceService : IDeviceService
    {
        public string GetDeviceId()
        {
            return Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }

        public string GetPlatform()
        {
            return "android";
        }
    }
}
