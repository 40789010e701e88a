/*
 * Buy-add-on data for roaming packs, with FooterHtml read from the footerHtml key.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class AddonRoaming : BuyAddOnItem
    {
        [JsonProperty("footerHtml")]
        public override string FooterHtml { get; set; }
    }
}
