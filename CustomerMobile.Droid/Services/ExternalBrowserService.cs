using Android.App;
using Android.Content;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross.Commands;

namespace CustomerMobile.Droid.Services
{
    public class ExternalBrowserService : IExternalBrowserService
    {
        public void OpenUrl(string url)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            // Application.Context is not an activity, so starting an activity from it needs
            // NewTask; without the flag StartActivity throws.
            intent.SetFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }

        /// <summary>
        /// A form with a file upload: on Android the app's own web view takes file uploads (AuthenticatedWebView shows the
        /// file chooser), so the url is opened in it, through openInternallyCommand.
        /// </summary>
        public void OpenFileUploadingUrl(string url, IMvxCommand openInternallyCommand)
        {
            openInternallyCommand.Execute();
        }
    }
}
