// Stands in for Android.Views.Window, ContextThemeWrapper, LayoutInflater, menus and input events (Mono.Android).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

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
        public void SetTitle(string title) { }
        public bool RequestFeature(WindowFeatures featureId) => true;

        internal sealed class Decor : Android.Widget.FrameLayout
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
        public SurfaceOrientation Rotation => ScreenWidth > ScreenHeight ? SurfaceOrientation.Rotation90 : SurfaceOrientation.Rotation0;
        public SurfaceOrientation Orientation => Rotation;
        public int Width => ScreenWidth;
        public int Height => ScreenHeight;
        public void GetSize(Android.Graphics.Point outSize) { outSize.X = ScreenWidth; outSize.Y = ScreenHeight; }
    }

    public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1}

    /// <summary>There are no layout files to inflate: known ids give the view registered for them, others an empty frame.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly Dictionary<int, Func<Context, View>> layouts = new Dictionary<int, Func<Context, View>>();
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
            var v = layouts.TryGetValue(resource, out build) ? build(context) : new Android.Widget.FrameLayout(context);
            if (root != null && attachToRoot) { root.AddView(v); return root; }
            return v;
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
        public IMenuItem SetIcon(int iconRes) => this;
        public IMenuItem SetIcon(Drawable icon) => this;
        public IMenuItem SetTitle(string title) { Title = title; return this; }
    }
}
