/*
 * Settings and usage for the data auto-allowance: whether it is switched on and in use, its pack,
 * price and usage buckets, and the texts for the on/off switch dialog and the footer.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class DataAutoAllowance
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("subtitle")]
        public string Subtitle { get; set; }

        [JsonProperty("usedText")]
        public string UsedText { get; set; }

        [JsonProperty("packCode")]
        public string PackCode { get; set; }

        /// <summary>
        /// IsAutoAllowanceInUse and IsActive come from separate keys. Both are plain bools, so a
        /// missing key reads as false and a JSON null stops deserialization with an error.
        /// </summary>
        [JsonProperty("isAutoAllowanceInUse")]
        public bool IsAutoAllowanceInUse { get; set; }

        /// <summary>
        /// The usageBuckets key fills ProductBreakdownList, the same key that fills UsageBuckets in
        /// AddonDataPack.
        /// </summary>
        [JsonProperty("usageBuckets")]
        public ProductBreakdownItem[] ProductBreakdownList { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("modalSwitchTextOn")]
        public string ModalSwitchTextOn { get; set; }

        [JsonProperty("modalSwitchTextOff")]
        public string ModalSwitchTextOff { get; set; }

        [JsonProperty("price")]
        public string Price { get; set; }

        [JsonProperty("footerHtml")]
        public string FooterHtml { get; set; }

        [JsonProperty("dataLabel")]
        public string DataLabel { get; set; }

        [JsonProperty("packTitle")]
        public string PackTitle { get; set; }

        [JsonProperty("dataDropdownTitle")]
        public string DataDropdownTitle { get; set; }
    }
}
