// Stands in for Android.Media (MediaPlayer, ExifInterface, Orientation) of Mono.Android: there is no audio output;
// EXIF tags are read from JPEG files.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Media
{
    public enum Orientation { Undefined = 0, Normal = 1, Rotate180 = 3, Rotate90 = 6, Rotate270 = 8 }

    /// <summary>A player with no sound device: it keeps its source and state; playing completes at once on the main loop.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        IOnCompletionListener completion;
        public string DataSource { get; private set; }
        public bool IsPlaying { get; private set; }
        public bool Looping { get; set; }
        public int Duration => 0;
        public event EventHandler Completion;
        public void SetDataSource(string path) => DataSource = path;
        public void SetDataSource(Context context, Android.Net.Uri uri) => DataSource = uri?.ToString();
        public void Start()
        {
            IsPlaying = true;
            Looper.MainLooper.Enqueue(() => { if (!IsPlaying || Looping) return; IsPlaying = false; completion?.OnCompletion(this); Completion?.Invoke(this, EventArgs.Empty); }, 0);
        }
        public void Pause() => IsPlaying = false;
        public void Stop() => IsPlaying = false;
        public void Reset() { IsPlaying = false; DataSource = null; }
        public void Release() => Reset();
        public static MediaPlayer Create(Context context, Android.Net.Uri uri) { var p = new MediaPlayer(); p.SetDataSource(context, uri); return p; }
        public static MediaPlayer Create(Context context, int resid) => new MediaPlayer();

        public interface IOnCompletionListener : IJavaObject { void OnCompletion(MediaPlayer mp); }
    }

    /// <summary>Reads the EXIF tags of a JPEG file (orientation, date, GPS …) through System.Drawing; writes are kept in memory until SaveAttributes.</summary>
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        public const string TagDatetime = "DateTime";
        public const string TagDatetimeOriginal = "DateTimeOriginal";
        public const string TagMake = "Make";
        public const string TagModel = "Model";
        public const string TagImageWidth = "ImageWidth";
        public const string TagImageLength = "ImageLength";
        public const string TagGpsLatitude = "GPSLatitude";
        public const string TagGpsLongitude = "GPSLongitude";
        public const string TagGpsLatitudeRef = "GPSLatitudeRef";
        public const string TagGpsLongitudeRef = "GPSLongitudeRef";
        public const string TagUserComment = "UserComment";
        public const string TagImageDescription = "ImageDescription";

        static readonly Dictionary<string, int> ids = new Dictionary<string, int>
        {
            [TagOrientation] = 0x0112, [TagDatetime] = 0x0132, [TagDatetimeOriginal] = 0x9003, [TagMake] = 0x010F, [TagModel] = 0x0110,
            [TagImageWidth] = 0x0100, [TagImageLength] = 0x0101, [TagGpsLatitude] = 0x0002, [TagGpsLongitude] = 0x0004,
            [TagGpsLatitudeRef] = 0x0001, [TagGpsLongitudeRef] = 0x0003, [TagUserComment] = 0x9286, [TagImageDescription] = 0x010E
        };
        readonly string path;
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public ExifInterface(string filename)
        {
            path = filename;
            try
            {
                using (var img = System.Drawing.Image.FromFile(filename))
                    foreach (var kv in ids)
                    {
                        if (Array.IndexOf(img.PropertyIdList, kv.Value) < 0) continue;
                        var p = img.GetPropertyItem(kv.Value);
                        values[kv.Key] = p.Type == 3 ? BitConverter.ToUInt16(p.Value, 0).ToString()
                            : p.Type == 4 ? BitConverter.ToUInt32(p.Value, 0).ToString()
                            : p.Type == 2 ? System.Text.Encoding.ASCII.GetString(p.Value).TrimEnd('\0') : null;
                    }
            }
            catch (Exception e) when (e is OutOfMemoryException || e is ArgumentException || e is FileNotFoundException) { }
        }
        public ExifInterface(Stream inputStream) { }

        public string GetAttribute(string tag) { string v; return values.TryGetValue(tag, out v) ? v : null; }
        public int GetAttributeInt(string tag, int defaultValue) { int i; return int.TryParse(GetAttribute(tag), out i) ? i : defaultValue; }
        public void SetAttribute(string tag, string value) => values[tag] = value;
    }
}
