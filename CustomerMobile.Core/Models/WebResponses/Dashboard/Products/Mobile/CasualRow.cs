/*
 * A single row in a casual-use section, with a title, a description and the text of a get-more
 * prompt.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class CasualRow
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("getMoreText")]
        public string GetMoreText { get; set; }
    }
}
