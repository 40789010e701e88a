/*
 * One bottled gas installation as sent in the product summary, mapped by Newtonsoft.Json from the
 * keys in the attributes. The keys quantity and dateLastOrdered feed LastOrderQuantity and
 * LastOrderDate, so the attribute strings decide the binding. Coordinates arrive as strings and
 * are not parsed here.
 */
using System;

using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products
{
    public class BottledGas
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("quantity")]
        public int? LastOrderQuantity { get; set; }
        [JsonProperty("dateLastOrdered")]
        public DateTime? LastOrderDate { get; set; }
        [JsonProperty("latitude")]
        public string Latitude { get; set; }
        [JsonProperty("longitude")]
        public string Longitude { get; set; }
        /// <summary>
        /// Consumer is not nullable, so a missing key leaves it at 0.
        /// </summary>
        [JsonProperty("consumer")]
        public long Consumer { get; set; }
        [JsonProperty("deliveryInstructions")]
        public string DeliveryInstructions { get; set; }
        [JsonProperty("nickname")]
        public string Nickname { get; set; }
        [JsonProperty("addressLine1")]
        public string AddressLine1 { get; set; }
        [JsonProperty("installationSubCategory")]
        public string InstallationSubCategory { get; set; }
        [JsonProperty("category")]
        public string Category { get; set; }
    }
}
