/*
 * Payload-free bus message telling subscribers to reload bank details.
 */
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.Messages
{
    public class RefreshBankDetailsMessage : MvxMessage
    {
        public RefreshBankDetailsMessage(object sender) : base(sender) { }
    }
}
