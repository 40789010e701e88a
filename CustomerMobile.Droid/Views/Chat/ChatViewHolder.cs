/*
 * Inflates the bot message button layout and caches its child views, so callers reach each widget
 * through a property instead of repeated lookups. All the work happens in the constructor. The
 * properties can only be set there, while MainView stays a public field.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace CustomerMobile.Droid.Views.Chat
{
    public class ChatViewHolder
    {
        public View MainView;
        public Button MessageBtn { get; private set; }
        public ImageView CloseBtn { get; private set; }
        public TextView MessageText { get; private set; }
        public ViewGroup MainContainer { get; private set; }
        public ViewGroup WebViewContainer { get; private set; }
        public ViewGroup MessageContainer { get; private set; }
        public ProgressBar ProgressBar { get; private set; }

        public ChatViewHolder(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passing false lets container supply layout parameters without adding the view to it,
            // so whoever uses MainView must attach it.
            MainView = inflater.Inflate(Resource.Layout.bot_message_button_layout, container, false);

            MessageBtn = MainView.FindViewById<Button>(Resource.Id.messageBtn);
            CloseBtn = MainView.FindViewById<ImageView>(Resource.Id.closeButton);
            MessageText = MainView.FindViewById<TextView>(Resource.Id.buttomMessageText);
            MainContainer = MainView.FindViewById<ViewGroup>(Resource.Id.messageBtnMainContainer);
            WebViewContainer = MainView.FindViewById<ViewGroup>(Resource.Id.messageBtnWebView);
            MessageContainer = MainView.FindViewById<ViewGroup>(Resource.Id.messageContainer);
            ProgressBar = MainView.FindViewById<ProgressBar>(Resource.Id.chatProgressBar);
        }
    }
}
