/*
 * Newtonsoft maps the notificationSettings array and paymentSettings object of a settings response
 * onto these two properties.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Settings
{
    public class SettingsResponse
    {
        [JsonProperty("notificationSettings")]
        public NotificationSetting[] NotificationSettings { get; set; }

        [JsonProperty("paymentSettings")]
        public PaymentSettings PaymentSettings { get; set; }
    }
}
