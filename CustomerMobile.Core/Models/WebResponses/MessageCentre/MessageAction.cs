/*
 * One action attached to a Message: type, action and button text strings, plus key/value pairs in
 * ActionPayload.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.MessageCentre
{
    public class MessageAction
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("action")]
        public string Action { get; set; }

        [JsonProperty("actionText")]
        public string ActionText { get; set; }

        [JsonProperty("actionPayload")]
        public ActionPayload[] ActionPayload { get; set; }
    }
}
