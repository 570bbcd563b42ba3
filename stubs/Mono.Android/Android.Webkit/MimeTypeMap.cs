// Stands in for Android.Webkit.MimeTypeMap (Mono.Android): extension to MIME type and back.
using System.Collections.Generic;
using System.Linq;

namespace Android.Webkit
{
    public class MimeTypeMap : Java.Lang.Object
    {
        /// <summary>
        /// Only this short fixed table is known, so any other extension gives null here, whereas
        /// Android looks extensions up in the platform's much larger MIME table.
        /// </summary>
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["png"] = "image/png", ["gif"] = "image/gif", ["bmp"] = "image/bmp", ["webp"] = "image/webp",
            ["tif"] = "image/tiff", ["tiff"] = "image/tiff", ["pdf"] = "application/pdf", ["txt"] = "text/plain", ["htm"] = "text/html", ["html"] = "text/html",
            ["xml"] = "text/xml", ["csv"] = "text/csv", ["json"] = "application/json", ["zip"] = "application/zip", ["doc"] = "application/msword",
            ["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document", ["xls"] = "application/vnd.ms-excel",
            ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", ["ppt"] = "application/vnd.ms-powerpoint",
            ["pptx"] = "application/vnd.openxmlformats-officedocument.presentationml.presentation", ["mp3"] = "audio/mpeg", ["wav"] = "audio/x-wav",
            ["mp4"] = "video/mp4", ["3gp"] = "video/3gpp", ["avi"] = "video/avi", ["mov"] = "video/quicktime", ["apk"] = "application/vnd.android.package-archive"
        };
        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();
        public static string GetFileExtensionFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return "";
            var u = url.Split('?', '#')[0]; var name = u.Substring(u.LastIndexOf('/') + 1); int dot = name.LastIndexOf('.');
            return dot >= 0 ? name.Substring(dot + 1) : "";
        }
        public string GetMimeTypeFromExtension(string extension) { string t; return extension != null && types.TryGetValue(extension.ToLowerInvariant(), out t) ? t : null; }
        public bool HasExtension(string extension) => extension != null && types.ContainsKey(extension.ToLowerInvariant());
    }
}
