/*
 * Bus message asking subscribers to reload the message-centre list. The static helper resolves the
 * messenger from the IoC container and publishes it.
 */
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.Messages
{
    public class RefreshMessageCentreListMessage : MvxMessage
    {
        public RefreshMessageCentreListMessage(object sender) : base(sender) { }

        /// <summary>
        /// Publishes every time it is called, with no login check, unlike the push-notification
        /// helper.
        /// </summary>
        public static void RefreshMessageCentreList(object sender)
        {
            var messageBus = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            messageBus.Publish(new RefreshMessageCentreListMessage(sender));
        }
    }
}
