/*
 * Bank account check result; IsValid stays null when the JSON omits it.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Payment
{
    public class ValidateBankAccountResponse
    {
        [JsonProperty("isValid")]
        public bool? IsValid { get; set; }
    }
}
