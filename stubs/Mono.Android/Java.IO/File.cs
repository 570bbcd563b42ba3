// Stands in for Java.IO.File and its exceptions (Mono.Android), on System.IO.
using System;
using System.IO;
using System.Linq;
using Android.Runtime;

namespace Java.IO
{
    [Register("java/io/File", DoNotGenerateAcw = true)]
    public class File : Java.Lang.Object
    {
        readonly string path;
        public File(string pathname) { path = pathname ?? ""; }
        public File(string parent, string child) { path = System.IO.Path.Combine(parent ?? "", child); }
        public File(File parent, string child) : this(parent?.path, child) { }
        protected File(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { path = ""; }
        public string Path => path;
        public string AbsolutePath => System.IO.Path.GetFullPath(path.Length == 0 ? "." : path);
        public string Name => System.IO.Path.GetFileName(path.TrimEnd('/'));
        public string Parent => System.IO.Path.GetDirectoryName(AbsolutePath);
        public bool Exists() => System.IO.File.Exists(path) || Directory.Exists(path);
        public bool IsDirectory => Directory.Exists(path);
        public bool IsFile => System.IO.File.Exists(path);
        /// <summary>
        /// Only existence is checked here; java.io.File canRead and canWrite also check access
        /// rights.
        /// </summary>
        public bool CanRead() => Exists();
        public bool CanWrite() => Exists();
        public long Length() => IsFile ? new FileInfo(path).Length : 0;
        public long LastModified() => Exists() ? new DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(path)).ToUnixTimeMilliseconds() : 0;
        /// <summary>
        /// Directory.CreateDirectory also makes missing parent folders, so Mkdir here succeeds
        /// where java.io.File.mkdir returns false for a missing parent.
        /// </summary>
        public bool Mkdir() { if (Exists()) return false; Directory.CreateDirectory(path); return true; }
        public bool Mkdirs() => Mkdir();
        public bool Delete()
        {
            if (IsFile) { System.IO.File.Delete(path); return true; }
            if (IsDirectory && !Directory.EnumerateFileSystemEntries(path).Any()) { Directory.Delete(path); return true; }
            return false;
        }
        public string[] List() => IsDirectory ? Directory.GetFileSystemEntries(path).Select(System.IO.Path.GetFileName).ToArray() : null;
        public override string ToString() => path;
        public override bool Equals(object o) => o is File f && f.AbsolutePath == AbsolutePath;
        public override int GetHashCode() => AbsolutePath.GetHashCode();
    }

    public class IOException : Java.Lang.Exception { public IOException() { } public IOException(string message) : base(message) { } }
    public class FileNotFoundException : IOException { public FileNotFoundException() { } public FileNotFoundException(string message) : base(message) { } }
}
