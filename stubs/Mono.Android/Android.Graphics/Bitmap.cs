// Stands in for Android.Graphics.Bitmap and BitmapFactory (Mono.Android), on System.Drawing.
using System;
using System.IO;
using SD = System.Drawing;
using SDI = System.Drawing.Imaging;

namespace Android.Graphics
{
    /// <summary>
    /// Wraps a System.Drawing image. BitmapFactory decodes files or streams into a 32-bit ARGB
    /// copy, and the create methods draw into new images. Conversions to and from System.Drawing
    /// share the same image.
    /// </summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        internal SD.Bitmap Image;

        internal Bitmap(SD.Bitmap image) { Image = image; }

        /// <summary>The System.Drawing image behind this bitmap.</summary>
        public SD.Bitmap ToSystem() => Image;
        /// <summary>The desktop and service parts run the core's Android image helpers: a bitmap passes to and
        /// from System.Drawing as the same image.</summary>
        public static implicit operator SD.Bitmap(Bitmap b) => b?.Image;
        public static implicit operator Bitmap(SD.Bitmap image) => image == null ? null : new Bitmap(image);

        public int Width => Image?.Width ?? 0;
        public int Height => Image?.Height ?? 0;
        /// <summary>
        /// Starts true for every bitmap, including decoded ones, unlike Android, whose decoded
        /// bitmaps are immutable unless InMutable is set; no method here checks it.
        /// </summary>
        public bool IsMutable { get; private set; } = true;
        public int Density { get; set; } = 160;
        public Color GetPixel(int x, int y) => new Color(Image.GetPixel(x, y).ToArgb());
        public void SetPixel(int x, int y, Color color) => Image.SetPixel(x, y, color.ToSystem());
        public void SetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (int j = 0; j < height; j++) for (int i = 0; i < width; i++) Image.SetPixel(x + i, y + j, SD.Color.FromArgb(pixels[offset + j * stride + i]));
        }
        public void EraseColor(Color c) { using (var g = SD.Graphics.FromImage(Image)) g.Clear(c.ToSystem()); }
        public void EraseColor(int c) { EraseColor(new Color(c)); }
        /// <summary>Pixels from a buffer of 4-byte RGBA pixels, row by row.</summary>
        public void CopyPixelsFromBuffer(Java.Nio.Buffer src)
        {
            var b = src as Java.Nio.ByteBuffer;
            if (b == null) return;
            var bytes = b.ToArray(); int i = b.Position();
            for (int y = 0; y < Height; y++) for (int x = 0; x < Width && i + 3 < bytes.Length; x++, i += 4)
                Image.SetPixel(x, y, SD.Color.FromArgb(bytes[i + 3], bytes[i], bytes[i + 1], bytes[i + 2]));
            b.Position(i);
        }
        /// <summary>
        /// The config argument is ignored, unlike Android, which converts the copy to it.
        /// </summary>
        public Bitmap Copy(Config config, bool isMutable) => new Bitmap(new SD.Bitmap(Image)) { IsMutable = isMutable };
        /// <summary>
        /// Truncates, unlike Android, which rounds to nearest: a height of 3 at density 160 scaled
        /// to 240 gives 720/160 = 4 here but 5 on Android.
        /// </summary>
        public int GetScaledHeight(int targetDensity) => Height * targetDensity / Density;

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (format == CompressFormat.Jpeg)
            {
                var codec = Array.Find(SDI.ImageCodecInfo.GetImageEncoders(), c => c.FormatID == SDI.ImageFormat.Jpeg.Guid);
                var ps = new SDI.EncoderParameters(1);
                ps.Param[0] = new SDI.EncoderParameter(SDI.Encoder.Quality, (long)quality);
                Image.Save(stream, codec, ps);
            }
            else Image.Save(stream, SDI.ImageFormat.Png);
            // Returns true or throws from the save, unlike Android, which returns false when
            // writing fails.
            return true;
        }

        /// <summary>
        /// Widths or heights below 1 become 1 and the config is ignored, unlike Android, which
        /// throws for a size of zero or less.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(new SD.Bitmap(Math.Max(1, width), Math.Max(1, height), SDI.PixelFormat.Format32bppArgb));
        public static Bitmap CreateBitmap(Bitmap src) => src.Copy(Config.Argb8888, false);
        public static Bitmap CreateBitmap(int[] colors, int width, int height, Config config)
        {
            var b = CreateBitmap(width, height, config); b.SetPixels(colors, 0, width, 0, 0, width, height); return b;
        }
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height) => CreateBitmap(source, x, y, width, height, null, false);
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var rect = new SD.RectangleF(0, 0, width, height);
            SD.PointF[] corners = { new SD.PointF(0, 0), new SD.PointF(width, 0), new SD.PointF(0, height), new SD.PointF(width, height) };
            if (m != null) m.M.TransformPoints(corners);
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (var p in corners) { minX = Math.Min(minX, p.X); minY = Math.Min(minY, p.Y); maxX = Math.Max(maxX, p.X); maxY = Math.Max(maxY, p.Y); }
            int w = Math.Max(1, (int)Math.Round(maxX - minX)), h = Math.Max(1, (int)Math.Round(maxY - minY));
            var dst = new SD.Bitmap(w, h, SDI.PixelFormat.Format32bppArgb);
            using (var g = SD.Graphics.FromImage(dst))
            {
                g.InterpolationMode = filter ? SD.Drawing2D.InterpolationMode.HighQualityBicubic : SD.Drawing2D.InterpolationMode.NearestNeighbor;
                g.TranslateTransform(-minX, -minY);
                if (m != null) g.MultiplyTransform(m.M);
                g.DrawImage(source.Image, new SD.RectangleF(0, 0, width, height), new SD.RectangleF(x, y, width, height), SD.GraphicsUnit.Pixel);
            }
            return new Bitmap(dst);
        }
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var dst = new SD.Bitmap(Math.Max(1, dstWidth), Math.Max(1, dstHeight), SDI.PixelFormat.Format32bppArgb);
            using (var g = SD.Graphics.FromImage(dst))
            {
                g.InterpolationMode = filter ? SD.Drawing2D.InterpolationMode.HighQualityBicubic : SD.Drawing2D.InterpolationMode.NearestNeighbor;
                g.DrawImage(src.Image, 0, 0, dstWidth, dstHeight);
            }
            return new Bitmap(dst);
        }

        public sealed class Config : Java.Lang.Object
        {
            readonly string name;
            Config(string name) { this.name = name; }
            public static readonly Config Rgb565 = new Config("RGB_565");
            public static readonly Config Argb4444 = new Config("ARGB_4444");
            public static readonly Config Argb8888 = new Config("ARGB_8888");
            public override string ToString() => name;
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            readonly string name;
            CompressFormat(string name) { this.name = name; }
            public static readonly CompressFormat Jpeg = new CompressFormat("JPEG");
            public static readonly CompressFormat Png = new CompressFormat("PNG");
            public override string ToString() => name;
        }
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
            public string OutMimeType { get; set; }
            public bool InMutable { get; set; }
        }

        static Bitmap Decode(Func<Stream> open, Options opts)
        {
            try
            {
                using (var s = open())
                {
                    var ms = new MemoryStream();
                    s.CopyTo(ms); ms.Position = 0;
                    var img = new SD.Bitmap(ms);
                    if (opts != null)
                    {
                        opts.OutWidth = img.Width; opts.OutHeight = img.Height;
                        opts.OutMimeType = img.RawFormat.Equals(SDI.ImageFormat.Jpeg) ? "image/jpeg" : img.RawFormat.Equals(SDI.ImageFormat.Png) ? "image/png"
                            : img.RawFormat.Equals(SDI.ImageFormat.Gif) ? "image/gif" : img.RawFormat.Equals(SDI.ImageFormat.Bmp) ? "image/bmp" : null;
                        if (opts.InJustDecodeBounds) { img.Dispose(); return null; }
                        // Divides by InSampleSize as given, unlike Android, which rounds it down
                        // to a power of two: a sample size of 3 shrinks 300 pixels to 100 here but
                        // to 150 on Android.
                        if (opts.InSampleSize > 1)
                        {
                            var scaled = new SD.Bitmap(img, Math.Max(1, img.Width / opts.InSampleSize), Math.Max(1, img.Height / opts.InSampleSize));
                            img.Dispose(); img = scaled;
                        }
                    }
                    var copy = new SD.Bitmap(img.Width, img.Height, SDI.PixelFormat.Format32bppArgb);
                    using (var g = SD.Graphics.FromImage(copy)) g.DrawImage(img, 0, 0, img.Width, img.Height);
                    img.Dispose();
                    return new Bitmap(copy);
                }
            }
            catch (ArgumentException) { return null; }
            catch (IOException) { return null; }
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);
        public static Bitmap DecodeFile(string pathName, Options opts) => Decode(() => File.OpenRead(pathName), opts);
        public static Bitmap DecodeStream(Stream stream) => DecodeStream(stream, null, null);
        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts) => stream == null ? null : Decode(() => new NonClosing(stream), opts);

        sealed class NonClosing : Stream
        {
            readonly Stream s;
            public NonClosing(Stream s) { this.s = s; }
            public override bool CanRead => true; public override bool CanSeek => false; public override bool CanWrite => false;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() { }
            public override int Read(byte[] buffer, int offset, int count) => s.Read(buffer, offset, count);
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        }
    }
}
