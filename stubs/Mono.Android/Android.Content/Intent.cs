// Stands in for Android.Content.Intent, IntentFilter, BroadcastReceiver, ContentResolver and related types (Mono.Android).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000, ClearTop = 0x04000000,         GrantReadUriPermission = 0x00000001, GrantWriteUriPermission = 0x00000002    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionScreenOn = "android.intent.action.SCREEN_ON";
        public const string ActionScreenOff = "android.intent.action.SCREEN_OFF";
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";

        readonly List<string> categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        /// <summary>
        /// The context is not kept, only the type; Android's Intent takes the package from the
        /// context to build its component name.
        /// </summary>
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type) : this(action, uri) { ComponentType = type; }
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Type = o.Type; ComponentType = o.ComponentType; Flags = o.Flags;
            categories.AddRange(o.categories);
            if (o.Extras != null) Extras = new Bundle(o.Extras);
        }

        /// <summary>The activity class this intent names, when it names one.</summary>
        public Type ComponentType { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get; private set; }
        public ICollection<string> Categories => categories;

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        /// <summary>
        /// The PackageManager argument is ignored and the host alone resolves the intent; Android
        /// resolves it through the given package manager.
        /// </summary>
        public ComponentName ResolveActivity(Android.Content.PM.PackageManager pm) => AndroidHost.ResolveActivity(this) == null ? null : new ComponentName(AndroidHost.PackageName, AndroidHost.ResolveActivity(this).FullName);

        Bundle E => Extras ?? (Extras = new Bundle());
        public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { E.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { E.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { E.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { E.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, float value) { E.PutFloat(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { E.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, byte[] value) { E.PutByteArray(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { E.PutBundle(name, value); return this; }
        public Intent PutExtra(string name, Java.Lang.Object value) { E.PutParcelable(name, value); return this; }
        public bool HasExtra(string name) => Extras != null && Extras.ContainsKey(name);
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => Extras == null ? defaultValue : Extras.GetInt(name, defaultValue);
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { actions.Add(action); }
        public void AddAction(string action) => actions.Add(action);
        public bool HasAction(string action) => actions.Contains(action);
        public int Priority { get; set; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException() { }
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener : IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    /// <summary>Content URIs: file:// URIs open the file; content:// URIs open what the host's FileProvider mapped.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
        public virtual Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(AndroidHost.PathOfUri(uri));
        public virtual string GetType(Android.Net.Uri uri) => Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(Path.GetExtension(AndroidHost.PathOfUri(uri)).TrimStart('.'));
        /// <summary>
        /// Always null here; Android asks the content provider behind the URI for the matching
        /// rows.
        /// </summary>
        public virtual Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => null;
        /// <summary>
        /// Deletes the file the URI maps to and ignores where and selectionArgs, returning 1 or 0;
        /// Android passes the selection to the URI's content provider and returns the number of
        /// rows it deleted.
        /// </summary>
        public virtual int Delete(Android.Net.Uri uri, string where, string[] selectionArgs)
        {
            var p = AndroidHost.PathOfUri(uri);
            if (!File.Exists(p)) return 0;
            File.Delete(p); return 1;
        }
    }
}
