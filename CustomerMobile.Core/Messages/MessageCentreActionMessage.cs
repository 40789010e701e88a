/*
 * Message-bus payload that carries one message-centre Message from its sender to any subscriber
 * that acts on it.
 */
using CustomerMobile.Core.Models.WebResponses.MessageCentre;
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.Messages
{
    public class MessageCentreActionMessage : MvxMessage
    {
        public MessageCentreActionMessage(object sender) : base(sender) { }

        public Message Message { get; set; }
    }
}
