/*
 * Deserialisation shape for the claims of an access token: user and installation identity,
 * customer number and name, an array of accounts, a version string and two numeric time values.
 */
using CustomerMobile.Core.Models.WebResponses.Account;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Authentication
{
    public class AccessTokenModel
    {
        [JsonProperty("sub")]
        public string UserName { get; set; }

        [JsonProperty("uid")]
        public string UserId { get; set; }

        [JsonProperty("iid")]
        public string InstallationId { get; set; }

        [JsonProperty("typ")]
        public string TokenType { get; set; }

        /// <summary>
        /// Typed as a string, unlike Exp and Nbf, so no date or number conversion happens in this
        /// model.
        /// </summary>
        [JsonProperty("iat")]
        public string TokenCreationDate { get; set; }

        [JsonProperty("num")]
        public string CustomerNo { get; set; }

        [JsonProperty("nam")]
        public string CustomerName { get; set; }

        [JsonProperty("acc")]
        public AccountV2[] Accounts { get; set; }

        [JsonProperty("ver")]
        public string Ver { get; set; }
		/// <summary>
		/// Exp and Nbf are non-nullable longs, so a missing key deserialises to 0.
		/// </summary>
		[JsonProperty("exp")]
		public long Exp { get; set; }

		[JsonProperty("nbf")]
		public long Nbf { get; set; }
	}
}
