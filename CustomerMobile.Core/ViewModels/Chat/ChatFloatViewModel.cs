/*
 * View model for a floating chat bubble. Prepare registers it in the chat service's callback list,
 * or closes the session and chat view if the session is invalid. After that, the service's
 * unread-count and chatbot-state callbacks keep the bound UnreadCount and IsChatBot up to date.
 * Tapping the bubble removes the registration before asking the navigator to maximise the chat.
 * The other callbacks are accepted but do nothing.
 */
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Chat
{
    public class ChatFloatViewModel : MvxViewModel, IChatServiceCallBack
    {
        ILocalizableStringsService _localizableStringsService;
        IChatNavigatorService _chatNavigatorService;
        public IChatService ChatService { get; private set; }

        int _unreadCount;
        public int UnreadCount
        {
            get => _unreadCount;
            set
            {
                _unreadCount = value;
                RaisePropertyChanged(() => UnreadCount);
            }
        }

        bool _isChatBot;
        public bool IsChatBot
        {
            get => _isChatBot;
            set
            {
                _isChatBot = value;
                RaisePropertyChanged(() => IsChatBot);
            }
        }

        public IMvxCommand ClickCommand => new MvxCommand(() =>
        {
            // Unregistering first means this bubble stops receiving unread and chatbot updates
            // once the maximised chat is shown.
            ChatService.Callbacks.Remove(this);
            _chatNavigatorService.MaximiseChat();
        });

        public ChatFloatViewModel(IChatService chatService, ILocalizableStringsService localizableStringsService, IChatNavigatorService chatNavigatorService)
        {
            ChatService = chatService;
            _localizableStringsService = localizableStringsService;
            _chatNavigatorService = chatNavigatorService;
        }

        public override void Prepare()
        {
            base.Prepare();
            // The registration happens before the validity check. On an invalid session, Close
            // removes it again and Prepare returns without touching the bound properties.
            ChatService.Callbacks.Add(this);
            if (!ChatService.ChatSession.isValid)
            {
                Close();
                return;
            }

            // The badge starts at zero on each Prepare. Later values arrive only through
            // OnUnreadCountUpdate.
            UnreadCount = 0;
            IsChatBot = ChatService.ChatSession.isChatBot;
        }

        /// <summary>
        /// This and the following handlers are empty. Only the unread-count and chatbot-state
        /// callbacks change this view model.
        /// </summary>
        public void OnChatAvilable(bool available)
        {
        }

        public void OnChatClosed()
        {
        }

        public void OnChatConnected()
        {
        }

        public void OnChatDisconnected()
        {
        }

        public void OnChatMessage(string message)
        {
        }

        public void OnChatMinimised()
        {
        }

        public void OnChatLoaded()
        {
        }

        public void OnUnreadCountUpdate(int unread)
        {
            UnreadCount = unread;
        }

        /// <summary>
        /// Used when Prepare finds no valid session. It unregisters this view model, ends the chat
        /// session and then closes the chat view through the navigator.
        /// </summary>
        void Close()
        {
            ChatService.Callbacks.Remove(this);
            ChatService.CloseSession();
            _chatNavigatorService.Close();
        }

        public void OnChatBotStateChange(bool isChatBot)
        {
            IsChatBot = isChatBot;
        }
    }
}
