/*
 * Creates a new empty .jpg in the app's external Pictures folder for the camera to write into. It
 * keeps two URIs for it: a file URI and a FileProvider content URI. GetIntentUri chooses between
 * them by API level. GetOrientation asks the content resolver first and reads EXIF from the file
 * only when that returns 0.
 */
using Java.IO;

using Android.Content;
using Android.Net;
using Android.OS;

using AndroidX.Core.Content;

namespace CustomerMobile.Droid.Helpers
{
    public class CameraImageFile : ImageFile
    {
        private Uri _fileUri;
        private Uri _contentUri;

        public File OriginalFile { get; private set; }

        public CameraImageFile(Context context)
        {
            OriginalFile = CreateImageFile(context);
            var package = context.PackageName;
            // The authority is the package name followed by ".fileprovider". It has to match a
            // FileProvider that is registered for the app, or GetUriForFile throws.
            var authority = string.Format("{0}.fileprovider", package);
            _contentUri = FileProvider.GetUriForFile(context, authority, OriginalFile);
            _fileUri = Android.Net.Uri.FromFile(OriginalFile);
        }

        /// <summary>
        /// Create a file for saving an image
        /// </summary>
        private File CreateImageFile(Context context)
        { 
            // The prefix looks like "JPEG_<yyyyMMdd_HHmmss>_". CreateTempFile adds its own unique
            // characters and the ".jpg" suffix, so two shots taken in the same second still get
            // distinct names.
            var timeStamp = new Java.Text.SimpleDateFormat("yyyyMMdd_HHmmss").Format(new Java.Util.Date());
            var imageFileName = "JPEG_" + timeStamp + "_";
            var storageDir = context.GetExternalFilesDir(Environment.DirectoryPictures);
            return File.CreateTempFile(imageFileName, ".jpg", storageDir);
        }

        public Uri Uri => _fileUri;

        public Uri GetIntentUri()
        {
            // Below API 24 the file URI goes into the intent. From 24 onward the content URI is
            // used, because the platform refuses file URIs shared through intents.
            if ((int)Android.OS.Build.VERSION.SdkInt < 24)
            {
                return _fileUri;
            }

            return _contentUri;
        }

        public int GetOrientation(Context context)
        {
            var orientationValue = OrientationHelper.GetOrientationFromCursor(context, _contentUri);
            // Only a 0 result falls back to EXIF. A -1 from the cursor query is returned as it is.
            if (orientationValue == 0)
            {
                orientationValue = OrientationHelper.GetOrientationFromExif(_fileUri);
            }

            return orientationValue;
        }
    }
}
