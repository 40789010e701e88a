/*
 * Token lookup result with a state string, the email and name it belongs to, and the reset token;
 * EnterCodeModel pairs it with a status code.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Registration
{
    public class ResetPasswordTokenResponse
    {
        [JsonProperty("resetPasswordTokenState")]
        public string ResetPasswordTokenState { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("resetPasswordToken")]
        public string ResetPasswordToken { get; set; }
    }
}
