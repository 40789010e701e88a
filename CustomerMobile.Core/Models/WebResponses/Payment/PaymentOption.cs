/*
 * A payment choice with a description, subtext and an amount that stays null when the JSON gives
 * none.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Payment
{
    public class PaymentOption
    {
        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("subtext")]
        public string Subtext { get; set; }

        [JsonProperty("amount")]
        public decimal? Amount { get; set; }
    }
}
