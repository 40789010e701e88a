/*
 * A key and value string pair read from JSON, used inside MessageAction.ActionPayload.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.MessageCentre
{
    public class ActionPayload
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
