/*
 * One orderable quantity with its description and cost. Cost is nullable, while Quantity defaults
 * to 0 when its key is missing.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.LpgTopUp
{
    public class GetLpgOptionsResponse
    {
        #region Public Properties
        [JsonProperty("quantity")]
        public int Quantity { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("cost")]
        public decimal? Cost { get; set; }
        #endregion
    }
}
