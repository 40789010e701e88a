/*
 * Body naming an email address and a flag for registering via code, which is written as false
 * unless set.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Registration
{
    public class ResendEmailRequest
    {
        [JsonProperty("emailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty("isRegisterViaCode")]
        public bool IsRegisterViaCode { get; set; }
    }
}
