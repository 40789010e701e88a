/*
 * Request body with an order id and a map from serial number to file name. Json.NET writes the
 * dictionary as a JSON object keyed by serial number.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class SubmitMeterReadRequest
    {
        [JsonProperty("orderId")]
        public string OrderId { get; set; }

        [JsonProperty("serialNumberAndFileNames")]
        public Dictionary<string, string> SerialNumberAndFileNames { get; set; }
    }
}
