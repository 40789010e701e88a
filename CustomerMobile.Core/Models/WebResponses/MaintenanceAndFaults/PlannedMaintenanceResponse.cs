/*
 * One location with planned maintenance: its name, a nullable long reference, and its
 * MaintenanceService list, which stays null when the key is omitted.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults
{
    public class PlannedMaintenanceResponse
    {
        [JsonProperty("location")]
        public string Location { get; set; }
        [JsonProperty("locationReference")]
        public long? LocationReference { get; set; }
        [JsonProperty("services")]
        public List<MaintenanceService> Services { get; set; }
    }
}
