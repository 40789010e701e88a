/*
 * A marker on a bill image, with its normal position, a separate position for its selected state,
 * and a title and description. Coordinates are nullable longs, so missing values come through as
 * null rather than zero.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.UnderstandingYourBill
{
    public class BillMarker
    {
        [JsonProperty("x")]
        public long? X { get; set; }

        [JsonProperty("y")]
        public long? Y { get; set; }

        [JsonProperty("selectedX")]
        public long? SelectedX { get; set; }

        [JsonProperty("selectedY")]
        public long? SelectedY { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
