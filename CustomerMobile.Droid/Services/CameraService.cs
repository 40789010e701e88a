/*
 * Lets core code get a photo from the gallery or the camera by handing the request to the top
 * activity, which must implement IAndroidCameraService. If the top activity does not implement it,
 * the request is dropped and the handler is never called. When the activity reports a file,
 * OnImageTaken decodes it from its content URI and shrinks it to about MAX_FILE_SIZE_MB of pixel
 * memory. It then rotates the image upright from its stored orientation and passes it to the
 * caller wrapped in AndroidImage. Failures reported by the activity, and rotation errors, are
 * logged as handled exceptions.
 */
using System;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace CustomerMobile.Droid.Services
{
    public class CameraService : ICameraService
    {
        private IAnalyticsService _analyticsService;
        private IDiagnosticsService _diagnosticService;

        /// <summary>
        /// This is a budget for decoded bitmap memory (ByteCount), not for the compressed file size
        /// on disk.
        /// </summary>
        private const double MAX_FILE_SIZE_MB = 3; /*3Mb*/

        public CameraService(IAnalyticsService analyticsService, IDiagnosticsService diagnosticService)
        {
            _analyticsService = analyticsService;
            _diagnosticService = diagnosticService;
        }

        public void PickPhoto(OnImageSelectedHandler handler)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = topActivity.Activity;

            // For any other top activity, neither callback fires.
            if (activity is IAndroidCameraService)
            {
                var droidCameraService = (IAndroidCameraService)activity;
                droidCameraService.ChoosePhoto(
                        imageFile => OnImageTaken(imageFile, handler),
                        OnBitmapFailure
                    );
            }
        }

        private void OnBitmapFailure(Exception ex)
        {
            _diagnosticService.LogError(ex, DiagnosticsErrorType.HandledException);
        }

        public void TakePhoto(OnImageSelectedHandler handler)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = topActivity.Activity;

            if (activity is IAndroidCameraService)
            {
                var droidCameraService = (IAndroidCameraService)activity;
                droidCameraService.TakePhoto(
                        imageFile => OnImageTaken(imageFile, handler),
                        OnBitmapFailure
                    );
            }
        }

        private void OnImageTaken(ImageFile imageFile, OnImageSelectedHandler OnImageSelectedHandler)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

            var activity = topActivity.Activity;

            // The handler is invoked inside the using block, so the input stream stays open until
            // the handler returns.
            using (Stream stream = activity.ContentResolver.OpenInputStream(imageFile.Uri))
            {
                Bitmap bitmap = BitmapFactory.DecodeStream(stream);
                // The result keeps the source's aspect ratio.
                Bitmap squareBitmap = ResizeImage(bitmap);
                // Resizing runs before rotation, so the rotated copy is made at the smaller size.
                // Each step recycles the bitmap it replaces.
                squareBitmap = RotateImageIfRequired(activity, squareBitmap, imageFile);
                OnImageSelectedHandler.Invoke(new AndroidImage(squareBitmap));
            }
        }

        private Bitmap ResizeImage(Bitmap image)
        {
            Bitmap outbitmap = image;

            // ByteCount is pixel memory. For example, a 4000x3000 image at 4 bytes per pixel is
            // 48,000,000 bytes, about 45.78 MB, so the ratio is 3 / 45.78, about 0.0655.
            double fileSizeInMb = image.ByteCount / 1024f / 1024f; //To calculate, convert from byte to KB to MB
            double ratio = MAX_FILE_SIZE_MB / fileSizeInMb;

            //Compare how much space we're saving by resizing the picture by shrinking its dimentions.
            if (ratio < 1)
            {
                //Use SquareRoot because we are decreasing two dimentional values (x and y) by the specified RATIO  e.g. 0.5 / sqrt 0.5 = 0.707.. = 70%
                var R = Math.Sqrt(ratio);

                // Continuing the example, R is about 0.256, which gives 1024x768: 3,145,728 bytes,
                // exactly 3 MB.
                var convertedWidth = (image.Width * R);
                var convertedHeight = (image.Height * R);
                // Casting to int truncates, so a side can come out one pixel short of the exact
                // scale. Filtering is on for smoother downscaling.
                outbitmap = Bitmap.CreateScaledBitmap(image, (int)convertedWidth, (int)convertedHeight, true);

                // The original is recycled only when a scaled copy replaced it. Otherwise the same
                // instance is returned untouched.
                image.Recycle();
            }

            return outbitmap;
        }

        private Bitmap RotateImageIfRequired(Context context, Bitmap source, ImageFile imageFile)
        {
            try
            {
                var orientation = imageFile.GetOrientation(context);

                // Zero or negative values mean no rotation, and the source is returned as is.
                if (orientation <= 0)
                    return source;

                using (Matrix matrix = new Matrix())
                {
                    matrix.PostRotate(orientation);

                    // The matrix is applied with filtering. A 90 or 270 degree turn swaps the
                    // width and height.
                    var result = Bitmap.CreateBitmap(source, 0, 0, source.Width, source.Height, matrix, true);
                    source.Recycle();

                    return result;
                }
            }
            catch (Exception ex)
            {
                // On any failure, including while reading the orientation, the unrotated bitmap is
                // kept, so the photo is not lost.
                _diagnosticService.LogError(ex, DiagnosticsErrorType.HandledException);
                return source;
            }
        }
    }
}
