/*
 * Deserialisation shape for one balance line: a nullable amount, plus the product's title and icon
 * read from the product and productIcon keys.
 */
using System;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Balances
{
    public class Product
    {
        [JsonProperty("amount")]
        public Decimal? Amount { get; set; }

        [JsonProperty("product")]
        public String Title { get; set; }

        [JsonProperty("productIcon")]
        public String Icon { get; set; }
    }
}
