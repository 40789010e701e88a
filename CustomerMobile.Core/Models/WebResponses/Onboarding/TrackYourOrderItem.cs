/*
 * One tracking step with its ids, a state string, a collapsed flag, and its header and content
 * blocks.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class TrackYourOrderItem
    {
        [JsonProperty("id")]
        public long? Id { get; set; }

        [JsonProperty("stepId")]
        public string StepId { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        /// <summary>
        /// Nullable, so an absent value stays null rather than reading as expanded.
        /// </summary>
        [JsonProperty("collapsed")]
        public bool? Collapsed { get; set; }

        [JsonProperty("header")]
        public TrackYourOrderItemHeader Header { get; set; }

        [JsonProperty("content")]
        public TrackYourOrderItemContent Content { get; set; }
    }
}
