/*
 * The order result, holding a flag and a message. A missing flag key leaves Successful false.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.LpgTopUp
{
    public class PostLpgOrderResponse
    {
        #region Public Properties
        [JsonProperty("sucessful")]
        public bool Successful { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        #endregion
    }
}
