using ChatSdk;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Droid.Services
{
    /// <summary>
    /// A chat session of ChatService: the chat vendor's conversation (none when chat was not available), seen as it goes.
    /// </summary>
    public class ChatSession : IChatSession
    {
        // Request codes of the chat's file chooser and camera permission, whose results DashboardView hands to the ChatView
        public const int REQUEST_SELECT_FILE = 1001;
        public const int REQUEST_CAMERA = 1002;

        private readonly ChatConversation _conversation;

        /// <summary>
        /// Fixed at construction, unlike the flags below, which follow the conversation live.
        /// </summary>
        public bool isAvailable { get; private set; }
        /// <summary>
        /// All three are false without a conversation, so a session opened while chat was
        /// unavailable is never valid.
        /// </summary>
        public bool isValid => _conversation?.IsActive == true;
        public bool isConnected => _conversation?.IsConnected == true;
        public bool isChatBot => _conversation?.IsBot == true;

        public ChatSession(ChatConversation conversation, bool isAvailable)
        {
            _conversation = conversation;
            this.isAvailable = isAvailable;
        }
    }
}
