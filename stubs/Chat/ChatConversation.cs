// Stand-in for a chat of the chat vendor's SDK: the visitor (name, email and the provider's chat token, from the
// pre-chat form), its state, and the events it tells its listener. A chat starts with the vendor's bot, connected,
// and lasts until it is ended.
namespace ChatSdk
{
    public sealed class ChatVisitor
    {
        public ChatVisitor(string name, string email, string token)
        {
            Name = name;
            Email = email;
            Token = token;
        }

        public string Name { get; }
        public string Email { get; }
        public string Token { get; }
    }

    public interface IChatListener
    {
        void OnChatLoaded();
        void OnChatConnected();
        void OnBotStateChanged(bool isBot);
    }

    public sealed class ChatConversation
    {
        readonly IChatListener _listener;

        internal ChatConversation(ChatAccount account, ChatVisitor visitor, IChatListener listener)
        {
            Account = account;
            Visitor = visitor;
            _listener = listener;
        }

        public ChatAccount Account { get; }
        public ChatVisitor Visitor { get; }
        public bool IsActive { get; private set; }
        public bool IsConnected { get; private set; }
        public bool IsBot { get; private set; }

        internal void Begin()
        {
            IsActive = true;
            _listener?.OnChatLoaded();
            IsConnected = true;
            _listener?.OnChatConnected();
            IsBot = true;
            _listener?.OnBotStateChanged(true);
        }

        public void End()
        {
            IsActive = false;
            IsConnected = false;
        }
    }
}
