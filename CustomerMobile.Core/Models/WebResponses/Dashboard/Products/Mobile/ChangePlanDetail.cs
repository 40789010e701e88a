/*
 * One plan offered in a ChangePlanResponse, with display text for price, data, minutes and texts,
 * the URL used to switch to it, and a flag marking the current plan.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class ChangePlanDetail
    {
        [JsonProperty("planName")]
        public string PlanName { get; set; }

        [JsonProperty("planCode")]
        public string PlanCode { get; set; }

        [JsonProperty("subTitle")]
        public string SubTitle { get; set; }

        [JsonProperty("price")]
        public string Price { get; set; }

        [JsonProperty("priceDescription")]
        public string PriceDescription { get; set; }

        /// <summary>
        /// Several properties differ from their keys: dataCapDescription fills Data,
        /// minsCapDescription fills Mins, textCapDescription fills Text and description fills
        /// PlanDescription.
        /// </summary>
        [JsonProperty("dataCapDescription")]
        public string Data { get; set; }

        [JsonProperty("minsCapDescription")]
        public string Mins { get; set; }

        [JsonProperty("textCapDescription")]
        public string Text { get; set; }

        [JsonProperty("description")]
        public string PlanDescription { get; set; }

        [JsonProperty("changePlanUrl")]
        public string ChangePlanUrl { get; set; }

        /// <summary>
        /// A missing isCurrentPlan key reads as false.
        /// </summary>
        [JsonProperty("isCurrentPlan")]
        public bool IsCurrentPlan { get; set; }
    }
}
