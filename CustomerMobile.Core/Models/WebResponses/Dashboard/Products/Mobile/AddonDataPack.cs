/*
 * Describes one owned add-on pack with its usage buckets, validity text and footer. Addon uses it
 * for its data, roaming and voice arrays, and AddonSpeedBoost inherits it unchanged.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class AddonDataPack
    {
        [JsonProperty("packCode")]
        public string PackCode { get; set; }

        [JsonProperty("packTitle")]
        public string PackTitle { get; set; }

        [JsonProperty("usedText")]
        public string UsedText { get; set; }

        [JsonProperty("packDescription")]
        public string PackDescription { get; set; }

        [JsonProperty("usageBuckets")]
        public ProductBreakdownItem[] UsageBuckets { get; set; }

        [JsonProperty("validToText")]
        public string ValidToText { get; set; }

        [JsonProperty("footerHtml")]
        public string FooterHtml { get; set; }

        /// <summary>
        /// IsFooterLink is a plain bool, so a missing key reads as false.
        /// </summary>
        [JsonProperty("isFooterLink")]
        public bool IsFooterLink { get; set; }
    }
}
