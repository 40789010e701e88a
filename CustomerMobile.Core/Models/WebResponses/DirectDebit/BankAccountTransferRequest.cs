/*
 * A request body that pairs a PostPaymentUrlRequest under the key payment with a BankAccount under
 * accountDetails. Newtonsoft.Json writes each one as a child object.
 */
using Newtonsoft.Json;
using CustomerMobile.Core.Models.WebResponses.Payment;

namespace CustomerMobile.Core.Models.WebResponses.DirectDebit
{
    public class BankAccountTransferRequest
    {
        #region Public Properties
        [JsonProperty("payment")]
        public PostPaymentUrlRequest BankPaymentDetails { get; set; }
        [JsonProperty("accountDetails")]
        public BankAccount BankAccountDetails { get; set; }
        #endregion
    }
}
