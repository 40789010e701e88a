/*
 * Confirmation page content: title, body, footer, title/value attributes and onboarding actions.
 * An optional flag says whether confirmation is required.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class ConfirmationDetailsWebResponse
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("isConfirmationRequired")]
        public bool? IsConfirmationRequired { get; set; }

        [JsonProperty("confirmationMessage")]
        public string ConfirmationMessage { get; set; }

        [JsonProperty("footer")]
        public string Footer { get; set; }

        [JsonProperty("attributes")]
        public ConfirmationItem[] Attributes { get; set; }

        [JsonProperty("actions")]
        public OnboardingAction[] Actions { get; set; }

        /// <summary>
        /// Set only by code, because JsonIgnore skips it when reading and when writing.
        /// </summary>
        [JsonIgnore]
        public string ErrorMessage { get; set; }
    }
}
