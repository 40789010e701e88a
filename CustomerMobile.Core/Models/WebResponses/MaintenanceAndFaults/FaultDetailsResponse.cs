/*
 * Details of one outage: reference, type, status text and numeric code, description, area, a
 * MapDetails location, and the affected services as a list of FaultService. OutageStatusCode is a
 * plain int, so a missing key leaves it at 0. MapDetails and Services stay null when omitted.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults
{
    public class FaultDetailsResponse
    {
        [JsonProperty("outageReferenceId")]
        public string OutageReferenceId { get; set; }

        [JsonProperty("outageType")]
        public string OutageType { get; set; }

        [JsonProperty("outageStatus")]
        public string OutageStatus { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("outageStatusCode")]
        public int OutageStatusCode { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("area")]
        public string Area { get; set; }

        [JsonProperty("affected")]
        public string Affected { get; set; }

        [JsonProperty("mapDetails")]
        public MapDetails MapDetails { get; set; }

        [JsonProperty("services")]
        public List<FaultService> Services { get; set; }
    }
}
