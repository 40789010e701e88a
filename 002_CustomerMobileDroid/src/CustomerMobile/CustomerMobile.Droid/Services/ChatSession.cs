using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Droid.Services
{
    /// <summary>
    /// A chat session of ChatService. The chat vendor's SDK is not in this build, so the session it opens is not valid and
    /// chat is not available.
    /// </summary>
    public class ChatSession : IChatSession
    {
        // Request codes of the chat's file chooser and camera permission, whose results DashboardView hands to the ChatView
        public const int REQUEST_SELECT_FILE = 1001;
        public const int REQUEST_CAMERA = 1002;

        public bool isAvailable { get; private set; }
        public bool isValid { get; private set; }
        public bool isConnected { get; private set; }
        public bool isChatBot { get; private set; }

        public ChatSession(bool isValid, bool isAvailable)
        {
            this.isValid = isValid;
            this.isAvailable = isAvailable;
        }
    }
}
