/*
 * The prompt-payment details of one Balance: nullable amounts due before and after the due date, a
 * savings amount, and ready-made display strings sent by the server. Nothing here computes one
 * amount from another, so each value is used as received and may be null when its key is absent.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard
{
    public class PromptPaymentDiscount
    {
        [JsonProperty("promptPaymentSavingsAmount")]
        public decimal? PromptPaymentSavingsAmount { get; set; }

        [JsonProperty("amountDueAfterDueDate")]
        public decimal? AmountDueAfterDueDate { get; set; }

        [JsonProperty("amountDueBeforeDueDate")]
        public decimal? AmountDueBeforeDueDate { get; set; }

        [JsonProperty("promptPaymentDiscountText")]
        public string PromptPaymentDiscountText { get; set; }

        [JsonProperty("totalBeforeDueDateText")]
        public string TotalBeforeDueDateText { get; set; }

        [JsonProperty("totalAfterDueDateText")]
        public string TotalAfterDueDateText { get; set; }

        [JsonProperty("includesPromptPaymentSavingsText")]
        public string IncludesPromptPaymentSavingsText { get; set; }
    }
}
