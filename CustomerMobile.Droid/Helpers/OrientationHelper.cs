/*
 * Reads an image's rotation in degrees, either from a content resolver query or from EXIF tags in
 * a file path. Both methods log any exception and return 0 instead of throwing.
 */
using Android.Content;
using Android.Media;
using Android.Net;
using Android.Provider;
using Android.Util;

namespace CustomerMobile.Droid.Helpers
{
    public class OrientationHelper
    {
        public static int GetOrientationFromExif(Uri uri)
        {
            try
            {
                var path = uri.Path;
                var exif = new ExifInterface(path);
                // A missing tag defaults to Normal, which maps to 0 below.
                var orientation = exif.GetAttributeInt(ExifInterface.TagOrientation, (int)Orientation.Normal);

                // Only the three plain rotations give a non-zero result. Flipped or transposed
                // EXIF orientations fall to the default and return 0.
                switch (orientation)
                {
                    case (int)Orientation.Rotate90:
                        return 90;
                    case (int)Orientation.Rotate180:
                        return 180;
                    case (int)Orientation.Rotate270:
                        return 270;
                    default:
                        return 0;
                }
            }
            catch (System.Exception e)
            {
                Log.Error("OrientationHelper", e.StackTrace);
                return 0;
            }
        }

        public static int GetOrientationFromCursor(Context context, Uri uri)
        {
            try
            {
                // The query asks only for the orientation column, so column 0 of the row holds it.
                var projection = new string[] { MediaStore.MediaColumns.Orientation };
                // The cursor is disposed when the using block ends. A null cursor makes reading
                // Count throw, and the catch then returns 0.
                using (var cursor = context.ContentResolver.Query(uri, projection, null, null, null))
                {
                    // A result with zero rows or with several rows returns -1, which is different
                    // from the 0 returned after an exception.
                    if (cursor.Count != 1)
                    {
                        return -1;
                    }

                    cursor.MoveToFirst();
                    return cursor.GetInt(0);
                }
            }
            catch (System.Exception e)
            {
                Log.Error("OrientationHelper", e.StackTrace);
                return 0;
            }
        }
    }
}
