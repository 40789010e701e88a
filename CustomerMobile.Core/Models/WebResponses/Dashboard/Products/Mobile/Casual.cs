/*
 * Casual-use information split into a national block and a roaming block, both with the same
 * CasualDataInfo shape.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class Casual
    {
        [JsonProperty("national")]
        public CasualDataInfo National { get; set; }

        [JsonProperty("roaming")]
        public CasualDataInfo Roaming { get; set; }
    }
}
