/*
 * Screen text for choosing a saved credit card, with the agreement paragraphs as a string array
 * and the saved cards as CreditCard.CreditCard entries. Both arrays stay null when their keys are
 * missing.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.DirectDebit
{
    public class DirectDebitCreditExistingCardContent
    {
        #region Public Properties
        [JsonProperty("buttonText")]
        public string ButtonText { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("subTitle")]
        public string SubTitle { get; set; }
        [JsonProperty("agreementContents")]
        public string[] AgreementContent { get; set; }
        [JsonProperty("creditCards")]
        public CreditCard.CreditCard[] CreditCards { get; set; }
        #endregion
    }
}
