/*
 * A dashboard summary of one mobile service: number, consumer, name, sort order, roaming state,
 * and the data, voice and text usage blocks.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class Mobile
    {
        [JsonProperty("showMobile")]
        public bool? IsShowMobile { get; set; }

        [JsonProperty("number")]
        public string MobileNumber { get; set; }

        /// <summary>
        /// MobileConsumer and SortOrder are non-nullable, so a missing key gives 0, and several
        /// services that lack sortOrder all read 0.
        /// </summary>
        [JsonProperty("consumer")]
        public long MobileConsumer { get; set; }

        [JsonProperty("name")]
        public string MobileName { get; set; }

        [JsonProperty("sortOrder")]
        public int SortOrder { get; set; }

        [JsonProperty("data")]
        public MobileData MobileData { get; set; }

        [JsonProperty("voice")]
        public MobileData MobileMinutes { get; set; }

        [JsonProperty("text")]
        public MobileData MobileText { get; set; }

        [JsonProperty("isCurrentlyRoaming")]
        public bool? IsCurrentlyRoaming { get; set; }
    }
}
