/*
 * Two payload-free bus messages for refreshing settings: one reads from the cache, and the other's
 * type names no source.
 */
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.Messages
{
    public class RefreshSettingsFromCacheMessage : MvxMessage
    {
        public RefreshSettingsFromCacheMessage(object sender) : base(sender) { }
    }

    public class RefreshSettingsMessage : MvxMessage
    {
        public RefreshSettingsMessage(object sender) : base(sender) { }
    }
}
