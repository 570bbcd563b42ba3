// Stands in for Plugin.FilePicker (CrossFilePicker, Plugin.FilePicker.Abstractions.FileData): no picker screen; the host names the next file picked.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.FilePicker.Abstractions;

namespace Plugin.FilePicker.Abstractions
{
    public class FileData : IDisposable
    {
        readonly Func<Stream> open;
        public FileData() { }
        public FileData(string filePath, string fileName, Func<Stream> streamGetter) { FilePath = filePath; FileName = fileName; open = streamGetter; }
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public Stream GetStream() => open != null ? open() : File.OpenRead(FilePath);
        public void Dispose() { }
    }

    public interface IFilePicker
    {
        Task<FileData> PickFile(string[] allowedTypes = null);
    }
}

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        static readonly Lazy<IFilePicker> current = new Lazy<IFilePicker>(() => new FilePickerImplementation());
        public static IFilePicker Current => current.Value;
        public static bool IsSupported => true;
    }

    public class FilePickerImplementation : IFilePicker
    {
        /// <summary>Host side: the path the next pick returns (the pick is cancelled when it is null or the file is missing).</summary>
        public static string NextPick { get; set; }

        public Task<FileData> PickFile(string[] allowedTypes = null)
        {
            var path = NextPick;
            NextPick = null;
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return Task.FromResult<FileData>(null);
            return Task.FromResult(new FileData(path, Path.GetFileName(path), () => File.OpenRead(path)));
        }
    }
}
