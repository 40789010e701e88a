/*
 * One bill entry of the dashboard's balance data, filled by Newtonsoft.Json from the keys named in
 * each JsonProperty attribute. Almost every scalar is nullable, so a key that is absent or null
 * comes through as null rather than as zero or false, and callers must check HasValue. The nested
 * prompt-payment block, products and discounts stay null when the server leaves them out.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Balances;
using Newtonsoft.Json;
using System;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard
{
    public class Balance
    {
        [JsonProperty("dueDate")]
        public DateTime? DueDate { get; set; }
        [JsonProperty("amount")]
        public decimal? Amount { get; set; }
        [JsonProperty("isOverdue")]
        public bool? IsOverdue { get; set; }
        [JsonProperty("showOverdue")]
        public bool? ShowOverdue { get; set; }
        [JsonProperty("isBillBreakdown")]
        public bool? IsBillBreakdown { get; set; }
        [JsonProperty("isLatestBill")]
        public bool? IsLatestBill { get; set; }
        /// <summary>
        /// HasPromptPaymentDiscount and PromptPaymentDiscount are read separately, so one can be
        /// set while the other is null, and nothing here ties them together.
        /// </summary>
        [JsonProperty("hasPromptPaymentDiscount")]
        public bool? HasPromptPaymentDiscount { get; set; }
        [JsonProperty("promptPaymentDiscount")]
        public PromptPaymentDiscount PromptPaymentDiscount { get; set; }
        [JsonProperty("minimumPaymentForPPDReinstate")]
        public decimal? MinimumPaymentForPPDReinstate { get; set; }
        [JsonProperty("totalAmountText")]
        public string TotalAmountText { get; set; }
        [JsonProperty("products")]
        public Product[] Products { get; set; }
        [JsonProperty("billPDFLink")]
        public string BillPdfLink { get; set; }
        [JsonProperty("billIssueDate")]
        public DateTime? BillIssueDate { get; set; }
        [JsonProperty("discounts")]
        public Discount[] Discounts { get; set; }
    }
}
