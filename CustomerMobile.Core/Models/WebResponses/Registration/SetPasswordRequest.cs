/*
 * Request body carrying the new password and the token string that goes with it.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Registration
{
    public class SetPasswordRequest
    {
        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("token")]
        public string Token { get; set; }
    }
}
