/*
 * The billing part of the dashboard: current balance, last payment, pay method and payment
 * options, plus one Balance per bill in Balances. Newtonsoft.Json fills it from the keys in the
 * attributes. Nullable fields stay null when their key is missing, and Balances stays null rather
 * than empty when no bills are sent.
 */
using CustomerMobile.Core.Models.WebResponses.Payment;
using Newtonsoft.Json;
using System;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard
{
    public class BalanceSummary
    {
        [JsonProperty("paymentOptions")]
        public PaymentOption[] PaymentOptions { get; set; }
        [JsonProperty("currentBalance")]
        public decimal? CurrentBalance { get; set; }
        [JsonProperty("balances")]
        public Balance[] Balances { get; set; }
        [JsonProperty("lastPaymentDate")]
        public DateTime? LastPaymentDate { get; set; }
        [JsonProperty("lastPaymentAmount")]
        public decimal? LastPaymentAmount { get; set; }
        [JsonProperty("offline")]
        public bool? Offline { get; set; }
        [JsonProperty("showDirectDebitMessage")]
        public bool? ShowDirectDebitMessage { get; set; }
        [JsonProperty("payMethod")]
        public string PayMethod { get; set;}
        [JsonProperty("accountPaymentStateText")]
        public string AccountPaymentStateText { get; set; }
    }
}
