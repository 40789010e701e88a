/*
 * Body for posting a top-up pack choice. It carries the customer, pack and account numbers, all
 * nullable, plus the internet service account name.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.TopUp
{
    public class PostTopUpPackRequest
    {
        [JsonProperty("customerNo")]
        public int? CustomerNumber { get; set; }

        [JsonProperty("packId")]
        public int? PackId { get; set; }

        [JsonProperty("accountNo")]
        public int? AccountNo { get; set; }

		[JsonProperty("internetServiceAccountName")]
		public string InternetServiceAccountName { get; set; }
    }
}
