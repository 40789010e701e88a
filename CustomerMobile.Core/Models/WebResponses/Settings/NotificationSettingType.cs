/*
 * Notification setting kinds, with Unknown as the default value 0.
 */
namespace CustomerMobile.Core.Models.WebResponses.Settings {
    public enum NotificationSettingType { Unknown, Reminder, Outages }
}
