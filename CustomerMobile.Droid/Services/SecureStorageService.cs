/*
 * Stores string values by key in the app's private shared preferences file. Each Store and Delete
 * is committed synchronously before it returns.
 */
using Android.App;
using Android.Content;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Droid.Services
{
    public class SecureStorageService : ISecureStorageService
    {
        private const string PreferencesName = "CustomerMobile.SecureStorage";

        /// <summary>
        /// Fetched on each use rather than kept; all three methods use the same named file.
        /// </summary>
        private ISharedPreferences Preferences => Application.Context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);

        public void Store(string key, string value)
        {
            var editor = Preferences.Edit();
            editor.PutString(key, value);
            // Commit writes at once, so a GetValue right after this sees the new value.
            editor.Commit();
        }

        public void Delete(string key)
        {
            var editor = Preferences.Edit();
            editor.Remove(key);
            editor.Commit();
        }

        /// <summary>
        /// The stored value, or null if the key has none (callers test for null or whitespace).
        /// </summary>
        public string GetValue(string key)
        {
            return Preferences.GetString(key, null);
        }
    }
}
