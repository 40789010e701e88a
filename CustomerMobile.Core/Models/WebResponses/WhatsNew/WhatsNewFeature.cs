/*
 * One What's New notification: its title, content and picture URI, a numeric id, and an optional
 * minimum version held as a decimal. ErrorMessage is excluded from JSON, so only code sets it.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.WhatsNew
{
    public class WhatsNewFeature
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("pictureUri")]
        public string PictureUri { get; set; }

        [JsonProperty("notificationID")]
        public int NotificationID { get; set; }

        [JsonProperty("NotificationMinimumVersion")]
        public decimal? NotificationMinimumVersion { get; set; }

        [JsonIgnore]
        public string ErrorMessage { get; set; }
    }
}
