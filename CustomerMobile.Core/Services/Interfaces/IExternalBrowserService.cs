/*
 * Contract for opening URLs outside the app; the upload variant also takes a command for opening
 * the URL internally.
 */
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IExternalBrowserService {
        void OpenUrl(string url);
        void OpenFileUploadingUrl(string url, MvvmCross.Commands.IMvxCommand openInternallyCommand);
    }
}
