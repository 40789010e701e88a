/*
 * Deserialisation shape for one slice of a product usage breakdown: a name, a nullable percentage,
 * a used flag and a sort order.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class ProductBreakdownItem
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("percentage")]
		public decimal? Percentage { get; set; }

        [JsonProperty("isUsed")]
        public bool IsUsed { get; set; }

        /// <summary>
        /// A non-nullable decimal, so a missing key gives 0.
        /// </summary>
        [JsonProperty("order")]
        public decimal  Order { get; set; }
    }
}
