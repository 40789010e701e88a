/*
 * Payload-free bus message asking subscribers to refresh order tracking.
 */
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.Messages
{
    public class RefreshTrackYourOrderMessage : MvxMessage
    {
        public RefreshTrackYourOrderMessage(object sender) : base(sender) { }
    }
}
