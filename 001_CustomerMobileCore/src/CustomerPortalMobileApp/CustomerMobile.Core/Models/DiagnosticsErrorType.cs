namespace CustomerMobile.Core.Models
{
    public enum DiagnosticsErrorType
    {
        Exception,
        WebView,
        API
    }
}
