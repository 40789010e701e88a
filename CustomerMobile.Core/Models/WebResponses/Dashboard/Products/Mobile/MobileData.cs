/*
 * Deserialisation shape for mobile data usage: cap, used, remaining and total-used amounts, each
 * with a unit string, plus a percentage, an unlimited flag, display texts, speed boost info and a
 * plan name.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class MobileData
    {
        /// <summary>
        /// The numeric members are nullable decimals, so an absent value stays null, and any code
        /// that formats or compares them must handle null.
        /// </summary>
        [JsonProperty("cap")]
        public decimal? Cap { get; set; }

        [JsonProperty("capUnit")]
        public string CapUnit { get; set; }

        [JsonProperty("used")]
        public decimal? Used { get; set; }

        /// <summary>
        /// Read from the usedUnitSuperscript key, not a usedUnit key, unlike the other unit
        /// members.
        /// </summary>
        [JsonProperty("usedUnitSuperscript")]
        public string UsedUnit { get; set; }

        [JsonProperty("remaining")]
        public decimal? Remaining { get; set; }

        [JsonProperty("remainingUnit")]
        public string RemainingUnit { get; set; }

        [JsonProperty("percentage")]
        public decimal? Percentage { get; set; }

        [JsonProperty("isUnlimited")]
        public bool? IsUnlimited { get; set; }

        [JsonProperty("usedText")]
        public string UsedText { get; set; }

        [JsonProperty("speedBoostInfoText")]
        public string SpeedBoostInfoText { get; set; }

        /// <summary>
        /// Non-nullable, unlike IsUnlimited, so a missing key reads as false rather than null.
        /// </summary>
        [JsonProperty("showSpeedBoostInfoBubble")]
        public bool ShowSpeedBoostInfoBubble { get; set; }

        [JsonProperty("plan")]
        public string Plan { get; set; }

		[JsonProperty("totalUsed")]
		public decimal? TotalUsed { get; set; }

		[JsonProperty("totalUsedUnit")]
		public string TotalUsedUnit { get; set; }

		[JsonProperty("totalUsedText")]
		public string TotalUsedText { get; set; }
    }
}
