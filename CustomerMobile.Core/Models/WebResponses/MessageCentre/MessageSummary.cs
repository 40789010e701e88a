/*
 * Unread and unreceived high- and low-priority message counts; each is nullable, so an absent
 * value stays null instead of zero.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.MessageCentre
{
    public class MessageSummary
    {
        [JsonProperty("messagesUnread")]
        public int? MessagesUnread { get; set; }

        [JsonProperty("unreceivedHighPriorityMessages")]
        public int? UnreceivedHighPriorityMessages { get; set; }

        [JsonProperty("unreceivedLowPriorityMessages")]
        public int? UnreceivedLowPriorityMessages { get; set; }
    }
}
