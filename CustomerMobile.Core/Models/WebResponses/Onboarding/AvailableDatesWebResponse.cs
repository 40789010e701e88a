/*
 * Data for choosing a new date: heading and button texts, a confirmation block, default slots, the
 * dates with their own slots, and an optional date to focus on.
 */
using System;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class AvailableDatesWebResponse
    {
        [JsonProperty("heading")]
        public string Heading { get; set; }

        [JsonProperty("subHeading")]
        public string SubHeading { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("changeDateUrl")]
        public string ChangeDateUrl { get; set; }

        [JsonProperty("submitButtonTitle")]
        public string SubmitButtonTitle { get; set; }

        [JsonProperty("selectNewDateTitle")]
        public string SelectNewDateTitle { get; set; }

        [JsonProperty("selectTimeTitle")]
        public string SelectTimeTitle { get; set; }

        [JsonProperty("confirmation")]
        public DateConfirmationWebResponse Confirmation { get; set; }

        [JsonProperty("defaultSlots")]
        public SlotWebResponse[] DefaultSlots { get; set; }

        [JsonProperty("dates")]
        public DateWebResponse[] Dates { get; set; }

        /// <summary>
        /// Stays null when the JSON gives no focus date.
        /// </summary>
        [JsonProperty("focusDate")]
        public DateTime? FocusDate { get; set; }

        /// <summary>
        /// JsonIgnore keeps this property out of both reading and writing, so it holds only what
        /// code assigns after deserialization.
        /// </summary>
        [JsonIgnore]
        public string ErrorMessage { get; set; }
    }
}
