/*
 * Header of a tracking step: title, subtitle and an array of sub-texts, each with its own text and
 * type.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class TrackYourOrderItemHeader
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("subTitle")]
        public string SubTitle { get; set; }

        [JsonProperty("subTexts")]
        public TrackYourOrderItemSubText[] SubTexts { get; set; }
    }
}
