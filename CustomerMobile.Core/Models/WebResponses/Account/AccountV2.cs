/*
 * Deserialisation shape for one account, mapping short JSON keys to account number, name, category
 * and nickname.
 */
using System;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Account
{
    public class AccountV2
    {
        /// <summary>
        /// Nullable, so an absent or null number stays null instead of becoming 0.
        /// </summary>
        [JsonProperty("num")]
		public Int64? AccountNumber { get; set; }

        [JsonProperty("nam")]
        public string AccountName { get; set; }

        [JsonProperty("cat")]
        public string Category { get; set; }

        [JsonProperty("nic")]
        public string AccountNickName { get; set; }
    }
}
