/*
 * Listener contract for chat events; IChatService keeps these listeners in its Callbacks list, and
 * each method reports one event, such as a load, a connection or a new unread count.
 */
namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IChatServiceCallBack
    {
        void OnChatLoaded();
        void OnChatMinimised();
        void OnChatClosed();
        void OnChatConnected();
        void OnChatDisconnected();
        void OnChatAvilable(bool available);
        void OnChatMessage(string message);
        void OnUnreadCountUpdate(int unread);
        void OnChatBotStateChange(bool isChatBot);
    }
}
