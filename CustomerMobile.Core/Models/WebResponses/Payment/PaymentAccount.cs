/*
 * One account in a payment request, with its name, number and amount; decimal keeps amounts such
 * as 10.10 exact.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Payment
{
    public class PaymentAccount
    {
        [JsonProperty("accountName")]
        public string AccountName { get; set; }

        [JsonProperty("accountNumber")]
        public long AccountNumber { get; set; }

        [JsonProperty("amount")]
        public decimal Amount { get; set; }
    }
}
