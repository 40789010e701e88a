/*
 * One selectable date with its id and time slots; the id and date stay null when the JSON omits
 * them.
 */
using System;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class DateWebResponse
    {
        [JsonProperty("dateId")]
        public long? DateId { get; set; }

        [JsonProperty("date")]
        public DateTime? Date { get; set; }

        [JsonProperty("slots")]
        public SlotWebResponse[] Slots { get; set; }
    }
}
