/*
 * One casual-use section: a heading, a list of rows and footer HTML. Rows stays null when its key
 * is missing.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class CasualDataInfo
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("subTitle")]
        public string SubTitle { get; set; }

        [JsonProperty("rows")]
        public CasualRow[] Rows { get; set; }

        [JsonProperty("footerHtml")]
        public string FooterHtml { get; set; }
    }
}
