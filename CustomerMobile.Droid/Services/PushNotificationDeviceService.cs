/*
 * Handles the device side of push notifications: it checks the OS notification setting, opens the
 * app's settings page and registers the Firebase token with the backend. The push and
 * authentication services are resolved lazily from the container when a token is requested. Secure
 * storage comes through the constructor. The token is posted only for a logged-in user and only
 * when it differs from the stored one. It is stored only after a successful post, so a failed post
 * is attempted again on the next request. Also supplies the device's HTTP user agent, cached in a
 * static field.
 */
using System;
using Android.App;
using Android.Gms.Extensions;
using Android.Content;
using Android.OS;
using Android.Provider;
using AndroidX.Core.App;
using CustomerMobile.Core.Models.WebResponses.NotificationToken;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Droid.Helpers;
using Firebase.Messaging;
using Java.Lang;
using Java.Util.Logging;
using MvvmCross;
using Android.Net; //Namespace required for the Uri class

namespace CustomerMobile.Droid.Services
{
	public class PushNotificationDeviceService : IPushNotificationDeviceService
	{
		private IPushNotificationService _pushNotificationService;
		private IAuthenticationService _authenticationService;
		private ISecureStorageService _secureStorageService;

		public PushNotificationDeviceService(ISecureStorageService secureStorageService)
		{
			this._secureStorageService = secureStorageService;
		}
		/// <summary>
		/// Each service is looked up on first need and reused afterwards, instead of being resolved
		/// in the constructor.
		/// </summary>
		private void ResolveServicesIfNeeded()
		{
			if (_pushNotificationService == null)
			{
				_pushNotificationService = Mvx.IoCProvider.Resolve<IPushNotificationService>();
			}

			if (_authenticationService == null)
			{
				_authenticationService = Mvx.IoCProvider.Resolve<IAuthenticationService>();
			}
		}

		public bool IsPushNotificationPermissionsGranted()
		{
			return NotificationManagerCompat.From(Setup.Context).AreNotificationsEnabled();
		}

		public void RedirectToOSPushNotificationSettingsScreen()
		{
			// Opens this app's details page in system settings, where the user can turn
			// notifications back on.
			Setup.Context.StartActivity(new Intent("android.settings.APPLICATION_DETAILS_SETTINGS",
				Android.Net.Uri.Parse("package:" + Application.Context.PackageName)));
		}

		/// <summary>
		/// Being async void, it returns to the caller at the first await. Its completion and
		/// exceptions are not passed back to the caller.
		/// </summary>
		public async void RequestRemotePushNotificationPermissions()
		{
			ResolveServicesIfNeeded();

			// Fetches the current Firebase registration token. No permission prompt is shown here.
			var fireBaseToken = (await FirebaseMessaging.Instance.GetToken().AsAsync<Java.Lang.Object>()).ToString();

			//double check we don't have a token stored for current user before proceeding
			var storedFirebaseToken = this._secureStorageService.GetValue("Storage.AndroidFirebaseToken");

			// Logged-out users are skipped, so a token obtained before login is posted on a later
			// call made while logged in.
			var isLoggedIn = _authenticationService.IsLoggedIn();

			//ensure we're not sending token to api if its already been sent
			if ((string.IsNullOrWhiteSpace(storedFirebaseToken) || !fireBaseToken.Equals(storedFirebaseToken)) && isLoggedIn)
			{
				//send token to server when backend is available for use
				var successApiCall = await this._pushNotificationService.PostNotificationToken(NotificationTokenPlatfrom.Android, fireBaseToken);

				// Storing only on success keeps the comparison above from suppressing a retry
				// after a failed post.
				if (successApiCall)
				{
					_secureStorageService.Store("Storage.AndroidFirebaseToken", fireBaseToken);
				}
			}
		}

        public string GetUserAgentString()
        {
            if (CachedUserAgentString == null)
            {
                // Read once from the "http.agent" system property and shared by all instances
                // through the static field. A null result is read again on the next call.
                CachedUserAgentString = Java.Lang.JavaSystem.GetProperty("http.agent");
            }

            return CachedUserAgentString;
        }

        static string CachedUserAgentString;

		public void CleanUpPushNotificationsStorageOnLogout()
		{
		}

		public void SetAppIconBadgeNumber(int number)
		{
		}
	}
}
