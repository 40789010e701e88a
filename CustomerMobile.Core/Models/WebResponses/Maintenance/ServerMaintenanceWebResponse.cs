/*
 * Tells the app whether the server is offline, with a heading and details read from offlineHeading
 * and offlineDetails, plus store links for iOS and Android. The two flags are nullable, so a
 * missing key yields null rather than false.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Maintenance
{
    public class ServerMaintenanceWebResponse
    {
        [JsonProperty("offline")]
        public bool? Offline { get; set; }

        [JsonProperty("offlineHeading")]
        public string Title { get; set; }

        [JsonProperty("offlineDetails")]
        public string Message { get; set; }

        [JsonProperty("storeLink")]
        public bool? IsStoreLink { get; set; }

        [JsonProperty("iOSAppStorelURL")]
        public string iOSAppStorelURL { get; set; }

        [JsonProperty("androidPlayStorelURL")]
        public string AndroidPlayStorelURL { get; set; }
    }
}
