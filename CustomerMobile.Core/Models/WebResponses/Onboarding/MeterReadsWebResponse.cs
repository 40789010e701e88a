/*
 * Meter read page content: title, subtitle, address, a button URL and text, confirmation texts and
 * an array of MeterByPhotosWebResponse entries.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class MeterReadsWebResponse
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("subTitle")]
        public string SubTitle { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("buttonUrl")]
        public string ButtonUrl { get; set; }

        [JsonProperty("buttonText")]
        public string ButtonText { get; set; }

        [JsonProperty("confirmationTitle")]
        public string ConfirmationTitle { get; set; }

        [JsonProperty("confirmationText")]
        public string ConfirmationText { get; set; }

        [JsonProperty("meterByPhotos")]
        public MeterByPhotosWebResponse[] MeterByPhotos { get; set; }

        /// <summary>
        /// JsonIgnore keeps this out of the JSON mapping in both directions, so only code assigns
        /// it.
        /// </summary>
        [JsonIgnore]
        public string ErrorMessage { get; set; }
    }
}
