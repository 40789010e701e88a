/*
 * Request body pairing a chosen date id with a slot type given as a number.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class ChangeOrderDateRequest
    {
        [JsonProperty("dateId")]
        public long DateId { get; set; }

        [JsonProperty("slotType")]
        public int SlotType { get; set; }
    }
}
