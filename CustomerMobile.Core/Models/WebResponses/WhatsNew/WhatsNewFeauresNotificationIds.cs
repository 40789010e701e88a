/*
 * Wraps notification ids as an ids array, which forms the body of the What's New PATCH request.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.WhatsNew
{
    public class WhatsNewFeauresNotificationIds
    {
        [JsonProperty("ids")]
        public int[] Ids { get; set; }
    }
}
