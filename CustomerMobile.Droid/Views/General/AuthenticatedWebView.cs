/*
 * Shows a bound URL in an Android WebView with the view model's request headers, or downloads a
 * bill PDF into app storage, depending on the view type the view model binds in. The web view
 * client watches page loads for bill links and sends them to the same download method. The chrome
 * client opens an image picker for the page's file inputs and parks its callback on the activity.
 * The activity answers that callback in OnActivityResult, asking for read-storage permission first
 * where needed and replaying the stored result once permission is granted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Webkit;
using CustomerMobile.Core;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using Xamarin.Essentials;
using Environment = Android.OS.Environment;

namespace CustomerMobile.Droid.Views.General
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public partial class AuthenticatedWebView : BaseModalActionBarActivity
    {

        /// <summary>
        /// Folder for downloaded bills: a Bills subfolder of the app's external Downloads
        /// directory, or just "/Bills" if that directory is null.
        /// </summary>
        string _pdfPath;
        const string _pdfFileName = "Bill.pdf";
        /// <summary>
        /// Full path of the last download, deleted again when the user leaves a PDF-type screen.
        /// </summary>
        string _pdfFilePath;
        /// <summary>
        /// One client is reused for every download, so headers set on it persist between calls
        /// unless removed.
        /// </summary>
        System.Net.WebClient _webClient;
        WebView _webView;
        Intent _pdfIntent;
        /// <summary>
        /// Request code passed to the chooser launch; OnActivityResult uses it to tell file picks
        /// from other results.
        /// </summary>
        public const int FilechooserResultCode = 1234;

        public const int PermissionRequestCode = 9111;
        /// <summary>
        /// Chooser result held back while read-storage permission is requested, replayed from
        /// OnRequestPermissionsResult.
        /// </summary>
        int _fileRequestCode;

        /// <summary>
        /// Set by the chrome client when the page opens a file chooser, and cleared once it has
        /// been answered.
        /// </summary>
        public IValueCallback FilePathCallback { get; set; }

        Result _fileResultCode;

        Intent _fileData;

        WebViewType _webViewType;

        /// <summary>
        /// Null if the bound view model is of another type.
        /// </summary>
        public AuthenticatedWebViewModel AuthenticatedWebViewModel
        {
            get { return ViewModel as AuthenticatedWebViewModel; }
        }

        /// <summary>
        /// Assigned by the binding in OnCreate; each assignment starts the matching load, so
        /// setting it again reloads.
        /// </summary>
        public WebViewType WebViewType
        {
            get => _webViewType;
            set
            {
                _webViewType = value;

                // WebView and PDF types fetch the document through the WebClient; every other type
                // loads the URL in the WebView itself.
                switch (WebViewType)
                {
                    case WebViewType.WebView:
                    case WebViewType.PDF:
                        DownloadPDFDocument();
                        break;

                    case WebViewType.PDFViewerJS:
                    case WebViewType.Website:
                    case WebViewType.UnauthenticatedWebSite:
                        LoadUrl();
                        break;

                    // Same call as the cases above; LoadUrl itself leaves out the headers for this
                    // type.
                    case WebViewType.PDFViewerGoogle:
                        LoadUrl();
                        break;
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.view_webview);

            //Required for using system uri's (used for sharing the downloaded file)
            StrictMode.VmPolicy.Builder strictMode = new StrictMode.VmPolicy.Builder();
            StrictMode.SetVmPolicy(strictMode.Build());

            _pdfPath = $"{Setup.Context.GetExternalFilesDir(Environment.DirectoryDownloads)?.ToString()}/Bills";

            _webClient = new System.Net.WebClient();

            _webView = FindViewById<WebView>(Resource.Id.webview);

            // The chrome client needs the activity to hand picked files back through
            // FilePathCallback.
            _webView.SetWebChromeClient(new AuthenticatedWebChromeClient(this));
            SetUpActionBar();

            SetUpBackButton(false, false);

            // The binding is applied last, because its first value runs the WebViewType setter,
            // which uses the web client and web view created above.
            var set = this.CreateBindingSet<AuthenticatedWebView, AuthenticatedWebViewModel>();

            set.Bind(this).For(v => v.WebViewType).To(vm => vm.WebViewType);

            set.Apply();
        }

        /// <summary>
        /// Downloads from the view model's URL when no link is given, or from a link found inside
        /// the page; completion is handled by OnPDFDownloadCompleted.
        /// </summary>
        public void DownloadPDFDocument(string pdfLinkInsideWebView = "")
        {
            // A request made while a download is still running is dropped, not queued.
            if (_webClient.IsBusy)
                return;

            AuthenticatedWebViewModel.ShowLoadingAnimation(true);

            // Each download uses the same file name, so any earlier bill file is removed first.
            _pdfFilePath = System.IO.Path.Combine(_pdfPath, _pdfFileName);

            if (!System.IO.Directory.Exists(_pdfPath))
            {
                System.IO.Directory.CreateDirectory(_pdfPath);
            }
            else if (System.IO.File.Exists(_pdfFilePath))
            {
                System.IO.File.Delete(_pdfFilePath);
            }

            var uri = pdfLinkInsideWebView.Equals(string.Empty) ? new System.Uri(AuthenticatedWebViewModel.UrlString) : new System.Uri(pdfLinkInsideWebView);
            // View model headers go only to the portal's own scheme, host and port, so links to
            // other servers get none.
            var sendHeaders = IsSameServerAsPortal(uri);

            var requestHeaders = new Dictionary<string, string>();
            var headerDictionary = AuthenticatedWebViewModel.HeadersForPdfRequest;
            // Headers are removed in the other case because the shared client keeps them from
            // earlier downloads.
            foreach (var header in headerDictionary)
            {
                if (sendHeaders)
                {
                    requestHeaders.Add(header.Key, header.Value);
                    _webClient.Headers.Set(header.Key, header.Value);
                }
                else
                {
                    _webClient.Headers.Remove(header.Key);
                }
            }


            // Detaching before attaching keeps exactly one subscription per handler however many
            // downloads run.
            _webClient.DownloadDataCompleted -= OnPDFDownloadCompleted;
            _webClient.DownloadProgressChanged -= DownloadProgressDidChange;
            _webClient.DownloadDataCompleted += OnPDFDownloadCompleted;
            _webClient.DownloadProgressChanged += DownloadProgressDidChange;
            _webClient.DownloadDataAsync(uri);
        }

        /// <summary>
        /// For example, two URLs with the same scheme, host and port that differ only in letter
        /// case or path compare equal; a different port or scheme does not.
        /// </summary>
        bool IsSameServerAsPortal(System.Uri uri)
        {
            // If the portal URL cannot be parsed as absolute, nothing counts as the same server.
            if (!System.Uri.TryCreate(AuthenticatedWebViewModel.UrlString, UriKind.Absolute, out var portalUri))
                return false;

            return System.Uri.Compare(uri, portalUri, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Each progress event asks the view model to check the connection.
        /// </summary>
        void DownloadProgressDidChange(object sender, System.Net.DownloadProgressChangedEventArgs e) => AuthenticatedWebViewModel.CheckInternetConnection();

        /// <summary>
        /// Writes the stream as a PDF entry in the shared Downloads collection through MediaStore
        /// and returns its content URI.
        /// </summary>
        Android.Net.Uri savePdfFileForAndroidQAndUp(Stream stream)
        {
            ContentValues contentValues = new ContentValues();
            contentValues.Put(MediaStore.IMediaColumns.DisplayName, _pdfFileName);
            contentValues.Put(MediaStore.IMediaColumns.MimeType, "application/pdf");
            contentValues.Put(MediaStore.IMediaColumns.RelativePath, Environment.DirectoryDownloads);

            Android.Net.Uri fileUri = null;
            Stream outputStream = null;

            try
            {
                fileUri = ContentResolver.Insert(MediaStore.Files.GetContentUri("external"), contentValues);

                var pfd = ContentResolver.OpenFileDescriptor(fileUri, "w");
                var fileOutputStream = new Java.IO.FileOutputStream(pfd.FileDescriptor);

                // Copies in 4 KB chunks until Read returns zero at end of stream.
                byte[] buf = new byte[4096];
                int bytesRead;
                while ((bytesRead = stream.Read(buf)) > 0)
                    fileOutputStream.Write(buf, 0, bytesRead);

                fileOutputStream.Close();
                stream.Close();
                pfd.Close();
            }
            catch (Exception)
            {
            }

            // Afterwards the entry is updated with empty values and an output stream is opened on
            // it; a null stream raises IOException.
            contentValues.Clear();
            ContentResolver.Update(fileUri, contentValues, null, null);
            outputStream = ContentResolver.OpenOutputStream(fileUri);

            if (outputStream == null)
                throw new System.IO.IOException("Failed to get output stream.");

            return fileUri;
        }

        public override void OnBackPressed()
        {
            // PDF screens have no page history, so back closes the screen and deletes the
            // downloaded bill.
            if (WebViewType == WebViewType.WebView || WebViewType == WebViewType.PDF)
            {
                base.OnBackPressed();
                if (System.IO.File.Exists(_pdfFilePath))
                {
                    System.IO.File.Delete(_pdfFilePath);
                }
            }
            else
            {
                // Web pages step back through the WebView history first and close only when there
                // is none.
                if (_webView != null && _webView.CanGoBack())
                {
                    _webView.GoBack();
                }
                else
                {
                    base.OnBackPressed();
                }
            }
        }

        /// <summary>
        /// A new client is attached on every load, bound to the current view model and web view.
        /// </summary>
        void LoadUrl()
        {
            var requestHeaders = new Dictionary<string, string>();

            // Headers are left out for the Google viewer type, which gets a plain request.
            if (AuthenticatedWebViewModel.WebViewType != WebViewType.PDFViewerGoogle)
            {
                var headerDictionary = AuthenticatedWebViewModel.HeadersForWebRequest;

                foreach (var header in headerDictionary)
                {
                    requestHeaders.Add(header.Key, header.Value);
                }
            }

            _webView.Settings.MixedContentMode = MixedContentHandling.CompatibilityMode;
            _webView.SetWebViewClient(new AuthenticatedWebViewClient(this, AuthenticatedWebViewModel, _webView));
            _webView.Settings.JavaScriptEnabled = true;
            _webView.LoadUrl(AuthenticatedWebViewModel.UrlString, requestHeaders);
        }

        /// <summary>
        /// Detaches the download handlers so a download finishing after destroy does not reach this
        /// activity.
        /// </summary>
        protected override void OnDestroy()
        {
            _webClient.DownloadDataCompleted -= OnPDFDownloadCompleted;
            _webClient.DownloadProgressChanged -= DownloadProgressDidChange;
            base.OnDestroy();
        }

        /// <summary>
        /// On API 23 and above, without read-storage permission, the result is stored and
        /// permission requested, and the method returns without touching the callback.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if ((int)Build.VERSION.SdkInt >= 23 && CheckSelfPermission(Manifest.Permission.ReadExternalStorage) != Permission.Granted)
            {
                _fileRequestCode = requestCode;
                _fileResultCode = resultCode;
                _fileData = data;

                AndroidX.Core.App.ActivityCompat.RequestPermissions(this, new String[] { Manifest.Permission.ReadExternalStorage }, PermissionRequestCode);
                return;
            }

            // Results for other request codes, or with no pending callback, go to the base class.
            if (requestCode != FilechooserResultCode || FilePathCallback == null)
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
            else if (requestCode == FilechooserResultCode && FilePathCallback != null && resultCode == Result.Ok)
            {
                // A successful pick passes its single URI to the page.
                FilePathCallback.OnReceiveValue(new Android.Net.Uri[] { data.Data });
            }
            else
            {
                // A cancelled or failed pick answers the page with null.
                FilePathCallback.OnReceiveValue(null);
            }
            // Cleared after every answer so a callback is never used twice.
            FilePathCallback = null;
        }

        /// <summary>
        /// Reads only the first grant result, matching the single permission requested above.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // On grant, the stored chooser result is replayed through OnActivityResult, which now
            // passes the permission check.
            if (requestCode == PermissionRequestCode && grantResults[0] == Permission.Granted && _fileData != null)
            {
                OnActivityResult(_fileRequestCode, _fileResultCode, _fileData);
                _fileData = null;
                return;
            }

            // On denial the page's file input gets null.
            if (requestCode == PermissionRequestCode && grantResults[0] == Permission.Denied)
            {
                FilePathCallback.OnReceiveValue(null);
                FilePathCallback = null;
            }
        }
    }

    /// <summary>
    /// Routes page events to the activity and view model: loading animation, bill link downloads
    /// and error reporting.
    /// </summary>
    public class AuthenticatedWebViewClient : WebViewClient
    {

        AuthenticatedWebView _activity;
        AuthenticatedWebViewModel _viewModel;
        WebView _webView;
        /// <summary>
        /// URLs containing this text are treated as bill PDF links.
        /// </summary>
        const string PDF_LINK_IDENTIFICATION = "getbillimage";

        public AuthenticatedWebViewClient(AuthenticatedWebView authenticatedWebView, AuthenticatedWebViewModel viewModel, WebView webView)
        {
            _activity = authenticatedWebView;
            _viewModel = viewModel;
            _webView = webView;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            _viewModel.StopLoadingAnimation();
        }

        public override void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon)
        {
            // The flag is true only for the WebView and PDF types; OnPageFinished stops the
            // animation.
            _viewModel.ShowLoadingAnimation(_viewModel.WebViewType == WebViewType.WebView || _viewModel.WebViewType == WebViewType.PDF);
            // A page load of a bill link also starts the download in the activity.
            if (url.Contains(PDF_LINK_IDENTIFICATION))
            {
                _activity.DownloadPDFDocument(url);
            }
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            // Error code -2 and cleartext-blocked errors are ignored; any other error hides the
            // web view and hands the description to the view model.
            if ((int)error.ErrorCode != -2
                && error.Description != "net::ERR_CLEARTEXT_NOT_PERMITTED")
            {
                base.OnReceivedError(view, request, error);
                _webView.Visibility = Android.Views.ViewStates.Invisible;
                _viewModel.OnError(error.Description);
            }
        }

        [Obsolete]
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            // The matching link is URL-decoded before download; the base result is returned either
            // way, so the WebView's own navigation is not changed.
            if (url.Contains(PDF_LINK_IDENTIFICATION) || url.Contains("dummy"))
            {
                _activity.DownloadPDFDocument(System.Net.WebUtility.UrlDecode(url));
            }

            return base.ShouldOverrideUrlLoading(view, url);
        }

    }

    /// <summary>
    /// Handles file inputs on the page by opening the system chooser from the activity.
    /// </summary>
    public class AuthenticatedWebChromeClient : WebChromeClient
    {
        AuthenticatedWebView _activity;

        public AuthenticatedWebChromeClient(AuthenticatedWebView activity)
        {
            _activity = activity;
        }

        /// <summary>
        /// Returning true tells the WebView the app will answer the callback itself.
        /// </summary>
        public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams)
        {
            DisplayFileChooser(filePathCallback, AuthenticatedWebView.FilechooserResultCode);
            return true;
        }

        /// <summary>
        /// Stores the callback on the activity, then launches the chooser; the activity answers it
        /// when the result arrives.
        /// </summary>
        void DisplayFileChooser(IValueCallback filePathCallback, int resultCode)
        {
            _activity.FilePathCallback = filePathCallback;

            // Only openable image content is offered, wrapped in a chooser so the user picks the
            // app.
            Intent fileChooserIntent = new Intent(Intent.ActionGetContent);
            fileChooserIntent.AddCategory(Intent.CategoryOpenable);
            fileChooserIntent.SetType("image/*");

            Intent chooserIntent = new Intent(Intent.ActionChooser);
            chooserIntent.PutExtra(Intent.ExtraIntent, fileChooserIntent);
            _activity.StartActivityForResult(chooserIntent, resultCode);
        }
    }

}
