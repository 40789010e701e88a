/*
 * Screen text for adding a new card: a title, subtitle and button label, plus agreement paragraphs
 * read from agreementContents as a string array.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.DirectDebit
{
    public class DirectDebitCreditNewCardContent
    {
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("subTitle")]
        public string SubTitle { get; set; }
        [JsonProperty("buttonText")]
        public string ButtonText { get; set; }
        [JsonProperty("agreementContents")]
        public string[] AgreementContent { get; set; }
    }
}
