/*
 * Ways to show web content, valued from PDF as 0 to PDFViewerGoogle as 5.
 */
namespace CustomerMobile.Core.Models
{
    public enum WebViewType
    {
        PDF,
        Website,
        UnauthenticatedWebSite,
        WebView,
        PDFViewerJS,
        PDFViewerGoogle
    }
}
