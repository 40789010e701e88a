/*
 * Deserialisation shape for a token refresh response, using the same JSON keys as
 * Auth2LoginResponse.
 */
using System;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Authentication
{
    public class RefreshTokenResponse
    {
        [JsonProperty("authorised")]
        public bool Authorised { get; set; }

        /// <summary>
        /// Unlike the login response, these numbers are nullable, so an absent or null user or
        /// customer number stays null.
        /// </summary>
        [JsonProperty("userId")]
        public Int64? UserId { get; set; }

        [JsonProperty("customerNumber")]
        public Int64? CustomerNumber { get; set; }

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
