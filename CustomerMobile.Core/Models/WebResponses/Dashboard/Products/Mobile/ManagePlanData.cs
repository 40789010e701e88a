/*
 * Usage of one allowance on the manage-plan screen. ManagePlanResponse uses this type for data,
 * voice and text alike, so CapUnit and RemainingUnit are what tell the three apart.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class ManagePlanData
    {
        /// <summary>
        /// Cap, Used, Remaining and Percentage are kept as sent. Nothing here derives Remaining or
        /// Percentage from Cap and Used, and each is null when its key is missing.
        /// </summary>
        [JsonProperty("cap")]
        public decimal? Cap { get; set; }

        [JsonProperty("capUnit")]
        public string CapUnit { get; set; }

        [JsonProperty("used")]
        public decimal? Used { get; set; }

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

        [JsonProperty("usageBreakdowns")]
        public ProductBreakdownItem[] ProductBreakdownList { get; set; }

        [JsonProperty("speedBoostInfoText")]
        public string SpeedBoostInfoText { get; set; }

        /// <summary>
        /// ShowSpeedBoostInfoBubble is a plain bool, so a missing key reads as false.
        /// </summary>
        [JsonProperty("showSpeedBoostInfoBubble")]
        public bool ShowSpeedBoostInfoBubble { get; set; }
    }
}
