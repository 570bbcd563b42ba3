// The Android launcher (stands in for what the Android system does when the app's icon is tapped): reads the app's
// AndroidManifest.xml, creates its application class, starts its launcher activity with the MAIN intent, grants the
// location permission, runs the main loop and prints the current activity's view tree.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace AndroidLauncher
{
    public static class Launcher
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        const string ActionMain = "android.intent.action.MAIN";
        const string CategoryLauncher = "android.intent.category.LAUNCHER";

        /// <summary>Usage: AndroidLauncher.exe &lt;app assembly&gt; [idle milliseconds]. The manifest, Assets and Resources
        /// sit beside the app assembly; the app's data folder is $ANDROID_DATA (default ~/.local/share/android/&lt;package&gt;).</summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: AndroidLauncher.exe <app assembly> [idle milliseconds]");
                return 2;
            }
            Start(args[0]);
            AndroidHost.RunMainLoop(args.Length > 1 ? int.Parse(args[1]) : 5000);
            Console.Write(Screen());
            return 0;
        }

        /// <summary>Creates the application and starts the launcher activity (on the calling thread, which becomes the main thread).</summary>
        public static Activity Start(string appAssemblyPath)
        {
            string appDir = Path.GetDirectoryName(Path.GetFullPath(appAssemblyPath));
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(appDir, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Assembly app = Assembly.LoadFrom(appAssemblyPath);

            XElement manifest = XDocument.Load(Path.Combine(appDir, "AndroidManifest.xml")).Root;
            XElement application = manifest.Element("application");
            XElement main = application.Elements("activity").First(a => a.Elements("intent-filter").Any(f =>
                f.Elements("action").Any(x => (string)x.Attribute(AndroidNs + "name") == ActionMain)
                && f.Elements("category").Any(x => (string)x.Attribute(AndroidNs + "name") == CategoryLauncher)));

            AndroidHost.PackageName = (string)manifest.Attribute("package");
            AndroidHost.AssetsDirectory = Path.Combine(appDir, "Assets");
            AndroidHost.ResourcesDirectory = Path.Combine(appDir, "Resources");
            Provision(appDir);
            AndroidHost.GrantPermissions(Manifest.Permission.AccessFineLocation);

            AndroidHost.CreateApplication(JavaType(app, (string)application.Attribute(AndroidNs + "name")));
            var intent = new Intent(Application.Context, JavaType(app, (string)main.Attribute(AndroidNs + "name"))) { Action = ActionMain };
            intent.Categories.Add(CategoryLauncher);
            return AndroidHost.StartActivity(intent);
        }

        /// <summary>The device's provisioning (what support does with adb push): the app's settings file goes into its data
        /// folder, where FileSystem.GetConfigPath looks, unless one is there already.</summary>
        static void Provision(string appDir)
        {
            string config = Path.Combine(appDir, "me.config");
            string target = Path.Combine(AndroidHost.DataDirectory, "app_data", "me.config");
            if (File.Exists(config) && !File.Exists(target))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(config, target);
            }
        }

        /// <summary>The managed class behind a manifest name: Xamarin names each class by its lower-case namespace and its name.</summary>
        static Type JavaType(Assembly app, string javaName)
        {
            if (javaName.StartsWith(".")) javaName = AndroidHost.PackageName + javaName;
            Type type = app.GetTypes().FirstOrDefault(t => t.Namespace != null && t.Namespace.ToLowerInvariant() + "." + t.Name == javaName);
            if (type == null) throw new TypeLoadException("No class in " + app.GetName().Name + " for " + javaName);
            return type;
        }

        /// <summary>The current activity's view tree and any dialog showing over it: each visible view's type and text, one a line.</summary>
        public static string Screen()
        {
            var text = new StringBuilder();
            Activity current = AndroidHost.CurrentActivity;
            text.AppendLine("[activity] " + (current == null ? "(none)" : current.GetType().FullName));
            if (current != null) Tree(current.ContentView, 1, text);
            foreach (Dialog dialog in AndroidHost.Dialogs)
            {
                text.AppendLine("[dialog] " + dialog.GetType().FullName);
                Tree(dialog.ContentView, 1, text);
            }
            return text.ToString();
        }

        static void Tree(View view, int depth, StringBuilder text)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return;
            text.Append(' ', depth * 2).Append(view.GetType().Name);
            var tv = view as TextView;
            if (tv != null && !string.IsNullOrEmpty(tv.Text)) text.Append(" \"").Append(tv.Text).Append('"');
            else if (tv != null && !string.IsNullOrEmpty(tv.Hint)) text.Append(" (").Append(tv.Hint).Append(')');
            text.AppendLine();
            var group = view as ViewGroup;
            if (group != null) for (int i = 0; i < group.ChildCount; i++) Tree(group.GetChildAt(i), depth + 1, text);
        }
    }
}
