/*
 * Deserialisation shape for a failed add-card response: an array of message strings, a success
 * flag and a secondary status code.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.CreditCard
{
    public class AddCreditCardErrorResponse
    {
        [JsonProperty("message")]
        public string[] Message { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("secondaryStatusCode")]
        public long SecondaryStatusCode { get; set; }
    }
}
