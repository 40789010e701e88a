/*
 * Deserialisation shape for the mobile add-ons response: message texts for the empty state and for
 * success and failure modals, one object per add-on category, and a flag telling whether any
 * options exist.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class MobileAddonsResponse
    {
        [JsonProperty("noAddonsAvailableErrorMessage")]
        public string NoAddonsAvailableErrorMessage { get; set; }

        [JsonProperty("modalSuccessMessage")]
        public string ModalSuccessMessage { get; set; }

        [JsonProperty("modalFailedMessage")]
        public string ModalFailedMessage { get; set; }

        [JsonProperty("data")]
        public AddonData AddonData { get; set; }

        /// <summary>
        /// Uses the AddonData type, so speed boost entries share the shape of data add-ons.
        /// </summary>
        [JsonProperty("speedboost")]
        public AddonData AddonSpeedBoost { get; set; }

        [JsonProperty("voice")]
        public AddonVoice AddonVoice { get; set; }

        [JsonProperty("roaming")]
        public AddonRoaming AddonRoaming { get; set; }

        [JsonProperty("hotspot")]
        public AddonHotspot AddonHotspot { get; set; }

        /// <summary>
        /// Non-nullable, so a missing key reads as false.
        /// </summary>
        [JsonProperty("hasAddonOptions")]
        public bool HasAddonOptions { get; set; }

    }
}
