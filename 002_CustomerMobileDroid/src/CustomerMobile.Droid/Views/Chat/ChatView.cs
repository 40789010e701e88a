using Android.Runtime;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace CustomerMobile.Droid.Views.Chat
{
    /// <summary>
    /// The chat dialog that ChatNavigatorService shows over the current activity (tag ChatNavigatorService.CHAT_DIALOG_FRAGMENT_KEY),
    /// with a ChatViewModel. The chat itself is the chat vendor's view, which is not in this build; DashboardView forwards
    /// the file chooser's and the camera permission's results to this fragment.
    /// </summary>
    [Register("ChatView")]
    public class ChatView : MvxDialogFragment
    {
    }
}
