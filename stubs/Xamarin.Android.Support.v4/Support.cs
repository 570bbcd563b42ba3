// Stands in for the Android Support Library v4 (Android.Support.V4.Content.ContextCompat and FileProvider, Android.Support.V4.App.ActivityCompat).
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }

    /// <summary>Shares files as content://authority/&lt;path&gt; URIs that the host's ContentResolver opens again.</summary>
    public class FileProvider : ContentProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            // The library names files by roots in its path metadata and throws outside them; this
            // stub puts any absolute path in the URI.
            AndroidHost.MapContentAuthority(authority, "/");
            var path = Path.GetFullPath(file.AbsolutePath).TrimStart('/');
            var b = new Android.Net.Uri.Builder().Scheme("content").Authority(authority);
            foreach (var seg in path.Split('/')) b.AppendPath(seg);
            return b.Build();
        }
    }

    public abstract class ContentProvider : Java.Lang.Object { }
}

namespace Android.Support.V4.App
{
    public class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }
}
