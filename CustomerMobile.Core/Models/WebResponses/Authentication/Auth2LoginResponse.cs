/*
 * Deserialisation shape for the login response: an authorised flag, user and customer numbers, and
 * the access, refresh, web and chat tokens.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Authentication
{
    public class Auth2LoginResponse
    {
        [JsonProperty("authorised")]
        public bool Authorised { get; set; }

        /// <summary>
        /// UserId and CustomerNumber are non-nullable, so a missing key gives 0.
        /// RefreshTokenResponse declares the same keys as nullable.
        /// </summary>
        [JsonProperty("userId")]
        public long UserId { get; set; }

        [JsonProperty("customerNumber")]
        public long CustomerNumber { get; set; }

        [JsonProperty("accessToken")]
        public string AccessToken { get; set; }

        [JsonProperty("refreshToken")]
        public string RefreshToken { get; set; }

        [JsonProperty("webToken")]
        public string WebToken { get; set; }

        [JsonProperty("chatToken")]
        public string ChatToken { get; set; }
    }
}
