/*
 * The request body for a bottled gas order. Account, Customer and Quantity are int and Consumer is
 * long, and none of them is nullable, so an unset one is sent as 0 rather than left out. The two
 * instruction strings are sent as they are set.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.LpgTopUp
{
    public class PostLpgOrderRequest
    {
        #region Public Properties
        [JsonProperty("account")]
        public int Account { get; set; }
        [JsonProperty("consumer")]
        public long Consumer { get; set; }
        [JsonProperty("customer")]
        public int Customer { get; set; }
        [JsonProperty("quantity")]
        public int Quantity { get; set; }
        [JsonProperty("specialAccessArrangement")]
        public string SpecialAccessArrangement { get; set; }
        [JsonProperty("specialDeliveryInstructions")]
        public string SpecialDeliveryInstructions { get; set; }
        #endregion
    }
}
