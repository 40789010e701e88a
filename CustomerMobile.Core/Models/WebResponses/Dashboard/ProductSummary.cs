/*
 * Groups the customer's services by kind, one array per JSON key, and adds IsEmpty to report
 * whether any service came back at all. Energy and reticulated gas share the Energy type but bind
 * to different keys.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Wireless;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard
{
    public class ProductSummary
    {
        [JsonProperty("mobile")]
        public Mobile[] Mobile { get; set; }
        [JsonProperty("energy")]
        public Energy[] Energy { get; set; }
        [JsonProperty("internet")]
        public Internet[] Internet { get; set; }
        [JsonProperty("wirelessBroadband")]
        public WirelessBroadband[] WirelessBroadband { get; set; }
        [JsonProperty("phone")]
        public Phone[] Phone { get; set; }
        [JsonProperty("bottledGas")]
        public BottledGas[] BottledGas { get; set; }
        [JsonProperty("reticulatedGas")]
        public Energy[] ReticulatedGas { get; set; }
        [JsonProperty("systemMessages")]
        public SystemMessages[] SystemMessages { get; set; }

        /// <summary>
        /// IsEmpty is computed on each read and has no setter, so deserialization never fills it.
        /// It is true when every service array is null or has length zero. SystemMessages is not
        /// checked, so a summary holding only system messages still counts as empty. Example:
        /// Mobile null, Energy empty and one Phone entry gives false.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return (Mobile == null || Mobile.Length == 0)
                        && (Energy == null || Energy.Length == 0)
                        && (Internet == null || Internet.Length == 0)
                        && (WirelessBroadband == null || WirelessBroadband.Length == 0)
                        && (Phone == null || Phone.Length == 0)
                        && (BottledGas == null || BottledGas.Length == 0)
                        && (ReticulatedGas == null || ReticulatedGas.Length == 0);
            }
        }
    }
}
