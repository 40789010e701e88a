/*
 * The single hotspot pack held by Addon, with its auto-renew state and the text shown around the
 * renew switch.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class AddonHotspotPack
    {
        [JsonProperty("packCode")]
        public string PackCode { get; set; }

        [JsonProperty("packTitle")]
        public string PackTitle { get; set; }

        [JsonProperty("isAutoRenewOn")]
        public bool IsAutoRenewOn { get; set; }

        [JsonProperty("dropDownTitle")]
        public string DropDownTitle { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("autoRenewText")]
        public string AutoRenewText { get; set; }

        /// <summary>
        /// The modalSwitchText key fills ModelCancelText, and only the attribute string decides
        /// this mapping.
        /// </summary>
        [JsonProperty("modalSwitchText")]
        public string ModelCancelText { get; set; }
    }
}
