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
        NoHistory = 0x40000000, SingleTop = 0x20000000, NewTask = 0x10000000, MultipleTask = 0x08000000, ClearTop = 0x04000000,
        ForwardResult = 0x02000000, PreviousIsTop = 0x01000000, ExcludeFromRecents = 0x00800000, BroughtToFront = 0x00400000,
        ResetTaskIfNeeded = 0x00200000, LaunchedFromHistory = 0x00100000, ClearWhenTaskReset = 0x00080000, NewDocument = 0x00080000,
        NoUserAction = 0x00040000, ReorderToFront = 0x00020000, NoAnimation = 0x00010000, ClearTask = 0x00008000, TaskOnHome = 0x00004000,
        GrantReadUriPermission = 0x00000001, GrantWriteUriPermission = 0x00000002, GrantPersistableUriPermission = 0x00000040
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionEdit = "android.intent.action.EDIT";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionScreenOn = "android.intent.action.SCREEN_ON";
        public const string ActionScreenOff = "android.intent.action.SCREEN_OFF";
        public const string ActionUserPresent = "android.intent.action.USER_PRESENT";
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string ActionInstallPackage = "android.intent.action.INSTALL_PACKAGE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraCc = "android.intent.extra.CC";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE";
        public const string ExtraLocalOnly = "android.intent.extra.LOCAL_ONLY";
        public const string ExtraMimeTypes = "android.intent.extra.MIME_TYPES";

        readonly List<string> categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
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
        public ComponentName Component => ComponentType == null ? null : new ComponentName(AndroidHost.PackageName, ComponentType.FullName);
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public Bundle Extras { get; private set; }
        public ICollection<string> Categories => categories;

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetClass(Context packageContext, Type type) { ComponentType = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { categories.Add(category); return this; }
        public Intent SetPackage(string packageName) => this;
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
        public Intent PutExtras(Bundle extras) { E.PutAll(extras); return this; }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { E.PutStringArrayList(name, value); return this; }
        public Intent PutParcelableArrayListExtra(string name, IList<Java.Lang.Object> value) { E.PutRaw(name, value); return this; }
        public bool HasExtra(string name) => Extras != null && Extras.ContainsKey(name);
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public int GetIntExtra(string name, int def) => Extras == null ? def : Extras.GetInt(name, def);
        public long GetLongExtra(string name, long def) => Extras == null ? def : Extras.GetLong(name, def);
        public bool GetBooleanExtra(string name, bool def) => Extras == null ? def : Extras.GetBoolean(name, def);
        public string[] GetStringArrayExtra(string name) => Extras?.GetStringArray(name);
        public IList<string> GetStringArrayListExtra(string name) => Extras?.GetStringArrayList(name);
        public byte[] GetByteArrayExtra(string name) => Extras?.GetByteArray(name);
        public Bundle GetBundleExtra(string name) => Extras?.GetBundle(name);
        public Java.Lang.Object GetParcelableExtra(string name) => Extras?.GetParcelable(name);
        public void RemoveExtra(string name) => Extras?.Remove(name);

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra("android.intent.extra.INTENT", target).PutExtra(ExtraTitle, title);
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { actions.Add(action); }
        public void AddAction(string action) => actions.Add(action);
        public void AddCategory(string category) { }
        public bool HasAction(string action) => actions.Contains(action);
        public int CountActions() => actions.Count;
        public string GetAction(int index) => actions[index];
        public int Priority { get; set; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public abstract void OnReceive(Context context, Intent intent);
        public bool IsInitialStickyBroadcast { get; internal set; }
        public void AbortBroadcast() { }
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

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    /// <summary>Content URIs: file:// URIs open the file; content:// URIs open what the host's FileProvider mapped.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
        public virtual Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(AndroidHost.PathOfUri(uri));
        public virtual Stream OpenOutputStream(Android.Net.Uri uri) => File.Create(AndroidHost.PathOfUri(uri));
        public virtual Stream OpenOutputStream(Android.Net.Uri uri, string mode) => new FileStream(AndroidHost.PathOfUri(uri), mode.Contains("a") ? FileMode.Append : FileMode.Create);
        public virtual string GetType(Android.Net.Uri uri) => Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(Path.GetExtension(AndroidHost.PathOfUri(uri)).TrimStart('.'));
        public virtual Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => null;
        public virtual int Delete(Android.Net.Uri uri, string where, string[] selectionArgs)
        {
            var p = AndroidHost.PathOfUri(uri);
            if (!File.Exists(p)) return 0;
            File.Delete(p); return 1;
        }
        public virtual Android.OS.ParcelFileDescriptor OpenFileDescriptor(Android.Net.Uri uri, string mode) => new Android.OS.ParcelFileDescriptor(AndroidHost.PathOfUri(uri));
        public virtual void NotifyChange(Android.Net.Uri uri, Android.Database.ContentObserver observer) { }
        public virtual void TakePersistableUriPermission(Android.Net.Uri uri, ActivityFlags flags) { }
    }
}
