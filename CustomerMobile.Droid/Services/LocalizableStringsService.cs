using Android.App;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Droid.Services
{
    public class LocalizableStringsService : ILocalizableStringsService
    {
        /// <summary>
        /// The Android string resource named by the key; a key with no string resource is returned as it is.
        /// </summary>
        public string GetStringForKey(string key)
        {
            var context = Application.Context;
            // GetIdentifier gives 0 when no string resource has that name, and in that case the
            // key itself is returned.
            var resourceId = context.Resources.GetIdentifier(key, "string", context.PackageName);
            return resourceId == 0 ? key : context.Resources.GetString(resourceId);
        }
    }
}
