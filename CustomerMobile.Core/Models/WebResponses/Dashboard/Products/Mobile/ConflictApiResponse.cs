/*
 * Deserialisation shape for a conflict reply, mapping its message key to an error message string.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class ConflictApiResponse
    {
        [JsonProperty("message")]
        public string ErrorMessage { get; set; }
    }
}
