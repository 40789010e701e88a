/*
 * The result of submitting direct debit details. Every field is non-nullable, so a missing key
 * leaves UserBankAccountId at 0 and the three flags false. A response that lacks success therefore
 * reads as a failure.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.DirectDebit
{
    public class DirectDebitSubmitWebResponse
    {
        #region Public Properties
        [JsonProperty("userBankAccountId")]
        public int UserBankAccountId { get; set;}
        [JsonProperty("message")]
        public string Message { get; set; }
        [JsonProperty("success")]
        public bool Success { get; set; }
        [JsonProperty("updated")]
        public bool Updated { get; set; }
        [JsonProperty("unauthorized")]
        public bool Unauthorized { get; set; }
        #endregion
    }
}
