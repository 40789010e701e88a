/*
 * The common shape of the buy-add-on screens: title, subtitle, available packs, switch text and a
 * footer.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public abstract class BuyAddOnItem
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("subTitle")]
        public string SubTitle { get; set; }

        [JsonProperty("availablePacks")]
        public BuyAddonPack[] Packs { get; set; }

        /// <summary>
        /// FooterHtml has no JsonProperty here. Each subclass overrides it with its own key, either
        /// descriptionHtml or footerHtml, so callers read FooterHtml the same way for every kind.
        /// </summary>
        public virtual string FooterHtml { get; set; }

        [JsonProperty("modalSwitchTextOn")]
        public string ModalSwitchTextOn { get; set; }
    }
}
