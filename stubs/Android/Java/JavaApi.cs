// Stand-in for Java.IO, Java.Util and Java.Text (Mono.Android) as the Droid uses them: files are paths on this machine,
// Timer runs nothing (there is no background animation clock here).
using System;
using System.IO;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { AbsolutePath = System.IO.Path.GetFullPath(pathname); }
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.AbsolutePath, child)) { }

        public string AbsolutePath { get; }
        /// <summary>
        /// This gives the full path, while Java's getPath gives the path as it was passed in.
        /// </summary>
        public string Path => AbsolutePath;
        public string Name => System.IO.Path.GetFileName(AbsolutePath);
        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);
        /// <summary>
        /// This is always true, while Java's mkdirs gives false when the directory already exists
        /// or cannot be made.
        /// </summary>
        public bool Mkdirs() { Directory.CreateDirectory(AbsolutePath); return true; }

        public bool Delete()
        {
            if (!System.IO.File.Exists(AbsolutePath)) return false;
            System.IO.File.Delete(AbsolutePath);
            return true;
        }

        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            var folder = directory?.AbsolutePath ?? System.IO.Path.GetTempPath();
            Directory.CreateDirectory(folder);
            var path = System.IO.Path.Combine(folder, prefix + Guid.NewGuid().ToString("N").Substring(0, 8) + (suffix ?? ".tmp"));
            System.IO.File.WriteAllBytes(path, new byte[0]);
            return new File(path);
        }

        public override string ToString() => AbsolutePath;
    }

    public sealed class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(string path) { Path = path; }
        internal string Path { get; }
    }

    public class FileOutputStream : Java.Lang.Object
    {
        readonly Stream _stream;

        public FileOutputStream(FileDescriptor fdObj) { _stream = System.IO.File.Create(fdObj.Path); }
        public FileOutputStream(File file) { _stream = System.IO.File.Create(file.AbsolutePath); }

        public void Write(byte[] b, int off, int len) => _stream.Write(b, off, len);
        public void Close() => _stream.Dispose();
    }
}

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        public Date() { Value = DateTime.Now; }
        internal DateTime Value { get; }
    }

    public abstract class TimerTask : Java.Lang.Object
    {
        public abstract void Run();
        public virtual bool Cancel() => true;
    }

    public class Timer : Java.Lang.Object
    {
        /// <summary>
        /// The task never runs, unlike Java's Timer, which runs it after the delay and then every
        /// period.
        /// </summary>
        public void Schedule(TimerTask task, long delay, long period) { }
        public void Cancel() { }
    }
}

namespace Java.Util.Logging
{
    // Stand-in for java.util.logging; the Droid only imports the namespace.
    public class Logger : Java.Lang.Object
    {
    }
}

namespace Java.Text
{
    public class SimpleDateFormat : Java.Lang.Object
    {
        readonly string _pattern;

        public SimpleDateFormat(string pattern) { _pattern = pattern; }

        public string Format(Java.Util.Date date) => date.Value.ToString(_pattern.Replace("'", "\""));
    }
}
