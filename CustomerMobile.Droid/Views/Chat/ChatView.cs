using Android.OS;
using Android.Runtime;
using Android.Views;
using CustomerMobile.Core.ViewModels.Chat;
using CustomerMobile.Droid.Converters;
using MvvmCross.Binding.BindingContext;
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
        /// <summary>
        /// Created in OnCreateView and holds the views the bindings below target.
        /// </summary>
        private ChatViewHolder ChatViewHolder;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Must run before CreateBindingSet, which needs a binding context to attach to.
            this.EnsureBindingContextIsSet(inflater);
            ChatViewHolder = new ChatViewHolder(inflater, container, savedInstanceState);

            var set = this.CreateBindingSet<ChatView, ChatViewModel>();
            // The spinner is shown only while IsLoading is true, and collapsed (Gone) rather than
            // hidden otherwise.
            set.Bind(ChatViewHolder.ProgressBar).For(v => v.Visibility).To(vm => vm.IsLoading).WithConversion(new VisibleOrGoneBooleanValueConverter());
            set.Bind(ChatViewHolder.WebViewContainer).For(v => v.Visibility).To(vm => vm.IsChatConnected).WithConversion(new VisibleOrGoneBooleanValueConverter());
            // Inverted converter: the message panel shows only when IsChatAvailable is false.
            set.Bind(ChatViewHolder.MessageContainer).For(v => v.Visibility).To(vm => vm.IsChatAvailable).WithConversion(new InvertVisibleOrGoneBooleanValueConverter());
            set.Bind(ChatViewHolder.MessageText).For(v => v.Text).To(vm => vm.MessageText);
            set.Bind(ChatViewHolder.MessageBtn).For(v => v.Text).To(vm => vm.MessageBtnText);
            set.Bind(ChatViewHolder.MessageBtn).For("Click").To(vm => vm.LeaveUsCommand);
            set.Bind(ChatViewHolder.CloseBtn).For("Click").To(vm => vm.MessageViewCloseCommand);
            set.Apply();

            return ChatViewHolder.MainView;
        }
    }
}
