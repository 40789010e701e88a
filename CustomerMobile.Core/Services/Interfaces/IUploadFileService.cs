/*
 * Uploads image bytes to a URL, reports through progress and completion handlers, and can cancel
 * the upload.
 */
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IUploadFileService
    {
        void Upload(string url, byte[] image, UploadProgressHandler progressHandler, UploadCompleteHandler completeHandler);
        void Cancel();
    }
}
