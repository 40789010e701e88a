/*
 * Describes a bill image by its nullable width and height, plus the markers placed on it.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.UnderstandingYourBill
{
    public class BillModel
    {
        [JsonProperty("markers")]
        public BillMarker[] Markers { get; set; }

        [JsonProperty("billWidth")]
        public long? BillWidth { get; set; }

        [JsonProperty("billHeight")]
        public long? BillHeight { get; set; }
    }
}
