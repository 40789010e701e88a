/*
 * A slot of a given type with an availability flag and texts for both states; Available stays null
 * if the JSON omits it.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class SlotWebResponse
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("available")]
        public bool? Available { get; set; }

        [JsonProperty("availableText")]
        public string AvailableText { get; set; }

        [JsonProperty("unavailableText")]
        public string UnavailableText { get; set; }
    }
}
