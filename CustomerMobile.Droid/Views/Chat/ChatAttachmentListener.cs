using Android.Webkit;

namespace CustomerMobile.Droid.Views.Chat
{
    /// <summary>
    /// Asks the host to open a file chooser for a chat attachment.
    /// </summary>
    public interface ChatAttachmentListener
    {
        void OnChatFileChooser(IValueCallback filePathCallback);
    }
}
