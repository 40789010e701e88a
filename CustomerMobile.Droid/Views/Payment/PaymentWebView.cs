/*
 * Shows a payment page in an embedded WebView with JavaScript enabled and reports its progress to
 * PaymentWebViewModel. The view model's UrlString binds to Url, and the setter loads the page.
 * PaymentWebViewClient watches navigation and calls back into the activity: it shows and stops
 * loading, hides the web view once a success or failure URL is reached, signals the redirect once
 * that page finishes, and passes on main-frame errors. The activity forwards each of these events
 * to the view model.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Webkit;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Core.ViewModels.Payment;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Views.Base;

namespace CustomerMobile.Droid.Views.Payment
{
  [Activity(
      ScreenOrientation = ScreenOrientation.Portrait,
      Theme = "@style/ActionBarActivityTheme"
  )]
  public class PaymentWebView : BaseModalActionBarActivity
  {
    private WebView _webView;

    private string _url;

    public string Url
    {
      get
      {
        return _url;
      }

      set
      {
        _url = value;
        // Every assignment reloads, including the first one from set.Apply in OnCreate, so
        // _webView must be found before the bindings apply.
        LoadUrl();
      }
    }

    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);
      SetContentView(Resource.Layout.payment_web_view);
      SetUpActionBar();

      PaymentWebViewModel viewModel = ViewModel as PaymentWebViewModel;

      _webView = FindViewById<WebView>(Resource.Id.payment_web_view);
      // The success and failure URLs are read once here; the client does not see later changes to
      // them on the view model.
      _webView.SetWebViewClient(new PaymentWebViewClient(this, viewModel.SuccessUrl, viewModel.FailureUrl));
      _webView.Settings.JavaScriptEnabled = true;

      var set = this.CreateBindingSet<PaymentWebView, PaymentWebViewModel>();

      set.Bind(this).For(v => v.Url).To(vm => vm.UrlString);

      set.Apply();

      SetUpBackButton(false, false);
    }

    private void LoadUrl()
    {
      _webView.LoadUrl(Url);
    }

    public void Redirected()
    {
      (ViewModel as PaymentWebViewModel).Redirected();
    }

    public void StartLoading()
    {
      (ViewModel as PaymentWebViewModel).ShowLoadingAnimation(false);
    }

    public void StopLoading()
    {
      (ViewModel as PaymentWebViewModel).StopLoadingAnimation();
    }

    public void HideWebView()
    {
      // Invisible keeps the web view's layout space, unlike Gone.
      _webView.Visibility = ViewStates.Invisible;
      (ViewModel as PaymentWebViewModel).ShowProcessingAnimation();
    }

    public void OnError(string errorDescription)
    {
      (ViewModel as PaymentWebViewModel).OnError(errorDescription);
    }
  }

  public class PaymentWebViewClient : WebViewClient
  {
    private PaymentWebView _activity;
    private string _redirectSuccessUrl;
    private string _redirectFailureUrl;
    /// <summary>
    /// _overrided records that a success or failure URL was hit. _hasRedirected limits Redirected
    /// to one call. _firstLoad becomes true after the first page finishes, so the loading animation
    /// covers only that first page.
    /// </summary>
    private bool _overrided = false;
    private bool _hasRedirected = false;
    private bool _firstLoad = false;

    public PaymentWebViewClient(PaymentWebView activity, string redirectSuccessUrl, string redirectFailureUrl) :
        base()
    {
      _activity = activity;
      _redirectSuccessUrl = redirectSuccessUrl;
      _redirectFailureUrl = redirectFailureUrl;
    }

    public override void OnPageStarted(WebView view, string url, Bitmap favicon)
    {
      base.OnPageStarted(view, url, favicon);

      // After the first page has finished, later page starts show no loading animation.
      if (!_firstLoad)
      {
        _activity.StartLoading();
      }
    }

    public override bool ShouldOverrideUrlLoading(WebView view, string url)
    {
      if (!url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
      {
        (_activity.ViewModel as PaymentWebViewModel).OpenExternalBrowser(url);
        return true;
      }
      else if (url.Contains(_redirectSuccessUrl) || url.Contains(_redirectFailureUrl))
      {
        _overrided = true;
        _activity.HideWebView();
      }
      return base.ShouldOverrideUrlLoading(view, url);
    }

    public override void OnPageFinished(WebView view, string url)
    {
      base.OnPageFinished(view, url);

      // Redirected fires on the first page finish after a result URL was seen, and never again.
      if (_overrided && !_hasRedirected)
      {
        _activity.Redirected();
        _hasRedirected = true;
      }

      if (!_firstLoad)
      {
        _activity.StopLoading();
        _firstLoad = true;
      }
    }

    public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
    {
      base.OnReceivedError(view, request, error);
      // Errors on subresources such as images or scripts are ignored; only a main-frame failure
      // stops loading and is reported.
      if (!request.IsForMainFrame)
      {
        return;
      }
      _activity.StopLoading();
      _activity.OnError(error.Description);
    }
  }
}
