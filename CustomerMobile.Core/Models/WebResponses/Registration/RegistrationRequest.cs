/*
 * Registration body with email, account number, first and last name, all strings; the account
 * number here is text, not a number.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Registration
{
    public class RegistrationRequest
    {
        [JsonProperty("emailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty("accountNumber")]
        public string AccountNumber { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }
    }
}
