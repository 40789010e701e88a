/*
 * Body posted with a push notification token, holding the user agent string, the platform and the
 * token itself.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.NotificationToken
{
    public class PostNotificationTokenRequest
    {
        [JsonProperty("userAgentString")]
        public string UserAgentString { get; set; }

        [JsonProperty("platform")]
        public NotificationTokenPlatfrom Platform { get; set; }

        [JsonProperty("notificationToken")]
        public string NotificationToken { get; set; }
    }
}
