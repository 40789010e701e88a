/*
 * The list of What's New notifications from the notifications field, plus an error message that
 * JSON never fills.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.WhatsNew
{
    public class WhatsNewWebResponse
    {
        [JsonProperty("notifications")]
        public WhatsNewFeature[] Features { get; set; }

        [JsonIgnore]
        public string ErrorMessage { get; set; }
    }
}
