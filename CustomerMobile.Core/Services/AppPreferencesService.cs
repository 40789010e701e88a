/*
 * Wraps Xamarin.Essentials Preferences as string key-value storage; Get returns an empty string
 * for a missing key.
 */
using CustomerMobile.Core.Services.Interfaces;
using Xamarin.Essentials;

namespace CustomerMobile.Core.Services
{
	public class AppPreferencesService : IAppPreferencesService
	{
		public string Get(string key)
		{
			return Preferences.Get(key, "");
		}

		public void Set(string key, string value)
		{
			Preferences.Set(key, value);
		}
	}
}
