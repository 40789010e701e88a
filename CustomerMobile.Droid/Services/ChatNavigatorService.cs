/*
 * Finds the chat dialog fragment by a fixed tag in the top activity's support fragment manager, so
 * showing and closing it need no stored reference. Show does nothing when no FragmentActivity is
 * on top or a chat is already attached there. Maximise maps to Show and minimise maps to Close.
 * The floating-chat flag is only stored here, for other code to read.
 */
using AndroidX.Fragment.App;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Chat;
using CustomerMobile.Droid.Views.Chat;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace CustomerMobile.Droid.Services
{
    /// <summary>
    /// Shows the chat (ChatView, a dialog fragment with a ChatViewModel) over the current activity. The ChatViewModel
    /// opens the session; when chat is not available (see ChatService) it offers "leave us a message" instead.
    /// </summary>
    public class ChatNavigatorService : IChatNavigatorService
    {
        /// <summary>
        /// Tag used both to add the dialog and to look it up later; Show, Close and GetChatView
        /// must all use the same value.
        /// </summary>
        public const string CHAT_DIALOG_FRAGMENT_KEY = "CHAT_DIALOG_FRAGMENT_KEY";

        private readonly IChatService _chatService;

        public bool ShouldDisplayFloatingChat { get; private set; }

        public ChatNavigatorService(IChatService chatService)
        {
            _chatService = chatService;
        }

        public void Show()
        {
            var activity = GetTopActivity();
            // This check keeps a second chat dialog from opening in the same activity.
            if (activity == null || GetChatView(activity) != null)
            {
                return;
            }

            // A new view model is built with its dependencies injected each time. Prepare is
            // called by hand because this view model is not created through navigation.
            var chatViewModel = Mvx.IoCProvider.IoCConstruct<ChatViewModel>();
            chatViewModel.Prepare();
            var chatView = new ChatView();
            chatView.DataContext = chatViewModel;
            chatView.Show(activity.SupportFragmentManager, CHAT_DIALOG_FRAGMENT_KEY);
        }

        public void MaximiseChat()
        {
            Show();
        }

        public void Close()
        {
            var activity = GetTopActivity();
            if (activity != null)
            {
                GetChatView(activity)?.Dismiss();
            }
        }

        public void Minimise()
        {
            Close();
        }

        public void ShouldDisplayFloatChat(bool shouldDisplay)
        {
            ShouldDisplayFloatingChat = shouldDisplay;
        }

        private FragmentActivity GetTopActivity()
        {
            // A top activity that is not a FragmentActivity yields null, which Show and Close
            // treat as nothing to do.
            return Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity as FragmentActivity;
        }

        private ChatView GetChatView(FragmentActivity activity)
        {
            return activity.SupportFragmentManager.FindFragmentByTag(CHAT_DIALOG_FRAGMENT_KEY) as ChatView;
        }
    }
}
