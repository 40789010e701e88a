/*
 * Deserialisation shape for a nickname update reply. The flag is nullable, so an absent value is
 * distinct from false.
 */
using System;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class NicknameResponse
    {
        [JsonProperty("nicknameUpdated")]
        public Boolean? IsNicknameUpdated { get; set; }
    }
}
