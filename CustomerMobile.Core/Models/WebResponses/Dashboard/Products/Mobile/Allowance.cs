/*
 * Pairs a pack code with its price, kept as the text the server sends rather than as a number.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class Allowance
    {
        [JsonProperty("price")]
        public string Price { get; set; }

        [JsonProperty("packCode")]
        public string PackCode { get; set; }
    }
}
