/*
 * A title and message pair read from JSON. It is listed in ProductSummary but ignored by its
 * IsEmpty check.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard
{
    public class SystemMessages
    {
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
