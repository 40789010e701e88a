/*
 * Everything the manage-plan screen shows for one mobile service: its identity and nickname, plan
 * detail, the three ManagePlanData usage blocks, casual and roaming information, add-ons and the
 * auto-allowance.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class ManagePlanResponse
    {
        /// <summary>
        /// ServiceID and ConsumerNumber are non-nullable longs, so a missing key gives 0 and a JSON
        /// null stops deserialization with an error.
        /// </summary>
        [JsonProperty("serviceId")]
        public long ServiceID { get; set; }

        [JsonProperty("consumerNumber")]
        public long ConsumerNumber { get; set; }

        [JsonProperty("isNickNameSet")]
        public bool IsNickNameSet { get; set; }

        [JsonProperty("nickName")]
        public string NickName { get; set; }

        [JsonProperty("planDetail")]
        public PlanDetail PlanDetail { get; set; }

        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }

        [JsonProperty("casual")]
        public Casual Casual { get; set; }

        [JsonProperty("nicknameModalText")]
        public string NicknameModalText { get; set; }

        /// <summary>
        /// The data, voice and text keys all use ManagePlanData.
        /// </summary>
        [JsonProperty("data")]
        public ManagePlanData MobileData { get; set; }

        [JsonProperty("voice")]
        public ManagePlanData MobileMinutes { get; set; }

        [JsonProperty("text")]
        public ManagePlanData MobileText { get; set; }

        [JsonProperty("roaming")]
        public Roaming[] Roaming { get; set; }

        [JsonProperty("addOn")]
        public Addon Addon { get; set; }

        [JsonProperty("isCurrentlyRoaming")]
        public bool IsCurrentlyRoaming { get; set; }

        /// <summary>
        /// This key is PascalCase, unlike its neighbours. When reading, Newtonsoft falls back to a
        /// case-insensitive match, so an isRoamingPackActive key fills it as well.
        /// </summary>
        [JsonProperty("IsRoamingPackActive")]
        public bool IsRoamingPackActive { get; set; }

        [JsonProperty("autoAllowance")]
        public AutoAllowance AutoAllowance { get; set; }
    }
}
