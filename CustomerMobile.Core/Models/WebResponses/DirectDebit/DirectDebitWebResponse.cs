/*
 * Content for the direct debit setup screen: labels for the bank account and credit card options,
 * popup titles, and nested content for the existing-card and new-card paths. Several keys differ
 * from the property names, for example buttonText feeds NextButtonText.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.DirectDebit
{
    public class DirectDebitWebResponse
    {
        #region Public Properties
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("subTitle")]
        public string SubTitle { get; set; }
        [JsonProperty("buttonText")]
        public string NextButtonText { get; set; }
        [JsonProperty("bankAccountOptionText")]
        public string FromBankAccountOptionText { get; set; }
        [JsonProperty("creditCardOptionText")]
        public string FromCreditCardOptionText { get; set; }
        /// <summary>
        /// ShowExistingOption and HasBankAccountSaved are plain bools, so a missing key leaves them
        /// false.
        /// </summary>
        [JsonProperty("showExistingOption")]
        public bool ShowExistingOption { get; set; }
        [JsonProperty("directDebitPopupTitle")]
        public string DirectDebitPopupTitle { get; set; }
        [JsonProperty("creditCardPopupTitle")]
        public string CreditCardPopupTitle { get; set; }
        [JsonProperty("chooseExistingButtonText")]
        public string ChooseExistingButtonText { get; set; }
        [JsonProperty("addNewButtonText")]
        public string AddNewButtonText { get; set; }
        [JsonProperty("existingContent")]
        public DirectDebitCreditExistingCardContent ExistingContent { get; set; }
        [JsonProperty("newContent")]
        public DirectDebitCreditNewCardContent NewContent { get; set; }
        [JsonProperty("hasBankAccountSaved")]
        public bool HasBankAccountSaved { get; set; }
        /// <summary>
        /// JsonIgnore keeps this property out of both reading and writing, so it stays null unless
        /// it is assigned in code.
        /// </summary>
        [JsonIgnore]
        public string ErrorMessage { get; set; }
        #endregion
    }
}
