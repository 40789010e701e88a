/*
 * Groups a mobile service's add-ons by kind: data, roaming, voice and speed-boost packs arrive as
 * arrays and the hotspot pack as a single object, with a HasAddons flag and NoAddOnsHtml text
 * beside them.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class Addon
    {
        /// <summary>
        /// HasAddons is a plain bool, so a missing key reads as false.
        /// </summary>
        [JsonProperty("hasAddons")]
        public bool HasAddons { get; set; }

        [JsonProperty("noAddOnsHtml")]
        public string NoAddOnsHtml { get; set; }

        [JsonProperty("data")]
        public AddonDataPack[] DataPacks { get; set; }

        [JsonProperty("roaming")]
        public AddonDataPack[] RoamingPacks { get; set; }

        [JsonProperty("voice")]
        public AddonDataPack[] VoicePacks { get; set; }

        [JsonProperty("hotspot")]
        public AddonHotspotPack HotspotPack { get; set; }

        [JsonProperty("speedBoost")]
        public AddonSpeedBoost[] SpeedBoostPacks { get; set; }
    }
}
