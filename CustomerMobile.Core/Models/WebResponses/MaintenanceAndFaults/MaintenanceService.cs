/*
 * One service affected by planned maintenance, with its identifiers, display text, outage details
 * and product icon. It carries a main start and end window and a second, alternate window. Each of
 * the four times is a nullable DateTime, so any of them may be null when the server omits it.
 */
using Newtonsoft.Json;
using System;

namespace CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults
{
    public class MaintenanceService
    {
        [JsonProperty("serviceName")]
        public string ServiceName { get; set; }

        [JsonProperty("serviceType")]
        public string ServiceType { get; set; }

        [JsonProperty("serviceDisplay")]
        public string ServiceDisplay { get; set; }

        [JsonProperty("serviceId")]
        public string ServiceId { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("outageId")]
        public string OutageId { get; set; }

        [JsonProperty("outageType")]
        public string OutageType { get; set; }

        [JsonProperty("outageDescription")]
        public string OutageDescription { get; set; }

        [JsonProperty("startDateUtc")]
        public DateTime? StartDateUtc { get; set; }

        [JsonProperty("endDateUtc")]
        public DateTime? EndDateUtc { get; set; }

        /// <summary>
        /// The alternate pair is read from its own keys and is not derived from the main window.
        /// </summary>
        [JsonProperty("alternateStartDateUtc")]
        public DateTime? AlternateStartDateUtc { get; set; }

        [JsonProperty("alternateEndDateUtc")]
        public DateTime? AlternateEndDateUtc { get; set; }

        [JsonProperty("productIcon")]
        public string ProductIcon { get; set; }
    }
}
