/*
 * Payload-free bus message telling subscribers to reload the credit card list.
 */
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.Messages
{
    public class RefreshCreditCardListMessage : MvxMessage
    {
        public RefreshCreditCardListMessage(object sender) : base(sender) { }
    }
}
