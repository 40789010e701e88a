/*
 * Bus message asking subscribers to open a screen named by a push notification, optionally for one
 * account. The static helper resolves the authentication service and the messenger from the IoC
 * container, then publishes only while a user is logged in.
 */
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.Messages
{
    public class NavigateFromPushNotificationMessage : MvxMessage
    {
        public NavigateFromPushNotificationMessage(object sender) : base(sender) { }

        /// <summary>
        /// When no user is logged in, nothing is published, so the notification's target is dropped
        /// rather than queued.
        /// </summary>
        public static void OpenScreenIfAuthenticated(string screenName, string accountNumber, object sender) 
        {
            var authenticationService = Mvx.IoCProvider.Resolve<IAuthenticationService>();
            var messageBus = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            if (authenticationService.IsLoggedIn())
                messageBus.Publish(new NavigateFromPushNotificationMessage(sender) {ScreenName = screenName, AccountNumber = accountNumber});

        }

        public string AccountNumber { get; set; }
        public string ScreenName { get; set; }
    }
}
