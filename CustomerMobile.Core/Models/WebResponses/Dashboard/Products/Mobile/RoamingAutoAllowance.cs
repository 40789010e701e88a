/*
 * Deserialisation shape for the automatic roaming allowance. It holds title, subtitle, price and
 * pack title texts, footer HTML, switch-modal texts for on and off, labels for data, inbound and
 * outbound minutes and text, a pack code, and an active flag.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class RoamingAutoAllowance
    {
        /// <summary>
        /// Holds HTML markup as a raw string; nothing in this model parses or escapes it.
        /// </summary>
        [JsonProperty("footerHtml")]
        public string FooterHtml { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("subTitle")]
        public string SubTitle { get; set; }

        /// <summary>
        /// Price is a string here, unlike InternetPlan.Price, which is a nullable decimal.
        /// </summary>
        [JsonProperty("price")]
        public string Price { get; set; }

        /// <summary>
        /// Non-nullable, so a missing key reads as false.
        /// </summary>
        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("packCode")]
        public string PackCode { get; set; }

        [JsonProperty("modalSwitchTextOn")]
        public string ModalSwitchTextOn { get; set; }

        [JsonProperty("modalSwitchTextOff")]
        public string ModalSwitchTextOff { get; set; }

        [JsonProperty("dataLabel")]
        public string DataLabel { get; set; }

        [JsonProperty("inboundMinutesLabel")]
        public string InboundMinutesLabel { get; set; }

        [JsonProperty("outboundMinutesLabel")]
        public string OutboundMinutesLabel { get; set; }

        [JsonProperty("textLabel")]
        public string TextLabel { get; set; }

        [JsonProperty("packTitle")]
        public string PackTitle { get; set; }
    }
}
