/*
 * One tracked location with its identifier and the orders grouped under it. The key
 * groupedTracking fills TrackingItems, which stays null if the key is omitted.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Tracking
{
    public class TrackingAddress
    {
        [JsonProperty("location")]
        public string Location { get; set; }
        [JsonProperty("locationId")]
        public string LocationId { get; set; }

        [JsonProperty("groupedTracking")]
        public TrackingItem[] TrackingItems { get; set; }
    }
}
