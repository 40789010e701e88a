/*
 * Reply to a payment request: a payment id that is null if absent, and the payment, success and
 * failure URL strings.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Payment
{
    public class PostPaymentUrlResponse
    {
        [JsonProperty("paymentId")]
        public int? PaymentId { get; set; }

        [JsonProperty("paymentUrl")]
        public string PaymentUrl { get; set; }

        [JsonProperty("successUrl")]
        public string SuccessUrl { get; set; }

        [JsonProperty("failureUrl")]
        public string FailureUrl { get; set; }
    }
}
