/*
 * Error kinds for diagnostics; the three later names are aliases for Exception (0), API (2) and
 * WebView (1).
 */
namespace CustomerMobile.Core.Models
{
    public enum DiagnosticsErrorType
    {
        Exception,
        WebView,
        API,
        HandledException = Exception,
        APIError = API,
        WebViewError = WebView
    }
}
