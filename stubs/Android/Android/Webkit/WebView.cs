// Stand-in for Android.Webkit (Mono.Android): a WebView that keeps its settings and clients and loads pages as a
// phone's web view does, without drawing them: it fetches each address (HttpClient; the headers given with LoadUrl go
// with that request only), follows the answer's redirects through its WebViewClient (ShouldOverrideUrlLoading, then
// OnPageStarted, the fetch, OnPageFinished; OnReceivedError when the address cannot be reached or the phone is offline)
// and keeps the page's HTML, so that the phone can submit its form. It accepts the https certificate of any server,
// standing in for a phone that trusts the provider's real one. Each page it starts loading goes to ActivityThread.LoadPage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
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
        static readonly HttpClient Http = new HttpClient(new HttpClientHandler
        {
            AllowAutoRedirect = false,
            ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator
        });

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

        /// <summary>Not in Android: the HTML of the page on display (null until one has loaded).</summary>
        public string Html { get; private set; }

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client ?? new WebViewClient();
        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;

        public void LoadUrl(string url) => LoadUrl(url, new Dictionary<string, string>());

        public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
        {
            LastRequestHeaders = additionalHttpHeaders;
            Load(HttpMethod.Get, url, additionalHttpHeaders, null, false);
        }

        public bool CanGoBack() => _history.Count > 0;

        public void GoBack()
        {
            if (_history.Count == 0) return;
            var previous = _history[_history.Count - 1];
            _history.RemoveAt(_history.Count - 1);
            Load(HttpMethod.Get, previous, null, null, false, back: true);
        }

        /// <summary>Not in Android: the user fills in the page's first form (the fields given replace its inputs' values)
        /// and submits it, as its submit button does. Gives why it could not, or null.</summary>
        public string SubmitForm(IDictionary<string, string> fields)
        {
            var form = Html == null ? null : Regex.Match(Html, @"<form\b([^>]*)>(.*?)</form>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (form == null || !form.Success) return "the page has no form" + (Url == null ? "" : ": " + Url);
            var values = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(form.Groups[2].Value, @"<(?:input|textarea|select)\b([^>]*)>", RegexOptions.IgnoreCase))
                if (Attribute(input.Groups[1].Value, "name") is string name) values[name] = Attribute(input.Groups[1].Value, "value") ?? "";
            var unknown = fields.Keys.Where(k => !values.ContainsKey(k)).ToList();
            if (unknown.Count > 0) return $"the form has no field {string.Join(", ", unknown)}; it has: {string.Join(", ", values.Keys)}";
            foreach (var field in fields) values[field.Key] = field.Value;
            var action = new Uri(new Uri(Url), Attribute(form.Groups[1].Value, "action") ?? Url).ToString();
            if (string.Equals(Attribute(form.Groups[1].Value, "method"), "post", StringComparison.OrdinalIgnoreCase))
                Load(HttpMethod.Post, action, null, new FormUrlEncodedContent(values), true);
            else
                Load(HttpMethod.Get, action.Split('?')[0] + "?" + new FormUrlEncodedContent(values).ReadAsStringAsync().Result, null, null, true);
            return null;
        }

        static string Attribute(string tag, string name)
        {
            var found = Regex.Match(tag, $@"\b{name}\s*=\s*(?:""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
            return found.Success ? System.Net.WebUtility.HtmlDecode(found.Groups[1].Success ? found.Groups[1].Value : found.Groups[2].Value) : null;
        }

        // A navigation, on the main thread after what is running: one the page makes (a redirect, a link, a GET form) first
        // asks the client, which may take it over; the client hears of the start, then the page arrives (or the error).
        void Load(HttpMethod method, string url, IDictionary<string, string> headers, HttpContent body, bool byPage, bool back = false)
            => ActivityThread.Post(() => Navigate(method, url, headers, body, byPage, back));

        void Navigate(HttpMethod method, string url, IDictionary<string, string> headers, HttpContent body, bool byPage, bool back)
        {
            if (byPage && method == HttpMethod.Get && WebViewClient.ShouldOverrideUrlLoading(this, url)) return;
            WebViewClient.OnPageStarted(this, url, null);
            ActivityThread.LoadPage?.Invoke(url);
            // Here a failed load ends with OnReceivedError alone and keeps the old Url; Android
            // also calls OnPageFinished after the error.
            if (!ActivityThread.NetworkConnected)
            {
                WebViewClient.OnReceivedError(this, new Request(), new Error(ClientError.HostLookup, "net::ERR_INTERNET_DISCONNECTED"));
                return;
            }
            var request = new HttpRequestMessage(method, url) { Content = body };
            foreach (var header in headers ?? new Dictionary<string, string>())
                if (header.Value != null) request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            // The answer comes back to this main thread (the phone that asked, even if another has started since).
            var main = System.Threading.SynchronizationContext.Current;
            void OnMain(Action work) { if (main != null) main.Post(_ => work(), null); else ActivityThread.Post(work); }
            Task.Run(async () =>
            {
                try
                {
                    var response = await Http.SendAsync(request);
                    var html = await response.Content.ReadAsStringAsync();
                    OnMain(() => Arrived(url, response, html, back));
                }
                catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is UriFormatException)
                {
                    OnMain(() => WebViewClient.OnReceivedError(this, new Request(), new Error(ClientError.Unknown, e.Message)));
                }
            });
        }

        void Arrived(string url, HttpResponseMessage response, string html, bool back)
        {
            if ((int)response.StatusCode is >= 300 and < 400 && response.Headers.Location is Uri location)
            {
                // Every redirect becomes a GET without the body here; Android's WebView resends a
                // POST with its body on a 307 or 308.
                Navigate(HttpMethod.Get, new Uri(new Uri(url), location).ToString(), null, null, true, false);
                return;
            }
            if (Url != null && !back) _history.Add(Url);
            Url = url;
            Html = html;
            WebViewClient.OnPageFinished(this, url);
        }

        // Only pages are loaded here (nothing a page refers to), so each request is for the main frame.
        sealed class Request : Java.Lang.Object, IWebResourceRequest
        {
            public bool IsForMainFrame => true;
        }

        sealed class Error : WebResourceError
        {
            public Error(ClientError code, string description) { ErrorCode = code; Description = description; }
            public override ClientError ErrorCode { get; }
            public override string Description { get; }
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
        bool IsForMainFrame { get; }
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
