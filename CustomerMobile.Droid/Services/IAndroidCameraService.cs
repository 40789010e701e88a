/*
 * Callback types and a service contract for getting an image from the camera or from the device's
 * images. Success delivers an ImageFile; failure delivers the exception.
 */
using System;
using Android.Graphics;
using CustomerMobile.Droid.Helpers;

namespace CustomerMobile.Droid.Services
{
    public delegate void OnBitmapCaptureSuccess(ImageFile imageFile);
    public delegate void OnBitmapCaptureFailure(Exception error);

    public interface IAndroidCameraService
    {
        void TakePhoto(OnBitmapCaptureSuccess success, OnBitmapCaptureFailure failure);

        void ChoosePhoto(OnBitmapCaptureSuccess success, OnBitmapCaptureFailure failure);
    }
}
