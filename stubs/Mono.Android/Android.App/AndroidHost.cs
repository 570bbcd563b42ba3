// Stand-in host for Xamarin.Android (Mono.Android): what the Android system does for an app (create the Application,
// start and stop activities, deliver broadcasts and permission answers, run the main loop), for a launcher to drive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    public static class AndroidHost
    {
        static string dataDirectory, externalDirectory, assetsDirectory, packageName;
        static readonly List<Activity> stack = new List<Activity>();
        static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> receivers = new List<(BroadcastReceiver, IntentFilter)>();
        static readonly HashSet<string> granted = new HashSet<string>();
        static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();

        /// <summary>The package name (default: the entry program's name, lower case).</summary>
        public static string PackageName
        {
            get => packageName ?? (packageName = (Assembly.GetEntryAssembly()?.GetName().Name ?? "app").ToLowerInvariant());
            set => packageName = value;
        }

        /// <summary>The app's private folder (files, app_*, shared_prefs, cache, databases). Default: $ANDROID_DATA or ~/.local/share/android/&lt;package&gt;.</summary>
        public static string DataDirectory
        {
            get => dataDirectory ?? (dataDirectory = System.Environment.GetEnvironmentVariable("ANDROID_DATA")
                ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "android", PackageName));
            set => dataDirectory = value;
        }

        /// <summary>The shared ("external") storage folder. Default: $ANDROID_STORAGE or DataDirectory/sdcard.</summary>
        public static string ExternalDirectory
        {
            get => externalDirectory ?? (externalDirectory = System.Environment.GetEnvironmentVariable("ANDROID_STORAGE") ?? Path.Combine(DataDirectory, "sdcard"));
            set => externalDirectory = value;
        }

        /// <summary>The folder that holds the app's assets. Default: Assets beside the program.</summary>
        public static string AssetsDirectory
        {
            get => assetsDirectory ?? (assetsDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets"));
            set => assetsDirectory = value;
        }

        /// <summary>The folder that holds the app's resource files (layout/…). Default: Resources beside the program.</summary>
        public static string ResourcesDirectory
        {
            get => resourcesDirectory ?? (resourcesDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"));
            set => resourcesDirectory = value;
        }
        static string resourcesDirectory;

        public static Application Application { get; private set; }

        /// <summary>The activity on top (resumed), or null.</summary>
        public static Activity CurrentActivity { get { lock (stack) return stack.LastOrDefault(a => !a.IsFinishing); } }
        public static IReadOnlyList<Activity> Activities { get { lock (stack) return stack.ToList(); } }

        /// <summary>Called with each toast text and each line the host wants a person to see.</summary>
        public static Action<string> Notice { get; set; } = s => Console.WriteLine(s);

        static readonly List<Dialog> dialogs = new List<Dialog>();
        /// <summary>The dialogs that are showing, oldest first.</summary>
        public static IReadOnlyList<Dialog> Dialogs { get { lock (dialogs) return dialogs.ToList(); } }
        internal static void DialogShown(Dialog d, bool showing) { lock (dialogs) { dialogs.Remove(d); if (showing) dialogs.Add(d); } }

        /// <summary>The last toasts shown (newest last).</summary>
        public static IReadOnlyList<string> Toasts { get { lock (toasts) return toasts.ToList(); } }
        static readonly List<string> toasts = new List<string>();
        internal static void ShowToast(Android.Widget.Toast toast)
        {
            lock (toasts) { toasts.Add(toast.Text); if (toasts.Count > 20) toasts.RemoveAt(0); }
            Notice?.Invoke("[toast] " + toast.Text);
        }

        /// <summary>Creates the application class (or a plain Application), makes it the application context and runs OnCreate.
        /// The calling thread becomes the main thread.</summary>
        public static Application CreateApplication(Type applicationType = null)
        {
            Looper.MainLooper.BindToCurrentThread();
            Application.SetCurrent(null);
            var app = (Application)Activator.CreateInstance(applicationType ?? typeof(Application), true);
            Application.SetCurrent(app);
            Application = app;
            app.OnCreate();
            return app;
        }

        public static void GrantPermissions(params string[] permissions) { lock (granted) foreach (var p in permissions) granted.Add(p); }
        public static void GrantAllPermissions() => GrantPermissions("*");
        public static Permission CheckPermission(string permission)
        {
            lock (granted) return granted.Contains("*") || granted.Contains(permission) ? Permission.Granted : Permission.Denied;
        }

        /// <summary>The activity class an intent names, or one whose [IntentFilter] takes its action (and data scheme).</summary>
        public static Type ResolveActivity(Intent intent)
        {
            if (intent.ComponentType != null) return intent.ComponentType;
            if (intent.Action == null) return null;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                {
                    if (!typeof(Activity).IsAssignableFrom(t) || t.IsAbstract) continue;
                    foreach (IntentFilterAttribute f in t.GetCustomAttributes(typeof(IntentFilterAttribute), false))
                        if (f.Actions.Contains(intent.Action) && (intent.Data == null || f.DataScheme == null || f.DataScheme == intent.Data.Scheme))
                            return t;
                }
            }
            return null;
        }

        /// <summary>Starts the activity an intent names: on the main loop, the activity below pauses, the new one is created
        /// (OnCreate, OnStart, OnResume) and the one below stops (and finishes when it keeps no history).</summary>
        public static Activity StartActivity(Intent intent) { Activity made = null; StartActivity(null, intent, -1, a => made = a, true); return made; }

        internal static void StartActivity(Context from, Intent intent, int requestCode) => StartActivity(from, intent, requestCode, null, false);

        static void StartActivity(Context from, Intent intent, int requestCode, Action<Activity> made, bool now)
        {
            var type = ResolveActivity(intent);
            if (type == null) throw new ActivityNotFoundException("No Activity found to handle " + (intent.Action ?? "intent"));
            Action launch = () =>
            {
                var below = CurrentActivity;
                below?.PerformPause();
                var activity = (Activity)Activator.CreateInstance(type, true);
                activity.Attach(intent, from as Activity, requestCode);
                lock (stack) stack.Add(activity);
                activity.PerformCreate(null);
                if (!activity.IsFinishing) activity.PerformStart();
                if (!activity.IsFinishing) activity.PerformResume();
                made?.Invoke(activity);
                if (below != null && !below.IsFinishing)
                {
                    below.PerformStop();
                    var attr = below.GetType().GetCustomAttributes(typeof(ActivityAttribute), true).OfType<ActivityAttribute>().FirstOrDefault();
                    if ((attr != null && attr.NoHistory) || (below.Intent != null && (below.Intent.Flags & ActivityFlags.NoHistory) != 0))
                        below.FinishBySystem();
                }
            };
            if (now) launch(); else Looper.MainLooper.Enqueue(launch, 0);
        }

        /// <summary>Ends an activity on the main loop: pause, stop, destroy; the one below comes back and gets the result.</summary>
        internal static void Finish(Activity activity)
        {
            Looper.MainLooper.Enqueue(() =>
            {
                bool wasTop = CurrentActivity == null || ReferenceEquals(Activities.LastOrDefault(), activity);
                if (activity.State == Activity.LifeState.Resumed) activity.PerformPause();
                if (activity.State != Activity.LifeState.Stopped && activity.State != Activity.LifeState.Destroyed) activity.PerformStop();
                activity.PerformDestroy();
                lock (stack) stack.Remove(activity);
                var caller = activity.Caller;
                if (caller != null && activity.RequestCode >= 0 && !caller.IsFinishing)
                    caller.DeliverResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                var top = CurrentActivity;
                if (wasTop && top != null && top.State != Activity.LifeState.Resumed)
                {
                    if (top.State == Activity.LifeState.Stopped) top.PerformRestart();
                    if (top.State != Activity.LifeState.Started) top.PerformStart();
                    top.PerformResume();
                }
            }, 0);
        }

        /// <summary>Answers a permission request on the main loop with what the host has granted.</summary>
        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            Looper.MainLooper.Enqueue(() =>
            {
                var results = permissions.Select(CheckPermission).ToArray();
                activity.OnRequestPermissionsResult(requestCode, permissions, results);
            }, 0);
        }

        internal static Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            if (receiver != null) lock (receivers) receivers.Add((receiver, filter));
            return null;
        }

        internal static void UnregisterReceiver(BroadcastReceiver receiver) { lock (receivers) receivers.RemoveAll(r => r.Receiver == receiver); }

        /// <summary>Delivers a broadcast on the main loop to every registered receiver whose filter takes its action.</summary>
        public static void SendBroadcast(Context from, Intent intent)
        {
            List<BroadcastReceiver> targets;
            lock (receivers) targets = receivers.Where(r => r.Filter == null || r.Filter.HasAction(intent.Action)).Select(r => r.Receiver).ToList();
            foreach (var r in targets) Looper.MainLooper.Enqueue(() => r.OnReceive(from ?? Application.Context, intent), 0);
        }

        /// <summary>System services: the host registers what it has; a few plain ones are made on demand.</summary>
        public static void RegisterSystemService(string name, Java.Lang.Object service) { lock (services) services[name] = service; }

        internal static Java.Lang.Object GetSystemService(Context context, string name)
        {
            lock (services)
            {
                Java.Lang.Object s;
                if (services.TryGetValue(name, out s)) return s;
                s = SystemServices.Create(context, name);
                if (s != null) services[name] = s;
                return s;
            }
        }

        /// <summary>Runs the main loop on the calling thread until Quit, or until nothing has been due for idleMillis.</summary>
        public static void RunMainLoop(int idleMillis = -1)
        {
            if (!Looper.MainLooper.IsCurrentThread) Looper.MainLooper.BindToCurrentThread();
            Looper.MainLooper.Loop(idleMillis);
        }

        public static void Quit() => Looper.MainLooper.Quit();

        /// <summary>The back key, on the main loop: to the top dialog when one is showing, else to the current activity.</summary>
        public static void PressBack() => Looper.MainLooper.Enqueue(() =>
        {
            var d = Dialogs.LastOrDefault();
            if (d != null) d.OnBackPressed(); else CurrentActivity?.OnBackPressed();
        }, 0);

        /// <summary>The local path behind a file:// or content:// URI (content URIs map through FileProvider's registered roots).</summary>
        public static string PathOfUri(Android.Net.Uri uri)
        {
            if (uri == null) return null;
            if (uri.Scheme == "file" || uri.Scheme == null) return uri.Path;
            string root;
            lock (contentRoots) if (contentRoots.TryGetValue(uri.Authority ?? "", out root)) return Path.Combine(root, uri.Path.TrimStart('/'));
            return uri.Path;
        }

        static readonly Dictionary<string, string> contentRoots = new Dictionary<string, string>();
        /// <summary>Maps content://authority/... to a folder (used by content providers such as FileProvider).</summary>
        public static void MapContentAuthority(string authority, string root) { lock (contentRoots) contentRoots[authority] = root; }
    }
}
