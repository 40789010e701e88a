/*
 * The top-level auto-allowance block: a title and subtitle above separate data and roaming
 * settings, each read from its own key and null when that key is absent.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class AutoAllowance
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("subtitle")]
        public string Subtitle { get; set; }

        [JsonProperty("data")]
        public DataAutoAllowance DataAutoAllowance { get; set; }

        [JsonProperty("roaming")]
        public RoamingAutoAllowance RoamingAutoAllowance { get; set; }
    }
}
