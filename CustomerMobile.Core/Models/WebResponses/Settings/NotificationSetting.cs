/*
 * Maps one notification setting from JSON. Every flag is nullable, so a field that is absent stays
 * null instead of becoming false. The raw notificationType text is also exposed as a
 * NotificationSettingType enum through a property that JSON ignores.
 */
using System;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Settings
{
    public class NotificationSetting
    {
        [JsonProperty("canSetNotification")]
        public bool? CanSetNotification { get; set; }

        [JsonProperty("notify")]
        public bool? Notify { get; set; }

        [JsonProperty("sendSMS")]
        public bool? SendSMS { get; set; }

        [JsonProperty("sendPushNotification")]
        public bool? SendPushNotification { get; set; }

        [JsonProperty("notificationType")]
        public string NotificationSettingTypeString { get; set; }

        [JsonIgnore]
        public NotificationSettingType NotificationSettingType
        {
            get
            {
                // The comparison ignores case, so "REMINDER" and "reminder" both give Reminder.
                // Null, empty or any other text gives Unknown.
                if (string.Equals(NotificationSettingTypeString, "reminder", StringComparison.OrdinalIgnoreCase))
                {
                    return NotificationSettingType.Reminder;
                }
                else if (string.Equals(NotificationSettingTypeString, "outages", StringComparison.OrdinalIgnoreCase))
                {
                    return NotificationSettingType.Outages;
                }
                else
                {
                    return NotificationSettingType.Unknown;
                }
            }
            // Only the class itself can use this setter. It writes the capitalised form: setting
            // Reminder stores "Reminder", which the getter reads back as Reminder. Unknown, or any
            // other value, sets the string to null.
            private set
            {
                switch (value)
                {
                    case NotificationSettingType.Reminder:
                        NotificationSettingTypeString = "Reminder";
                        break;
                    case NotificationSettingType.Outages:
                        NotificationSettingTypeString = "Outages";
                        break;

                    default:
                        NotificationSettingTypeString = null;
                        break;
                }
            }

        }
    }
}
