/*
 * Deserialises a JSON object whose "settings" array holds notification settings.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Settings
{
    public class UserNotificationSettings
    {
        [JsonProperty("settings")]
        public NotificationSetting[] Settings { get; set; }
    }
}
