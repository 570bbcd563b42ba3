// Stands in for Android.Views.Window, ContextThemeWrapper, LayoutInflater, Display and menus (Mono.Android).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using System.IO;
using System.Xml.Linq;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
        public ContextThemeWrapper(Context context, int themeResId) : base(context) { ThemeResId = themeResId; }
        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int ThemeResId { get; private set; }
    }

    public enum WindowFeatures { NoTitle = 1, Progress = 2, ContextMenu = 6}

    [Flags]
    public enum SoftInput
    {
StateAlwaysVisible = 5, AdjustResize = 16    }

    [Flags]
    public enum WindowManagerFlags
    {
Fullscreen = 1024,         Secure = 8192, HardwareAccelerated = 16777216    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerFlags Flags { get; set; }
        public GravityFlags Gravity { get; set; }
        public float Alpha { get; set; } = 1;
        public int X { get; set; }
        public int Y { get; set; }
    }

    /// <summary>An activity's window: holds the content view tree under a decor view and the focused view.</summary>
    public class Window : Java.Lang.Object
    {
        /// <summary>
        /// This one static field is shared by every window, and FocusOf ignores its argument, so
        /// IsFocused compares against the last view given focus anywhere.
        /// </summary>
        static View focused;
        internal static View FocusOf(View v) => focused;
        internal static void SetFocus(View v) { var old = focused; focused = v; if (old != null && old != v) old.RaiseFocusChange(false); v?.RaiseFocusChange(true); }

        readonly Decor decor;
        internal Window(Context context) { Context = context; decor = new Decor(context, this); }
        bool layoutScheduled, inLayout;

        /// <summary>Measures the views at the host's screen size and lays them out (as Android's traversal does).</summary>
        public void PerformLayout()
        {
            layoutScheduled = false;
            int w = Display.ScreenWidth, h = Display.ScreenHeight;
            inLayout = true;
            try
            {
                decor.Measure(View.MeasureSpec.MakeMeasureSpec(w, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(h, MeasureSpecMode.Exactly));
                decor.Layout(0, 0, w, h);
            }
            finally { inLayout = false; }
        }
        internal void ScheduleLayout()
        {
            if (layoutScheduled || inLayout || decor.ChildCount == 0) return;
            layoutScheduled = true;
            Android.OS.Looper.MainLooper.Enqueue(() => { if (layoutScheduled && decor.ChildCount > 0) PerformLayout(); }, 0);
        }
        public Context Context { get; }
        public View DecorView => decor;
        public View ContentView => decor.ChildCount > 0 ? decor.GetChildAt(0) : null;
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        internal void SetContentView(View view)
        {
            if (decor.ChildCount > 0) decor.RemoveAllViews();
            if (view.LayoutParameters == null) view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            decor.AddView(view);
        }
        internal void AddContentView(View view, ViewGroup.LayoutParams p) => decor.AddView(view, p);
        internal T FindViewById<T>(int id) where T : View => decor.FindViewById<T>(id);
        internal void Detach() { if (decor.ChildCount > 0) decor.RemoveAllViews(); }

        public void SetContentView(View view, ViewGroup.LayoutParams p) { view.LayoutParameters = p; SetContentView(view); }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
        public void SetBackgroundDrawable(Drawable drawable) => decor.Background = drawable;
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
        /// <summary>
        /// The title is dropped; Android stores and shows it.
        /// </summary>
        public void SetTitle(string title) { }
        /// <summary>
        /// Always true, with no check of the feature or of whether content is already set; Android
        /// can refuse a feature or throw when the request comes too late.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;

        internal sealed class Decor : global::Android.Widget.FrameLayout
        {
            public Decor(Context c, Window owner) : base(c) { Owner = owner; }
            public Window Owner { get; }
        }
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
        void AddView(View view, ViewGroup.LayoutParams @params);
        void RemoveView(View view);
        void UpdateViewLayout(View view, ViewGroup.LayoutParams @params);
    }

    /// <summary>The host's screen (default 1080 x 1920 at 2.0 density; a launcher may change it).</summary>
    public class Display : Java.Lang.Object
    {
        internal static readonly Display Default = new Display();
        public static int ScreenWidth { get; set; } = 1080;
        public static int ScreenHeight { get; set; } = 1920;
        public static float ScreenDensity { get; set; } = 2.0f;
        /// <summary>
        /// Rotation here comes only from the aspect: width above height gives Rotation90, anything
        /// else Rotation0. Android reports the turn from the device's natural orientation, so
        /// Rotation180 and Rotation270 never appear.
        /// </summary>
        public SurfaceOrientation Rotation => ScreenWidth > ScreenHeight ? SurfaceOrientation.Rotation90 : SurfaceOrientation.Rotation0;
        public SurfaceOrientation Orientation => Rotation;
        public int Width => ScreenWidth;
        public int Height => ScreenHeight;
        public void GetSize(Android.Graphics.Point outSize) { outSize.X = ScreenWidth; outSize.Y = ScreenHeight; }
    }

    public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1}

    /// <summary>Inflates the app's layout files (Resources/layout/&lt;name&gt;.xml or .axml under AndroidHost.ResourcesDirectory), naming
    /// ids through the app's generated Resource class; a layout id the host registered builds its view in code instead.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly Dictionary<int, Func<Context, View>> layouts = new Dictionary<int, Func<Context, View>>();
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        readonly Context context;
        LayoutInflater(Context context) { this.context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public static LayoutInflater FromContext(Context context) => From(context);
        public Context Context => context;
        /// <summary>Host side: registers the view a layout id builds.</summary>
        public static void RegisterLayout(int layoutId, Func<Context, View> build) => layouts[layoutId] = build;
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            Func<Context, View> build;
            View v;
            if (layouts.TryGetValue(resource, out build)) v = build(context);
            else
            {
                var name = AppResources.NameOf("Layout", resource);
                var file = name == null ? null : new[] { ".xml", ".axml" }.Select(ext => Path.Combine(App.AndroidHost.ResourcesDirectory, "layout", name + ext)).FirstOrDefault(File.Exists);
                if (file == null) throw new global::Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + resource.ToString("x"));
                v = Build(XDocument.Load(file).Root);
            }
            // With attachToRoot false, root is ignored. Android would still use root to build the
            // view's layout params from the XML.
            if (root != null && attachToRoot) { root.AddView(v); return root; }
            return v;
        }

        View Build(XElement e)
        {
            var tag = e.Name.LocalName;
            var type = tag.Contains(".") ? FindType(tag)
                : new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(ns => typeof(View).Assembly.GetType(ns + tag)).FirstOrDefault(t => t != null);
            if (type == null) throw new InvalidOperationException("Binary XML: Error inflating class " + tag);
            var view = (View)(type.GetConstructor(new[] { typeof(Context) }) != null ? Activator.CreateInstance(type, context)
                : Activator.CreateInstance(type, context, null));
            string A(string n) => (string)e.Attribute(AndroidNs + n);
            var id = A("id");
            if (id != null) view.Id = AppResources.IdOf("Id", id.Substring(id.IndexOf('/') + 1));
            if (A("text") != null && view is global::Android.Widget.TextView tv) tv.Text = A("text");
            if (A("orientation") != null && view is global::Android.Widget.LinearLayout ll) ll.Orientation = A("orientation") == "vertical" ? global::Android.Widget.Orientation.Vertical : global::Android.Widget.Orientation.Horizontal;
            if (A("visibility") != null) view.Visibility = A("visibility") == "gone" ? ViewStates.Gone : A("visibility") == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            // Every inflated view gets LinearLayout.LayoutParams, whatever its parent. Android
            // asks the parent to generate params from the attributes, so margins and gravity come
            // through there but are dropped here.
            var lp = new global::Android.Widget.LinearLayout.LayoutParams(Size(A("layout_width")), Size(A("layout_height")));
            float weight;
            if (float.TryParse(A("layout_weight"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out weight)) lp.Weight = weight;
            view.LayoutParameters = lp;
            if (view is ViewGroup g) foreach (var child in e.Elements()) g.AddView(Build(child));
            return view;
        }

        static int Size(string v)
        {
            if (v == null || v == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            if (v == "match_parent" || v == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            var unit = v.TrimStart("0123456789.".ToCharArray()); float n;
            float.TryParse(v.Substring(0, v.Length - unit.Length), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out n);
            var m = global::Android.Util.DisplayMetrics.Current();
            // Only dp/dip and sp are scaled. Any other unit, including pt, in and mm, is taken as
            // plain pixels, where Android converts those. A resource reference such as @dimen/x
            // does not parse and gives 0. For example, "16dp" at density 2.0 gives 32, and "10mm"
            // gives 10.
            return (int)Math.Round(unit == "dp" || unit == "dip" ? n * m.Density : unit == "sp" ? n * m.ScaledDensity : n);
        }

        static Type FindType(string fullName)
            => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);

        /// <summary>The app's generated Resource class (a class named Resource with nested Layout/Id classes of int constants).</summary>
        static class AppResources
        {
            static Type resource;
            static Type Find()
            {
                if (resource != null) return resource;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (asm == typeof(View).Assembly) continue;
                    Type[] types;
                    try { types = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException x) { types = x.Types.Where(t => t != null).ToArray(); }
                    var r = types.FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
                    if (r != null) return resource = r;
                }
                return null;
            }
            static IEnumerable<System.Reflection.FieldInfo> Fields(string kind)
                => Find()?.GetNestedType(kind)?.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static) ?? Enumerable.Empty<System.Reflection.FieldInfo>();
            public static string NameOf(string kind, int value) => Fields(kind).FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == value)?.Name;
            public static int IdOf(string kind, string name) { var f = Fields(kind).FirstOrDefault(x => x.Name == name); return f == null ? View.NoId : (int)f.GetValue(null); }
        }
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title);
        IMenuItem GetItem(int index);
        int Size();
        void Clear();
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        string Title { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetTitle(string title);
    }

    /// <summary>An options menu the host can build and open (the activity's OnCreateOptionsMenu fills it).</summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        readonly List<MenuItem> items = new List<MenuItem>();
        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        public IMenuItem Add(int groupId, int itemId, int order, string title) { var i = new MenuItem(groupId, itemId, order, title); items.Add(i); return i; }
        public IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title) => Add(groupId, itemId, order, title?.ToString());
        public IMenuItem GetItem(int index) => items[index];
        public int Size() => items.Count;
        public void Clear() => items.Clear();
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        internal MenuItem(int groupId, int itemId, int order, string title) { GroupId = groupId; ItemId = itemId; Order = order; Title = title; }
        public int ItemId { get; }
        public int GroupId { get; }
        public int Order { get; }
        public string Title { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        /// <summary>
        /// The icon is not stored; both overloads only return the item.
        /// </summary>
        public IMenuItem SetIcon(int iconRes) => this;
        public IMenuItem SetIcon(Drawable icon) => this;
        public IMenuItem SetTitle(string title) { Title = title; return this; }
    }
}
