/*
 * Tracking page header with a plain title, an HTML form of the title, icon and identifier strings,
 * and a flag that reads false when absent.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class TrackYourOrderHeader
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("titleHtml")]
        public string TitleHtml { get; set; }

        [JsonProperty("icon")]
        public string Icon { get; set; }

        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        [JsonProperty("hasAction")]
        public bool HasAction { get; set; }
    }
}
