/*
 * JSON shapes for a SmoothPay screen. A SmoothPayWebResponse holds a title and subtitle, a list of
 * dates, and a payment frequency that contains its payment options. It also holds a button label,
 * a popup with left and right button texts, and a saved-bank-account flag.
 */
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.SmoothPay
{
	public class PaymentOption
	{
		[JsonProperty("Type")]
		public string Type { get; set; }

		[JsonProperty("Description")]
		public string Description { get; set; }

        /// <summary>
        /// Amount is kept as text rather than a number, so any formatting or arithmetic is left to
        /// whoever reads it.
        /// </summary>
        [JsonProperty("Amount")]
        public string Amount { get; set; }
	}

	public class PaymentFrequency
	{
		[JsonProperty("Description")]
		public string Description { get; set; }

		[JsonProperty("PaymentOptions")]
		public PaymentOption[] PaymentOptions { get; set; }
	}

	public class SmoothPayPopup
    {
		[JsonProperty("Description")]
		public string Description { get; set; }

		[JsonProperty("ButtonLeft")]
		public string ButtonLeft { get; set; }

		[JsonProperty("ButtonRight")]
		public string ButtonRight { get; set; }
	}    

    public class SmoothPayWebResponse
	{
		[JsonProperty("Title")]
		public string Title { get; set; }

		[JsonProperty("SubTitle")]
		public string SubTitle { get; set; }

		[JsonProperty("Dates")]
		public DateWebResponse[] Dates { get; set; }

		[JsonProperty("DateTextTitle")]
		public string DateTextTitle { get; set; }

		[JsonProperty("PaymentFrequency")]
		public PaymentFrequency PaymentFrequency { get; set; }

		[JsonProperty("ButtonName")]
		public string ButtonName { get; set; }

		[JsonProperty("Popup")]
		public SmoothPayPopup Popup { get; set; }

        /// <summary>
        /// This is a plain bool, so a missing field reads as false.
        /// </summary>
        [JsonProperty("HasBankAccountSaved")]
        public bool HasBankAccountSaved { get; set; }

		/// <summary>
		/// Excluded from JSON, so deserialisation never fills it. It stays null unless code sets
		/// it.
		/// </summary>
		[JsonIgnore]
		public string ErrorMessage { get; set; }
	}
}
