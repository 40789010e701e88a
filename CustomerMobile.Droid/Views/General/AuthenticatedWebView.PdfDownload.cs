/*
 * Handles the end of the PDF download. A cancelled download ends the handler at once, and an error
 * message goes to the view model after the loading animation stops. Otherwise the bytes are
 * written to a file whose URI is offered in a chooser.
 */
using System.IO;
using Android.Content;
using Android.OS;

namespace CustomerMobile.Droid.Views.General
{
    // The rest of AuthenticatedWebView: the downloaded PDF (a bill) is saved and handed to the phone's PDF viewer.
    public partial class AuthenticatedWebView
    {
        void OnPDFDownloadCompleted(object sender, System.Net.DownloadDataCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                return;
            }

            AuthenticatedWebViewModel.StopLoadingAnimation();

            if (e.Error != null)
            {
                AuthenticatedWebViewModel.OnError(e.Error.Message);
                return;
            }

            Android.Net.Uri fileUri;
            // API 29 and up save through the stream-based helper; older versions write to
            // _pdfFilePath and use a plain file URI.
            if ((int)Build.VERSION.SdkInt >= 29)
            {
                fileUri = savePdfFileForAndroidQAndUp(new MemoryStream(e.Result));
            }
            else
            {
                File.WriteAllBytes(_pdfFilePath, e.Result);
                fileUri = Android.Net.Uri.FromFile(new Java.IO.File(_pdfFilePath));
            }

            _pdfIntent = new Intent(Intent.ActionView);
            _pdfIntent.SetDataAndType(fileUri, "application/pdf");
            // Lets the chosen viewer read the file behind the URI.
            _pdfIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
            StartActivity(Intent.CreateChooser(_pdfIntent, AuthenticatedWebViewModel.Title));
        }
    }
}
