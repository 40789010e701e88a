/*
 * Result of fetching top-up packs: when the packs were last loaded, a secondary status code, and
 * the available packs. Each field stays null when absent.
 */
using System;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.TopUp
{
    public class GetTopUpPacksResponse
    {
        [JsonProperty("dateLastLoaded")]
        public DateTime? DateLastLoaded { get; set; }

        [JsonProperty("secondaryStatusCode")]
        public int? SecondaryStatusCode { get; set; }

        [JsonProperty("availPacks")]
        public TopUpPack[] AvailablePacks { get; set; }
    }
}
