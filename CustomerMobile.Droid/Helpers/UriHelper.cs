using System;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Net;
using Android.Database;
using Uri = Android.Net.Uri;

namespace CustomerMobile.Droid.Helpers
{
    public class UriHelper
    {
        /// <summary>Get real file path associated with uri.
        /// If uri is not of "file" scheme, it will query
        /// content resolver to convert content uri into file path.
        /// </summary>
        /// <param name="context">calling (application) context</param>
        /// <param name="uri">content uri of the file</param>
        /// <returns>file path</returns>
        public static string GetRealPath(Context context, Uri uri)
        {
            // DocumentsContract exists only from API 19 (KitKat), so older versions skip document
            // URI handling.
            bool isKitKat = (int)Build.VERSION.SdkInt >= 19;
            if (isKitKat && DocumentsContract.IsDocumentUri(context, uri))
            {
                if (IsExternalStorageDocument(uri))
                {//external storage
                    var docId = DocumentsContract.GetDocumentId(uri);
                    // The id is expected to hold a ':'; split[1] is the path on the volume, for
                    // example "primary:DCIM/a.jpg" gives "<external storage>/DCIM/a.jpg".
                    var split = docId.Split(Convert.ToChar(":"));
                    var type = split[0];

                    // Volumes other than the primary one fall through and return null.
                    if ("primary".Equals(type, StringComparison.OrdinalIgnoreCase))
                    {
                        return Android.OS.Environment.ExternalStorageDirectory + "/" + split[1];
                    }
                }
                else if (IsMediaDocument(uri))
                {//media doc
                    string docId = DocumentsContract.GetDocumentId(uri);
                    string[] split = docId.Split(':');
                    string type = split[0];

                    Uri contentUri = null;
                    if ("image".Equals(type))
                    {
                        contentUri = MediaStore.Images.Media.ExternalContentUri;
                    }
                    else if ("video".Equals(type))
                    {
                        contentUri = MediaStore.Video.Media.ExternalContentUri;
                    }
                    else if ("audio".Equals(type))
                    {
                        contentUri = MediaStore.Audio.Media.ExternalContentUri;
                    }

                    string selection = "_id=?";
                    // The part after ':' is the media row id, matched against _id in the chosen
                    // MediaStore table.
                    string[] selectionArgs = new string[] { split[(1)] };
                    return GetDataColumn(context, contentUri, selection, selectionArgs);
                }
            }
            else if ("content".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {
                // Return the remote address
                if (IsGooglePhotosUri(uri))
                    return uri.LastPathSegment;

                // Other content URIs are queried directly for the data column, with no selection.
                return GetDataColumn(context, uri, null, null);
            }
            // File
            else if ("file".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
            {
                return uri.Path;
            }

            // Document URIs from other providers, storage documents not on the primary volume, and
            // schemes other than content and file all return null.
            return null;
        }

        /// <summary>
        /// Get the value of the data column for this Uri. This is useful for
        /// MediaStore Uris, and other file-based ContentProviders.
        /// </summary>
        public static string GetDataColumn(Context context, Uri uri, string selection, string[] selectionArgs)
        {
            // Only the data column is projected; for MediaStore rows it holds the file path.
            var columns = new string[] { MediaStore.Images.Media.InterfaceConsts.Data };

            using (ICursor cursor = context.ContentResolver.Query(uri, columns, selection, selectionArgs, null))
            {
                // A null cursor or an empty result returns null; only the first row is read.
                if (cursor != null && cursor.MoveToFirst())
                {
                    var index = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
                    return cursor.GetString(index);
                }
            }
            return null;
        }

        /// <summary>
        /// @param uri The Uri to check.
        /// @return Whether the Uri authority is ExternalStorageProvider.
        /// </summary>
        public static bool IsExternalStorageDocument(Uri uri)
        {
            return "com.android.externalstorage.documents".Equals(uri.Authority);
        }

        /// <summary>
        /// @param uri The Uri to check.
        /// @return Whether the Uri authority is DownloadsProvider.
        /// </summary>
        public static bool IsDownloadsDocument(Uri uri)
        {
            return "com.android.providers.downloads.documents".Equals(uri.Authority);
        }

        /// <summary>
        /// @param uri The Uri to check.
        /// @return Whether the Uri authority is MediaProvider.
        /// </summary>
        public static bool IsMediaDocument(Uri uri)
        {
            return "com.android.providers.media.documents".Equals(uri.Authority);
        }

        /// <summary>
        /// @param uri The Uri to check.
        /// @return Whether the Uri authority is Google Photos.
        /// </summary>
        public static bool IsGooglePhotosUri(Uri uri)
        {
            return "com.google.android.apps.photos.content".Equals(uri.Authority);
        }
    }
}
