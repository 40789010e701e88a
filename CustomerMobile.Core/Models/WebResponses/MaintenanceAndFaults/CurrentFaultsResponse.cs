/*
 * Holds a location reference, a marker, map details and a list of service strings, each read by
 * Json.NET from the key named in its attribute.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults
{
    public class CurrentFaultsResponse
    {
        [JsonProperty("locationReference")]
        public string LocationReference { get; set; }

        [JsonProperty("marker")]
        public string Marker { get; set; }

        [JsonProperty("mapDetails")]
        public MapDetails MapDetails { get; set; }

        [JsonProperty("services")]
        public List<string> Services { get; set; }
    }
}
