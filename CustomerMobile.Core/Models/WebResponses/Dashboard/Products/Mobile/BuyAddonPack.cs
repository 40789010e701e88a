/*
 * One purchasable pack. Price stays a string, so it can be shown as is, but arithmetic on it would
 * need parsing first.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class BuyAddonPack
    {
        [JsonProperty("price")]
        public string Price { get; set; }

        [JsonProperty("packCode")]
        public string PackCode { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("packTitle")]
        public string PackTitle { get; set; }

        [JsonProperty("packInformation")]
        public string PackInformation { get; set; }
    }
}
