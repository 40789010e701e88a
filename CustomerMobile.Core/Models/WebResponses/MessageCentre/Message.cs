/*
 * Json.NET target for one message-centre item. The nullable id, account number and sent date stay
 * null when the JSON omits them, while a missing read flag becomes false.
 */
using System;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.MessageCentre
{
    public class Message
    {
        [JsonProperty("id")]
        public long? Id { get; set; }

        [JsonProperty("accountNumber")]
        public long? AccountNumber { get; set; }

        [JsonProperty("subject")]
        public string Subject { get; set; }

        [JsonProperty("body")]
        public string Body { get; set; }

        [JsonProperty("dateSent")]
        public DateTime? DateSent { get; set; }

        [JsonProperty("read")]
        public bool Read { get; set; }

        [JsonProperty("priority")]
        public string Priority { get; set; }

        /// <summary>
        /// Null when the JSON has no actions field; otherwise each action carries its own payload
        /// pairs.
        /// </summary>
        [JsonProperty("actions")]
        public MessageAction[] Actions { get; set; }
    }
}
