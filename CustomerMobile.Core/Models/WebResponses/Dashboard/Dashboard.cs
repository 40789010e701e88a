/*
 * The root object of the dashboard response, gathering billing, products, messages, tracking and a
 * set of link strings into one model that Newtonsoft.Json fills from the keys named in the
 * attributes. Several property names differ from their keys, so the attribute string decides what
 * is read, not the property name. Nested parts stay null when the server omits them.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Tracking;
using CustomerMobile.Core.Models.WebResponses.MessageCentre;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard
{
    public class Dashboard
    {
        /// <summary>
        /// This is bound to the key billSummary. Renaming the property does not change what is
        /// read, but editing the attribute string does.
        /// </summary>
        [JsonProperty("billSummary")]
        public BalanceSummary BalanceSummary { get; set; }
        [JsonProperty("products")]
        public ProductSummary ProductSummary { get; set; }
        [JsonProperty("surcharge")]
        public decimal? Surcharge { get; set; }
        [JsonProperty("lpgDeliveryCancelFee")]
        public decimal? LPGDeliveryCancelFee { get; set; }
        [JsonProperty("messageSummary")]
        public MessageSummary MessageSummary { get; set; }
        [JsonProperty("bankingTermsandConditions")]
        public string BankingTermsAndConditionsUrl { get; set; }
        [JsonProperty("directDebitTermsandConditions")]
        public string DirectDebitTermsAndConditions { get; set; }
        [JsonProperty("creditCardDirectDebitTermsAndConditions")]
        public string CreditCardDirectDebitTermsAndConditionsUrl { get; set; }
        [JsonProperty("smoothPayTermsAndConditions")]
        public string SmoothPayTermsAndConditionsUrl { get; set; }
        [JsonProperty("personalSettingsUrl")]
        public string PersonalSettingsUrl { get; set; }
        [JsonProperty("manageAccountsUrl")]
        public string ManageAccountsUrl { get; set; }
        [JsonProperty("privacyPolicyUrl")]
        public string PrivacyPolicyUrl { get; set; }
        [JsonProperty("generalTermsAndConditions")]
        public string TermsAndConditionsUrl { get; set; }
        [JsonProperty("faqUrl")]
        public string FaqUrl { get; set; }
        [JsonProperty("contactUsUrl")]
        public string ContactUsUrl { get; set; }
        [JsonProperty("waitWindowDelay")]
        public int? WaitWindowDelay { get; set; }
        [JsonProperty("chatUrl")]
        public string WebChatUrl { get; set; }
        /// <summary>
        /// Unlike the other flags this bool is not nullable, so a missing key leaves it false.
        /// </summary>
        [JsonProperty("showWhatsNew")]
        public bool ShowWhatsNew { get; set; }
        [JsonProperty("understandMyBillUrl")]
        public string UnderstandMyBillUrl { get; set; }
        /// <summary>
        /// An array of addresses, each grouping its own TrackingItem entries, read from the key
        /// tracking.
        /// </summary>
        [JsonProperty("tracking")]
        public TrackingAddress[] TrackingAddress { get; set; }
        [JsonProperty("transactionHistoryUrl")]
        public string TransactionHistoryUrl { get; set; }
    }
}
