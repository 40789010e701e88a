/*
 * Deserialisation shapes for saved credit cards. One holds a card's id, number, expiry, holder,
 * name, status code and expired flag. A wrapper holds the card array plus its own status code.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.CreditCard
{
    public class CreditCard
    {
        [JsonProperty("userCreditCardId")]
        public int UserCreditCardId { get; set; }

        [JsonProperty("cardNumber")]
        public string CardNumber { get; set; }

        [JsonProperty("dateExpiry")]
        public string DateExpiry { get; set; }

        [JsonProperty("cardHolderName")]
        public string CardHolderName { get; set; }

        [JsonProperty("cardName")]
        public string CardName { get; set; }

        /// <summary>
        /// Typed long here but int on CreditCardsResponse, so moving a value between the two needs
        /// a cast.
        /// </summary>
        [JsonProperty("secondaryStatusCode")]
        public long SecondaryStatusCode { get; set; }
        /// <summary>
        /// Read from the isCreditCardExpired key. The attribute sets the key, so the property name
        /// does not have to match it.
        /// </summary>
        [JsonProperty("isCreditCardExpired")]
        public bool isExpired { get; set; }
    }

    public class CreditCardsResponse
    {
        [JsonProperty("creditCards")]
        public CreditCard[] CreditCards { get; set; }

        [JsonProperty("secondaryStatusCode")]
        public int SecondaryStatusCode { get; set; }
    }
}
