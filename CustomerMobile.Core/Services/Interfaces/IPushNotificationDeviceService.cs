/*
 * Device-side push contract: a permission check and request, a redirect to the OS settings, the
 * user agent, cleanup on logout and the app icon badge number.
 */
namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IPushNotificationDeviceService
    {
        bool IsPushNotificationPermissionsGranted();
        void RequestRemotePushNotificationPermissions();
        void RedirectToOSPushNotificationSettingsScreen();
        string GetUserAgentString();
        void CleanUpPushNotificationsStorageOnLogout();
        void SetAppIconBadgeNumber(int number);
    }
}
