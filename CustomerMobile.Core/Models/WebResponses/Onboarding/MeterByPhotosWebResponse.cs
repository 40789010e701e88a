/*
 * One meter entry with a title, a serial number, an upload URL and a file name, all strings read
 * from JSON.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Onboarding
{
    public class MeterByPhotosWebResponse
    {
        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("meterSerialNo")]
        public string MeterSerialNo { get; set; }

        [JsonProperty("uploadUrl")]
        public string UploadUrl { get; set; }

        [JsonProperty("fileName")]
        public string FileName { get; set; }
    }
}
