/*
 * A server-described action with a type, display text and two URLs. It is shared by confirmation
 * details and tracking step content.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class OnboardingAction
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("payloadMethodUrl")]
        public string PayloadMethodUrl { get; set; }

        [JsonProperty("refreshMethodUrl")]
        public string RefreshMethodUrl { get; set; }
    }
}
