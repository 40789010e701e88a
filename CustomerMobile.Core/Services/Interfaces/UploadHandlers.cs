/*
 * Declares two callback delegate types: integer progress updates and completion with an error
 * flag.
 */
namespace CustomerMobile.Core.Services.Interfaces
{
    public delegate void UploadProgressHandler(int progress);
    public delegate void UploadCompleteHandler(bool hasError);
}
