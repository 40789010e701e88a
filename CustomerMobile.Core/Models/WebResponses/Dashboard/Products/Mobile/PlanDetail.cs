/*
 * Deserialisation shape for a mobile plan's display details, all held as strings: name, price
 * detail, data, calls, text and refresh date.
 */
using System;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class PlanDetail
    {
        [JsonProperty("planName")]
        public String PlanName { get; set; }

        [JsonProperty("planPriceDetail")]
        public String PlanPriceDetail { get; set; }

        [JsonProperty("data")]
        public String Data { get; set; }

        [JsonProperty("calls")]
        public String Calls { get; set; }

        [JsonProperty("text")]
        public String Text { get; set; }

        /// <summary>
        /// Typed as a string, whereas Roaming.ExpireDate is a nullable DateTime.
        /// </summary>
        [JsonProperty("refreshDate")]
        public String RefreshDate { get; set; }
    }
}
