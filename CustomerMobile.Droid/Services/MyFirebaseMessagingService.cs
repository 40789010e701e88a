using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using AndroidX.Core.App;
using AndroidX.Core.Content.Resources;
using CustomerMobile.Core.Messages;
using CustomerMobile.Droid.Views;
using Firebase.Messaging;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Droid.Services
{
    /// <summary>
    /// Exported with the MESSAGING_EVENT filter so Firebase can deliver incoming messages to this
    /// service.
    /// </summary>
    [Service(Exported = true)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
	public class MyFirebaseMessagingService : FirebaseMessagingService
	{
		public const string PushNotificationNavigateToScreenKey = "PushNotificationNavigateToScreenKey";
		public const string PushNotificationNavigateToScreenAccountNumberKey = "PushNotificationNavigateToScreenAccountNumberKey";
		public static string PushNotificationNavigationScreenName { get; set; }
		public static string PushNotificationNavigationAccountNumber { get; set; }
		public const string PushNotificationDefaultChannelId = "nz.co.pelbedor.PushNotificationDefaultChannelId";

		public override void OnMessageReceived(RemoteMessage message)
		{
			if (message != null && message.Data != null)
			{
				string messageTitle = string.Empty;
				// TryGetValue sets the out value to null when the key is absent, so each of these
				// strings may be null rather than empty.
				message.Data.TryGetValue("title", out messageTitle);

				string messageJSONBody = string.Empty;
				message.Data.TryGetValue("message", out messageJSONBody);

				string screenName = string.Empty;
				message.Data.TryGetValue("screenName", out screenName);

				string accountNumber = string.Empty;
				message.Data.TryGetValue("accountNo", out accountNumber);

				//action is an optional param and can be used to show a button text in the notification
				string action = string.Empty;
				message.Data.TryGetValue("action", out action);

				if (string.IsNullOrWhiteSpace(screenName))
				{
					//navigate to dashboard screen if screenName is not included in JSON
					screenName = "PushNotificationNavigationDashboard";
				}

				// A message with neither a title nor a body shows no notification, but it still
				// triggers the message count refresh below.
				if (!string.IsNullOrEmpty(messageTitle) || !string.IsNullOrEmpty(messageJSONBody))
				{
					SendNotification(messageTitle, messageJSONBody, screenName, accountNumber, action);
				}
			}

			//post event for message count badge on dashboard
			try
			{
				// Skipped when the messenger is not registered because MvvmCross setup has not run
				// in this process.
				if (Mvx.IoCProvider.CanResolve<IMvxMessenger>())
				{
					Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new RefreshMessageCentreSummaryFromAPIMessage(this));
				}
			}
			catch (NullReferenceException) { }
		}


		/// <summary>
		/// Create the notification UI, the process after push has been received
		/// </summary>
		/// <param name="messageTitle">the title in the message obj</param>
		/// <param name="messageBody">the body in the message obj</param>
		/// <param name="screenName">the screen to navigate to in app, on tapping the push notification</param>
		/// <param name="action">optional param for the button label to show in the notification</param>
		public void SendNotification(string messageTitle, string messageBody, string screenName, string accountNumber, string action = null)
		{
			// Tapping the notification opens LoginView, carrying the target screen and account
			// number as extras.
			var intent = new Intent(this, typeof(LoginView));
			intent.PutExtra(PushNotificationNavigateToScreenKey, screenName);
			intent.PutExtra(PushNotificationNavigateToScreenAccountNumberKey, accountNumber);
			intent.AddFlags(ActivityFlags.ClearTop);
			// Request code 0 with UpdateCurrent makes every notification share one PendingIntent.
			// Extras from the newest push replace those of earlier notifications still shown.
			PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.Mutable | PendingIntentFlags.UpdateCurrent);

			var notificationBuilder = new NotificationCompat.Builder(this, PushNotificationDefaultChannelId)
					 .SetSmallIcon(Resource.Mipmap.mbhc_launchicon_small)
					 .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.notifications))
					 .SetContentTitle(messageTitle)
					 .SetContentText(messageBody)
					 .SetAutoCancel(true)
					 .SetStyle(new NotificationCompat.BigTextStyle().BigText(messageBody))
					 .SetContentIntent(pendingIntent)
					 .SetDefaults((int)NotificationDefaults.All)
					 .SetPriority((int)NotificationImportance.High);

			if (!string.IsNullOrWhiteSpace(action))
			{
				//add the action will add a button to the notification
				notificationBuilder.AddAction(new NotificationCompat.Action(0,
					Android.Runtime.CharSequence.ArrayFromStringArray(new string[] { action }).First(), pendingIntent));
			}

			notificationBuilder.SetColor(ResourcesCompat.GetColor(this.Resources, Resource.Color.Accent, null));
			NotificationManager notificationManager = NotificationManager.FromContext(this);
			// Id 0 for every notification, so a new push replaces the one shown before instead of
			// adding another.
			notificationManager.Notify(0, notificationBuilder.Build());
		}
	}
}
