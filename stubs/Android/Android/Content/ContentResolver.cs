// Stand-in for Android.Content.ContentResolver, ContentValues, Android.Database.ICursor and
// Android.OS.ParcelFileDescriptor (Mono.Android): media rows become files under ActivityThread.DataDirectory/content.
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Database;
using Android.OS;

namespace Android.Content
{
    public class ContentValues : Java.Lang.Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public void Put(string key, string value) => _values[key] = value;
        public void Clear() => _values.Clear();
        public string GetAsString(string key) => _values.TryGetValue(key, out var v) ? v?.ToString() : null;
    }

    public class ContentResolver : Java.Lang.Object
    {
        static string PathOf(Android.Net.Uri uri)
        {
            if (uri == null) return null;
            if (uri.Scheme == "file") return uri.Path;
            if (AndroidX.Core.Content.FileProvider.Files.TryGetValue(uri.ToString(), out var file)) return file;
            return Path.Combine(ActivityThread.DataPath("content"), (uri.Authority + uri.Path).Replace('/', '_'));
        }

        /// <summary>
        /// Nothing is stored: the uri is url, a slash and the _display_name value (a random hex id
        /// if there is none), whereas on Android the provider decides the returned uri.
        /// </summary>
        public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values)
            => Android.Net.Uri.Parse(url + "/" + (values?.GetAsString("_display_name") ?? System.Guid.NewGuid().ToString("N")));

        /// <summary>
        /// Always 1, and nothing changes.
        /// </summary>
        public int Update(Android.Net.Uri uri, ContentValues values, string where, string[] selectionArgs) => 1;

        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            var path = PathOf(uri);
            // A missing file reads as an empty stream here, where Android throws
            // FileNotFoundException.
            return path != null && File.Exists(path) ? File.OpenRead(path) : new MemoryStream();
        }

        // Mode "w", which "may or may not truncate" (Android's documentation); the media store's does not.
        public Stream OpenOutputStream(Android.Net.Uri uri) => new FileStream(PathOf(uri), FileMode.OpenOrCreate, FileAccess.Write);

        public ParcelFileDescriptor OpenFileDescriptor(Android.Net.Uri uri, string mode) => new ParcelFileDescriptor(PathOf(uri));

        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => new EmptyCursor();

        sealed class EmptyCursor : Java.Lang.Object, ICursor
        {
            public int Count => 0;
            public bool MoveToFirst() => false;
            public int GetColumnIndexOrThrow(string columnName) => 0;
            public string GetString(int columnIndex) => null;
            public int GetInt(int columnIndex) => 0;
        }
    }
}

namespace Android.Database
{
    public interface ICursor : System.IDisposable
    {
        int Count { get; }
        bool MoveToFirst();
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
    }
}

namespace Android.OS
{
    public class ParcelFileDescriptor : Java.Lang.Object
    {
        internal ParcelFileDescriptor(string path) { FileDescriptor = new Java.IO.FileDescriptor(path); }
        public Java.IO.FileDescriptor FileDescriptor { get; }
        public void Close() { }
    }
}
