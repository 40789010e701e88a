/*
 * Result of a confirmation call: a nullable confirmed flag and a message string.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class ConfirmationWebResponse
    {
        [JsonProperty("confirmed")]
        public bool? Confirmed { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
