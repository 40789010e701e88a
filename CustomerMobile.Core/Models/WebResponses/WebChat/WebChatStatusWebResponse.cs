/*
 * Holds the chat availability flag, which is null when the available field is missing.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.WebChat
{
    public class WebChatStatusWebResponse
    {
        [JsonProperty("available")]
        public bool? IsChatAvailable { get; set; }
    }
}
