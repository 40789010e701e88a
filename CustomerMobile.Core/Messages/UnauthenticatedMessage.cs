/*
 * Bus message for an unauthenticated session. The constructor flag tells subscribers whether to
 * display a message.
 */
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.Messages
{
    public class UnauthenticatedMessage : MvxMessage
    {
        public UnauthenticatedMessage(object sender, bool displayMessage) : base(sender)
        {
            DisplayMessage = displayMessage;
        }

		public bool DisplayMessage { get; set; }
    }
}
