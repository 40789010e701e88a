/*
 * Status of a payment by id; success arrives as a string, not as a boolean.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Payment
{
    public class PaymentStatusResponse
    {
        [JsonProperty("paymentId")]
        public int PaymentId { get; set; }

        [JsonProperty("success")]
        public string Success { get; set; }
    }
}
