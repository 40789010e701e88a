/*
 * One tracked order at an address: display flags, order and service identifiers, icon and text,
 * and its current step as a TrackYourOrderItem shared with the onboarding models. The two display
 * flags are nullable, so a missing key yields null and callers must choose the default.
 */
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Tracking
{
    public class TrackingItem
    {
        [JsonProperty("displayBeforeServices")]
        public bool? DisplayBeforeServices { get; set; }
        [JsonProperty("displayDefault")]
        public bool? DisplayDefault { get; set; }
        [JsonProperty("orderId")]
        public string OrderId { get; set; }
        [JsonProperty("serviceType")]
        public string ServiceType { get; set; }
        [JsonProperty("icon")]
        public string Icon { get; set; }
        [JsonProperty("text")]
        public string Text { get; set; }
        [JsonProperty("step")]
        public TrackYourOrderItem Step { get; set; }
        [JsonProperty("address")]
        public string Address { get; set; }
    }
}
