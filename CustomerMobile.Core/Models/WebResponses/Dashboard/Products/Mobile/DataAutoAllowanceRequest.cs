/*
 * The body sent to change the data auto-allowance. It uses the same five PascalCase string keys as
 * BuyAddonRequest, so ids held as long elsewhere must be turned into text first.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class DataAutoAllowanceRequest
    {
        [JsonProperty("ServiceId")]
        public string ServiceID { get; set; }

        [JsonProperty("ConsumerNumber")]
        public string ConsumerNumber { get; set; }

        [JsonProperty("Number")]
        public string Number { get; set; }

        [JsonProperty("AccountNumber")]
        public string AccountNumber { get; set; }

        [JsonProperty("Id")]
        public string Id { get; set; }
    }
}
