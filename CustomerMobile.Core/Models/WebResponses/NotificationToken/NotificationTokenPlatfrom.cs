/*
 * Platforms for a notification token; IPushNotificationService.PostNotificationToken takes one of
 * these.
 */
namespace CustomerMobile.Core.Models.WebResponses.NotificationToken
{
    public enum NotificationTokenPlatfrom
    {
        IOS,
        Android
    }
}
