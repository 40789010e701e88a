/*
 * One service hit by a fault, with its start, last update, estimated close and actual close times.
 * Each time is a nullable DateTime, so a missing or null key yields null rather than
 * DateTime.MinValue.
 */
using Newtonsoft.Json;
using System;

namespace CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults
{
    public class FaultService
    {
        [JsonProperty("serviceName")]
        public string ServiceName { get; set; }

        [JsonProperty("serviceType")]
        public string ServiceType { get; set; }

        [JsonProperty("startDateUtc")]
        public DateTime? StartDateUtc { get; set; }

        [JsonProperty("lastUpdatedUtc")]
        public DateTime? LastUpdatedUtc { get; set; }

        [JsonProperty("estimatedClosedDateUtc")]
        public DateTime? EstimatedClosedDateUtc { get; set; }

        [JsonProperty("actualClosedDateUtc")]
        public DateTime? ActualClosedDateUtc { get; set; }
    }
}
