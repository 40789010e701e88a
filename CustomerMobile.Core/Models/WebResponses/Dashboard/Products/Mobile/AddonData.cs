/*
 * Buy-add-on screen data for data packs, whose footer HTML is read from the descriptionHtml key.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class AddonData : BuyAddOnItem
    {
        [JsonProperty("descriptionHtml")]
        public override string FooterHtml { get; set; }
    }
}
