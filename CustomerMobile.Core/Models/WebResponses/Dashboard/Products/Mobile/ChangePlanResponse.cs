/*
 * The data for the plan-change screen: identifiers as strings, the modal, processing and success
 * texts, and the ChangePlanDetail options.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class ChangePlanResponse
    {
        [JsonProperty("serviceId")]
        public string ServiceId { get; set; }

        [JsonProperty("consumer")]
        public string Consumer { get; set; }

        [JsonProperty("modalText")]
        public string ModalText { get; set; }

        [JsonProperty("processingText")]
        public string ProcessingText { get; set; }

        [JsonProperty("successScreenText")]
        public string SuccessScreenText { get; set; }

        /// <summary>
        /// ChangePlanOptions is null when the options key is absent, so check it before iterating.
        /// </summary>
        [JsonProperty("options")]
        public ChangePlanDetail[] ChangePlanOptions { get; set; }
    }
}
