/*
 * Deserialisation shape for a roaming pack: name, code, type, pack and roaming summaries, expiry,
 * active and auto-renew flags, and four ManagePlanData allowances for data, outgoing minutes,
 * incoming minutes and text.
 */
using System;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class Roaming
    {
        [JsonProperty("productName")]
        public string ProductName { get; set; }

        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("packSummary")]
        public string PackSummary { get; set; }

        [JsonProperty("roamingSummary")]
        public string RoamingSummary { get; set; }

        /// <summary>
        /// Nullable, so a pack sent without an expiry reads as null.
        /// </summary>
        [JsonProperty("expireDate")]
        public DateTime? ExpireDate { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("isAutoRenewEnabled")]
        public bool IsAutoRenewEnabled { get; set; }

        [JsonProperty("data")]
        public ManagePlanData RoamingData { get; set; }

        /// <summary>
        /// The voice key maps to outgoing minutes and voiceInbound to incoming minutes. All four
        /// allowances share the ManagePlanData type.
        /// </summary>
        [JsonProperty("voice")]
        public ManagePlanData RoamingOutMinutes { get; set; }

        [JsonProperty("voiceInbound")]
        public ManagePlanData RoamingInMinutes { get; set; }

        [JsonProperty("text")]
        public ManagePlanData RoamingText { get; set; }
    }
}
