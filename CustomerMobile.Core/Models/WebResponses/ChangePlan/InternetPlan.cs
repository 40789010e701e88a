/*
 * Deserialisation shape for one selectable internet plan: price, description, data cap and unit,
 * plan id and a selection flag.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.ChangePlan
{
    public class InternetPlan
    {
        [JsonProperty("price")]
        public decimal? Price { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("dataCap")]
        public string DataCap { get; set; }

        [JsonProperty("dataUnit")]
        public string DataUnit { get; set; }

        [JsonProperty("planId")]
        public int? PlanId { get; set; }

        /// <summary>
        /// Nullable, so it has three states: true, false, or not sent.
        /// </summary>
        [JsonProperty("selected")]
        public bool? Selected { get; set; }
    }
}
