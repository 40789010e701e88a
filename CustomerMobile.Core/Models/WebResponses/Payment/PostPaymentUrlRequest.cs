/*
 * Payment request body. It holds the customer number, the accounts being paid with their amounts,
 * totals without and with surcharge, the surcharge percentage, method, email, discounts and an
 * optional saved card id.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Payment
{
    public class PostPaymentUrlRequest
    {
        [JsonProperty("customerNumber")]
        public int CustomerNumber { get; set; }

        [JsonProperty("accounts")]
        public PaymentAccount[] Accounts { get; set; }

        [JsonProperty("total")]
        public decimal Total { get; set; }

        [JsonProperty("totalWithSurcharge")]
        public decimal TotalWithSurcharge { get; set; }

        /// <summary>
        /// The class does not derive TotalWithSurcharge from Total and this percentage; whoever
        /// fills the request sets each value separately.
        /// </summary>
        [JsonProperty("surchargePercentage")]
        public decimal SurchargePercentage { get; set; }

        [JsonProperty("paymentMethod")]
        public string PaymentMethod { get; set; }

        [JsonProperty("isAuth")]
        public bool IsAuth { get; set; }

        [JsonProperty("emailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty("discounts")]
        public Discount[] Discounts { get; set; }

        /// <summary>
        /// Null when no saved card is used; Json.NET by default still writes the field, as null.
        /// </summary>
        [JsonProperty("savedCreditCardId")]
        public int? SavedCreditCardId { get; set; }
    }
}
