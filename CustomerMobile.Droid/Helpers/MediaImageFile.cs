/*
 * Wraps an image chosen from the device, keeping the content URI it came with. It also tries to
 * resolve a file URI through UriHelper.GetRealPath so that EXIF can be read. Orientation comes
 * from the content resolver first and from EXIF only when that returns 0.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Util;

using Java.IO;
using Uri = Android.Net.Uri;

namespace CustomerMobile.Droid.Helpers
{
    public class MediaImageFile : ImageFile
    {
        private Uri _fileUri;
        private Uri _contentUri;

        public MediaImageFile(Context context, Uri uri)
        {
            _contentUri = uri;
            // Resolved once in the constructor. It may end up null when resolving the path throws.
            _fileUri = GetFileUri(context, _contentUri);
        }

        public Uri Uri => _contentUri;

        public int GetOrientation(Context context)
        {
            var orientationValue = OrientationHelper.GetOrientationFromCursor(context, _contentUri);
            if (orientationValue == 0)
            {
                // A null _fileUri makes reading uri.Path throw inside GetOrientationFromExif. That
                // exception is caught there, so the result is 0.
                orientationValue = OrientationHelper.GetOrientationFromExif(_fileUri);
            }

            return orientationValue;
        }

        private Uri GetFileUri(Context context, Uri uri)
        {
            try
            {
                var path = UriHelper.GetRealPath(context, uri);
                var file = new File(path);
                return Uri.FromFile(file);
            }
            catch (Exception e)
            {
                // Failures are logged with the tag "OrientationHelper", and the method falls
                // through to return null.
                Log.Error("OrientationHelper", e.StackTrace);
            }
            return null;
        }
    }

}
