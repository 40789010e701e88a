/*
 * Wraps the chat vendor's controller so the app keeps one conversation at a time, and passes the
 * controller's listener events on to each registered callback. OpenSession ends any earlier
 * conversation, builds a visitor from the account and stored customer details, and starts a chat
 * with this object as the listener. It then publishes a new ChatSession snapshot holding the
 * controller's availability. CloseSession ends the conversation but keeps the last known
 * availability, while isChatAvailable asks the vendor again without changing the session.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ChatSdk;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;

namespace CustomerMobile.Droid.Services
{
    /// <summary>
    /// The chat, through the chat vendor's SDK (stubs/Chat stands in for it), for the vendor account that the
    /// StringConstants.Chat settings name. The vendor says whether chat is available; a session opened when it is not is
    /// not valid, and the callers then offer "leave us a message" instead.
    /// </summary>
    public class ChatService : IChatService, IChatListener
    {
        /// <summary>
        /// Built once in the constructor for the account in StringConstants.Chat, and reused by
        /// every session.
        /// </summary>
        private readonly ChatController _chatController;
        private readonly ISecureStorageService _secureStorageService;
        /// <summary>
        /// The current conversation: null before the first OpenSession and after CloseSession.
        /// </summary>
        private ChatConversation _conversation;

        public ChatService(ISecureStorageService secureStorageService)
        {
            _secureStorageService = secureStorageService;
            _chatController = new ChatController(new ChatAccount(StringConstants.Chat.AccountKey, StringConstants.Chat.AppName,
                StringConstants.Chat.DomainURL, StringConstants.Chat.DomainCdnURL, StringConstants.Chat.MobileSiteURL));
        }

        /// <summary>
        /// Starts with no conversation and availability false, so callers can read it before
        /// OpenSession.
        /// </summary>
        public IChatSession ChatSession { get; private set; } = new ChatSession(null, false);

        public List<IChatServiceCallBack> Callbacks { get; } = new List<IChatServiceCallBack>();

        public void OpenSession()
        {
            // Ends a conversation left from an earlier call, so it does not keep running once it
            // is replaced.
            _conversation?.End();
            // The display name comes from the account service and the other two values from secure
            // storage; a stored value that was never saved is null.
            var visitor = new ChatVisitor(Mvx.IoCProvider.Resolve<IAccountInfoService>().CustomerName,
                _secureStorageService.GetValue("Storage.CustomerName"), _secureStorageService.GetValue("Storage.ChatToken"));
            _conversation = _chatController.StartChat(visitor, this);
            ChatSession = new ChatSession(_conversation, _chatController.IsAvailable);
            Notify(callback => callback.OnChatAvilable(ChatSession.isAvailable));
        }

        public void CloseSession()
        {
            _conversation?.End();
            _conversation = null;
            // Keeps the availability last seen, so after closing, callers still know whether to
            // offer chat or a message.
            ChatSession = new ChatSession(null, ChatSession.isAvailable);
        }

        public Task<bool> isChatAvailable()
        {
            return _chatController.CheckAvailabilityAsync();
        }

        public void OnChatLoaded() => Notify(callback => callback.OnChatLoaded());

        public void OnChatConnected() => Notify(callback => callback.OnChatConnected());

        public void OnBotStateChanged(bool isBot) => Notify(callback => callback.OnChatBotStateChange(isBot));

        private void Notify(System.Action<IChatServiceCallBack> call)
        {
            // Iterates over a copy, so a callback may add or remove callbacks while it is being
            // notified.
            foreach (var callback in Callbacks.ToList())
            {
                call(callback);
            }
        }
    }
}
