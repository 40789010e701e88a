/*
 * Payment settings read from JSON: bank account number, holder and bank name, authorisation flags
 * for banking and SmoothPay, whether to show payment options, and an EasyPay message.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Settings
{
    public class PaymentSettings
    {
        [JsonProperty("bankAccountNumber")]
        public string BankAccountNumber { get; set; }

        [JsonProperty("accountHolder")]
        public string AccountHolder { get; set; }

        [JsonProperty("bankName")]
        public string BankName { get; set; }

        [JsonProperty("isBankingActionAuthorised")]
        public bool IsBankingActionAuthorised { get; set; }

        [JsonProperty("isSmoothPayActionAuthorised")]
        public bool IsSmoothPayActionAuthorised { get; set; }

        [JsonProperty("shouldDisplayPaymentOptions")]
        public bool ShouldDisplayPaymentOptions { get; set; }

        [JsonProperty("easyPayMessage")]
        public string EasyPayMessage { get; set; }

        /// <summary>
        /// The only nullable flag in this class; the other booleans read as false when absent,
        /// while this one stays null.
        /// </summary>
        [JsonProperty("futurePaymentsPending")]
        public bool? FuturePaymentsPending { get; set; }
    }
}
