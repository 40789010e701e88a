/*
 * Nullable coordinates for a fault. Each key must match its attribute string letter for letter to
 * bind.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults
{
    public class MapDetails
    {
        [JsonProperty("latitude")]
        public double? Latitude { get; set; }

        [JsonProperty("longitute")]
        public double? Longitute { get; set; }
    }
}
