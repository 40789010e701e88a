// Stand-in for Android.Manifest, Android.Media (ExifInterface, Orientation) and Android.Provider (MediaStore,
// DocumentsContract) (Mono.Android), as far as the Droid names them.
using Android.Content;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Media
{
    public enum Orientation
    {
        Undefined = 0,
        Normal = 1,
        Rotate180 = 3,
        Rotate90 = 6,
        Rotate270 = 8,
    }

    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";

        public ExifInterface(string filename) { }

        /// <summary>
        /// Never reads the file, so every tag gives defaultValue, where Android returns the value
        /// stored in the image's EXIF data.
        /// </summary>
        public int GetAttributeInt(string tag, int defaultValue) => defaultValue;
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public interface IMediaColumns
        {
            public const string DisplayName = "_display_name";
            public const string MimeType = "mime_type";
            public const string RelativePath = "relative_path";
        }

        public static class MediaColumns
        {
            public const string Orientation = "orientation";
        }

        public static class Files
        {
            public static Android.Net.Uri GetContentUri(string volumeName) => Android.Net.Uri.Parse("content://media/" + volumeName + "/file");
        }

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");

                public static class InterfaceConsts
                {
                    public const string Data = "_data";
                }
            }
        }

        public static class Video
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/video/media");
            }
        }

        public static class Audio
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/audio/media");
            }
        }
    }

    public static class DocumentsContract
    {
        public static bool IsDocumentUri(Context context, Android.Net.Uri uri) => uri?.Scheme == "content" && uri.Path?.Contains("/document/") == true;

        /// <summary>
        /// The last segment of the decoded path, where Android gives the segment after document/
        /// and throws IllegalArgumentException for a Uri that is not a document Uri.
        /// </summary>
        public static string GetDocumentId(Android.Net.Uri uri) => uri?.LastPathSegment;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>The device's id (android_id) is a fixed stand-in value; other settings are unset.</summary>
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? "5ec0a11d00000001" : null;
        }
    }
}

namespace Android
{
    // Stand-in for Android.Resource (the framework's own resource ids, android.R).
    public static class Resource
    {
        public static class Id
        {
            public const int Content = 0x01020002;
        }
    }
}
