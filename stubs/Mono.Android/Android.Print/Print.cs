// Stands in for Android.Print (PrintManager, PrintDocumentAdapter, PrintAttributes …) of Mono.Android: there is no printer;
// a print job runs the adapter's layout and write into a file under the cache folder.
using System;
using System.IO;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Print
{
    public enum PrintColorMode { Monochrome = 1, Color = 2 }
    public enum DuplexMode { None = 1}
    public enum PrintContentType { Document = 0, Photo = 1, Unknown = -1 }

    public sealed class PrintAttributes : Java.Lang.Object
    {
        MediaSize mediaSize = MediaSize.IsoA4;
        Resolution resolution = new Resolution("default", "default", 300, 300);
        public PrintColorMode ColorMode { get; private set; } = PrintColorMode.Color;
        public DuplexMode DuplexMode { get; private set; } = DuplexMode.None;

        public sealed class Builder : Java.Lang.Object
        {
            readonly PrintAttributes a = new PrintAttributes();
            public Builder SetColorMode(PrintColorMode c) { a.ColorMode = c; return this; }
            public Builder SetDuplexMode(DuplexMode d) { a.DuplexMode = d; return this; }
            public PrintAttributes Build() => a;
        }

        public sealed class MediaSize : Java.Lang.Object
        {
            MediaSize(string id, int w, int h) { Id = id; WidthMils = w; HeightMils = h; }
            public string Id { get; }
            public int WidthMils { get; }
            public int HeightMils { get; }
            public bool IsPortrait => HeightMils >= WidthMils;
            public static readonly MediaSize IsoA4 = new MediaSize("ISO_A4", 8270, 11690);
        }

        public sealed class Resolution : Java.Lang.Object
        {
            public Resolution(string id, string label, int horizontalDpi, int verticalDpi) { Id = id; Label = label; HorizontalDpi = horizontalDpi; VerticalDpi = verticalDpi; }
            public string Id { get; } public string Label { get; } public int HorizontalDpi { get; } public int VerticalDpi { get; }
        }
    }

    public sealed class PageRange : Java.Lang.Object
    {
        public PageRange(int start, int end) { Start = start; End = end; }
        public int Start { get; } public int End { get; }
        public static readonly PageRange AllPages = new PageRange(0, int.MaxValue);
    }

    public sealed class PrintDocumentInfo : Java.Lang.Object
    {
        public string Name { get; private set; }
        public PrintContentType ContentType { get; private set; }
        public sealed class Builder : Java.Lang.Object
        {
            readonly PrintDocumentInfo i = new PrintDocumentInfo();
            public Builder(string name) { i.Name = name; }
            public Builder SetContentType(PrintContentType type) { i.ContentType = type; return this; }
            public PrintDocumentInfo Build() => i;
        }
    }

    public abstract class PrintDocumentAdapter : Java.Lang.Object
    {
        protected PrintDocumentAdapter() { }
        protected PrintDocumentAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void OnStart() { }
        public virtual void OnFinish() { }
        public abstract void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras);
        public abstract void OnWrite(PageRange[] pages, ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback);

        public class LayoutResultCallback : Java.Lang.Object
        {
            internal Action<PrintDocumentInfo> Done;
            public virtual void OnLayoutFinished(PrintDocumentInfo info, bool changed) => Done?.Invoke(info);
        }

        public class WriteResultCallback : Java.Lang.Object
        {
            internal Action Done;
            public virtual void OnWriteFinished(PageRange[] pages) => Done?.Invoke();
        }
    }

    public sealed class PrintJob : Java.Lang.Object
    {
        internal PrintJob(string name, string file) { Name = name; OutputFile = file; }
        public string Name { get; }
        /// <summary>Where the stand-in wrote the document.</summary>
        public string OutputFile { get; }
        public bool IsCompleted { get; internal set; }
        /// <summary>
        /// Cancel has no effect here; the queued layout and write still run.
        /// </summary>
        public void Cancel() { }
    }

    /// <summary>Printing writes the document to cache/print/&lt;job&gt;.pdf through the adapter, on the main loop.</summary>
    public class PrintManager : Java.Lang.Object
    {
        public PrintJob Print(string printJobName, PrintDocumentAdapter documentAdapter, PrintAttributes attributes)
        {
            var dir = Path.Combine(Android.App.AndroidHost.DataDirectory, "cache", "print");
            Directory.CreateDirectory(dir);
            // Characters not allowed in file names split the name and are replaced by underscores,
            // so "a/b" becomes "a_b.pdf".
            var file = Path.Combine(dir, string.Join("_", printJobName.Split(Path.GetInvalidFileNameChars())) + ".pdf");
            var job = new PrintJob(printJobName, file);
            var attrs = attributes ?? new PrintAttributes.Builder().Build();
            // No print dialog is shown: layout and write run later on the main loop, so the
            // returned job is not completed until the loop runs them and the adapter calls
            // OnWriteFinished.
            Looper.MainLooper.Enqueue(() =>
            {
                documentAdapter.OnStart();
                var layout = new PrintDocumentAdapter.LayoutResultCallback();
                layout.Done = info =>
                {
                    if (info == null) { documentAdapter.OnFinish(); return; }
                    var write = new PrintDocumentAdapter.WriteResultCallback { Done = () => { job.IsCompleted = true; documentAdapter.OnFinish(); } };
                    // All pages are always asked for, where Android passes the pages the user
                    // picked.
                    documentAdapter.OnWrite(new[] { PageRange.AllPages }, new ParcelFileDescriptor(file), new CancellationSignal(), write);
                };
                documentAdapter.OnLayout(null, attrs, new CancellationSignal(), layout, new Bundle());
            }, 0);
            return job;
        }
    }
}
