// Stands in for ZXing.Net.Mobile on Android (ZXing.Mobile.MobileBarcodeScanner, MobileBarcodeScanningOptions, BarcodeWriter, BitmapRenderer).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool AutoRotate { get; set; }
        public bool PureBarcode { get; set; }
        public static MobileBarcodeScanningOptions Default => new MobileBarcodeScanningOptions();
    }

    /// <summary>There is no camera: a scan shows the overlay (or nothing) and ends with no result; Cancel ends it early.</summary>
    public class MobileBarcodeScanner
    {
        static Context context;
        TaskCompletionSource<Result> pending;

        public static void Initialize(Application app) => context = app;
        public static void Uninitialize(Application app) { if (context == app) context = null; }

        public bool UseCustomOverlay { get; set; }
        public View CustomOverlay { get; set; }
        public bool IsTorchOn { get; private set; }

        public Task<Result> Scan() => Scan(MobileBarcodeScanningOptions.Default);
        public Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            pending = new TaskCompletionSource<Result>();
            var done = pending;
            // The library opens a camera screen and returns the decoded result; here the task
            // always ends with null on a later main-loop turn.
            new Android.OS.Handler().Post(() => done.TrySetResult(null));
            return done.Task;
        }
        public void Cancel() => pending?.TrySetResult(null);
        /// <summary>
        /// Only flips the flag; the library switches the camera light.
        /// </summary>
        public void ToggleTorch() => IsTorchOn = !IsTorchOn;
    }

    /// <summary>Renders a ZXing bit matrix into an Android bitmap.</summary>
    public class BitmapRenderer : IBarcodeRenderer<Bitmap>
    {
        public Color Foreground { get; set; } = Color.Black;
        public Color Background { get; set; } = Color.White;

        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content) => Render(matrix, format, content, new EncodingOptions());
        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            var pixels = new int[matrix.Width * matrix.Height];
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++)
                    pixels[y * matrix.Width + x] = matrix[x, y] ? Foreground.ToArgb() : Background.ToArgb();
            return Bitmap.CreateBitmap(pixels, matrix.Width, matrix.Height, Bitmap.Config.Argb8888);
        }
    }

    public class BarcodeWriter : BarcodeWriter<Bitmap>, IBarcodeWriter
    {
        public BarcodeWriter() { Renderer = new BitmapRenderer(); }
    }
}
