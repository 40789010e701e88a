/*
 * Body of a tracking step with two pairs of description and action list, one general and one for
 * tracking, each action an OnboardingAction.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class TrackYourOrderItemContent
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("actions")]
        public OnboardingAction[] Actions { get; set; }

        [JsonProperty("trackingDescription")]
        public string TrackingDescription { get; set; }

        [JsonProperty("trackingActions")]
        public OnboardingAction[] TrackingActions { get; set; }
    }
}
