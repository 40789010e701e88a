/*
 * Wraps one content string, read from or written to the key content.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.DirectDebit
{
    public class DirectDebitCreditCardAgreementContent
    {
        [JsonProperty("content")]
        public string Content { get; set; }
    }
}
