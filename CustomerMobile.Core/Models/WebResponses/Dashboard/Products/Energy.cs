/*
 * One energy service entry in the product summary, also used for reticulated gas, read from JSON
 * by key. PastBills stays null when the server sends no history, and the coordinates are kept as
 * unparsed strings.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products
{
    public class Energy
    {
        [JsonProperty("installationCategory")]
        public string InstallationCategory { get; set; }
        [JsonProperty("category")]
        public string Category { get; set; }
        [JsonProperty("nickname")]
        public string Nickname { get; set; }
        [JsonProperty("pastBills")]
        public PastBill[] PastBills { get; set; }
        [JsonProperty("addressLine1")]
        public string AddressLine1 { get; set; }
        [JsonProperty("latitude")]
        public string Latitude { get; set; }
        [JsonProperty("longitude")]
        public string Longitude { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
