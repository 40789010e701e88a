// Stand-in for the chat vendor SDK's controller and the vendor's chat service behind it: it says whether chat is
// available to the account and starts chats. The vendor serves chat only to an account it knows: here, chat is
// available when the settings name an account (AccountKey); with none, as shipped, it is not.
using System.Threading.Tasks;

namespace ChatSdk
{
    public sealed class ChatController
    {
        readonly ChatAccount _account;

        public ChatController(ChatAccount account)
        {
            _account = account;
        }

        public bool IsAvailable => !string.IsNullOrEmpty(_account.AccountKey);

        public Task<bool> CheckAvailabilityAsync() => Task.FromResult(IsAvailable);

        /// <summary>Starts a chat for the visitor, told to the listener as it goes; null when chat is not available.</summary>
        public ChatConversation StartChat(ChatVisitor visitor, IChatListener listener)
        {
            if (!IsAvailable) return null;
            var conversation = new ChatConversation(_account, visitor, listener);
            conversation.Begin();
            return conversation;
        }
    }
}
