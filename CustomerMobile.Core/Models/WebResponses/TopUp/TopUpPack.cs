/*
 * One top-up pack: its id as text, a description, and a nullable decimal cost and size. The post
 * request carries PackId as an int instead.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.TopUp
{
    public class TopUpPack
    {
        [JsonProperty("packId")]
        public string PackId { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("cost")]
        public decimal? Cost { get; set; }

        [JsonProperty("packSize")]
        public decimal? PackSize { get; set; }
    }
}
