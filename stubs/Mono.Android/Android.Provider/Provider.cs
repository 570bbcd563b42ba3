// Stands in for Android.Provider (MediaStore, Settings.Secure) of Mono.Android.
using Android.Content;

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public static class MediaColumns
        {
            public const string Data = "_data";
            public const string DisplayName = "_display_name";
            public const string MimeType = "mime_type";
            public const string Size = "_size";
            public const string Title = "title";
        }

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");
            }
        }
    }

    public static class Settings
    {

        public static class Secure
        {
            public const string AndroidId = "android_id";
            /// <summary>android_id is this machine's id (its name, hashed), stable across runs.</summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                // Every name but android_id gives null, where Android returns the stored setting;
                // android_id comes from a hash of the machine name and package name, not from the
                // device.
                if (name != AndroidId) return null;
                using (var md5 = global::System.Security.Cryptography.MD5.Create())
                {
                    var h = md5.ComputeHash(global::System.Text.Encoding.UTF8.GetBytes(global::System.Environment.MachineName + "/" + Android.App.AndroidHost.PackageName));
                    return global::System.BitConverter.ToString(h, 0, 8).Replace("-", "").ToLowerInvariant();
                }
            }
        }

        public static class System
        {
            public static string GetString(ContentResolver resolver, string name) => null;
            public static int GetInt(ContentResolver resolver, string name, int def) => def;
        }
    }
}
