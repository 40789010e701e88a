/*
 * Callback contract with one parameterless method, DidUploadImage, for notifying its implementer.
 */
namespace CustomerMobile.Core.ViewModels.Onboarding
{
    public interface MeterReadItemViewModelCallBack
    {
        void DidUploadImage();
    }
}
