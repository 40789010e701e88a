// Stand-in for Android.Webkit (Mono.Android): a WebView that keeps its settings, clients and the last url and headers
// it was asked to load (there is no browser engine: nothing is fetched and the clients are not called back).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Webkit
{
    public enum MixedContentHandling
    {
        AlwaysAllow = 0,
        NeverAllow = 1,
        CompatibilityMode = 2,
    }

    public enum ClientError
    {
        Unknown = -1,
        HostLookup = -2,
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public MixedContentHandling MixedContentMode { get; set; } = MixedContentHandling.NeverAllow;
    }

    public class WebView : AbsoluteLayout
    {
        readonly List<string> _history = new List<string>();

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient { get; private set; } = new WebViewClient();
        public WebChromeClient WebChromeClient { get; private set; }
        public string Url { get; private set; }

        /// <summary>Not in Android: the headers given with the last LoadUrl.</summary>
        public IDictionary<string, string> LastRequestHeaders { get; private set; }

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client ?? new WebViewClient();
        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;

        public void LoadUrl(string url) => LoadUrl(url, new Dictionary<string, string>());

        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
        {
            if (Url != null) _history.Add(Url);
            Url = url;
            LastRequestHeaders = additionalHttpHeaders;
        }

        public bool CanGoBack() => _history.Count > 0;

        public void GoBack()
        {
            if (_history.Count == 0) return;
            Url = _history[_history.Count - 1];
            _history.RemoveAt(_history.Count - 1);
        }

    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams) => false;

        public abstract class FileChooserParams : Java.Lang.Object
        {
        }
    }

    public interface IWebResourceRequest
    {
    }

    public abstract class WebResourceError : Java.Lang.Object
    {
        public abstract ClientError ErrorCode { get; }
        public abstract string Description { get; }
    }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }
}

namespace Android.Widget
{
    public class AbsoluteLayout : Android.Views.ViewGroup
    {
        public AbsoluteLayout(Android.Content.Context context) : base(context) { }
        public AbsoluteLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        protected AbsoluteLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
