/*
 * Payload-free bus message asking subscribers to reload the menu from the API.
 */
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.Messages
{
    public class RefreshMenuFromAPIMessages : MvxMessage
    {
        public RefreshMenuFromAPIMessages(object sender) : base(sender) { }
    }
}
