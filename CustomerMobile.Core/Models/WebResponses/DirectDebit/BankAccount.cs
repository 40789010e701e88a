/*
 * Bank account details for direct debit. The keys accountName and branch fill AccountHolder and
 * BankName, so the attribute strings decide the binding, not the property names.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.DirectDebit
{
    public class BankAccount
    {
        #region Public Properties
        [JsonProperty("bankAccountNumber")]
        public string AccountNumber { get; set; }
        [JsonProperty("accountName")]
        public string AccountHolder { get; set; }
        [JsonProperty("branch")] 
        public string BankName { get; set; }
        #endregion
    }
}
