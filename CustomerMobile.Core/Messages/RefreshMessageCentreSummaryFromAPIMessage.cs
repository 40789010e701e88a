/*
 * Payload-free bus message asking subscribers to reload the message-centre summary from the API.
 */
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.Messages
{
    public class RefreshMessageCentreSummaryFromAPIMessage : MvxMessage
    {
        public RefreshMessageCentreSummaryFromAPIMessage(object sender) : base(sender) { }
    }
}
