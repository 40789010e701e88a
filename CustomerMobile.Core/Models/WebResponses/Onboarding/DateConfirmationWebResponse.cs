/*
 * Confirmation block nested in AvailableDatesWebResponse, with a title, description, footer and
 * title/value items.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class DateConfirmationWebResponse
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("confirmationItems")]
        public ConfirmationItem[] ConfirmationItems { get; set; }

        [JsonProperty("footer")]
        public string Footer { get; set; }

        /// <summary>
        /// Nullable, so a value missing from the JSON stays null and remains distinct from false.
        /// </summary>
        [JsonProperty("isCheckBoxRequired")]
        public bool? IsCheckBoxRequired { get; set; }
    }
}
