/*
 * Root of the order tracking data: the order id, a header, tracking items kept in array order, a
 * footer string, and product title/description entries.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class TrackYourOrder
    {
        [JsonProperty("orderId")]
        public string OrderId { get; set; }

        [JsonProperty("header")]
        public TrackYourOrderHeader Header { get; set; }

        [JsonProperty("items")]
        public TrackYourOrderItem[] Items { get; set; }

        [JsonProperty("footer")]
        public string Footer { get; set; }

        [JsonProperty("products")]
        public TrackYourOrderProductInformation[] Products { get; set; }
    }
}
