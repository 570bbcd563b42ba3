// Stands in for Android.Views.View (Mono.Android): a view keeps its state and raises its events when called; nothing is rendered.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
        void RequestLayout();
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        static int nextId = 0x00100000;

        ViewGroup.LayoutParams layoutParams;
        int left, top, right, bottom, measuredWidth, measuredHeight;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; private set; }
        public virtual int Id { get; set; } = NoId;
        public virtual Java.Lang.Object Tag { get; set; }
        readonly Dictionary<int, Java.Lang.Object> keyedTags = new Dictionary<int, Java.Lang.Object>();
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool Clickable { get; set; }
        public bool LongClickable { get; set; }
        public bool Selected { get; set; }
        public bool Activated { get; set; }
        public virtual float Alpha { get; set; } = 1;
        public float Rotation { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float Elevation { get; set; }
        public float GetX() => Left + TranslationX;
        public float GetY() => Top + TranslationY;
        public int ScrollX { get; set; }
        public virtual void ScrollTo(int x, int y) { ScrollX = x; ScrollY = y; }
        public void SetFadingEdgeLength(int length) { }
        public bool ScrollContainer { get; private set; }
        public void SetScrollContainer(bool isScrollContainer) => ScrollContainer = isScrollContainer;
        /// <summary>The whole host screen is visible.</summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect) => outRect.Set(0, 0, Display.ScreenWidth, Display.ScreenHeight);
        public void BringToFront() => (Parent as ViewGroup)?.BringChildToFront(this);
        protected virtual void OnAnimationStart() { }
        protected virtual void OnAnimationEnd() { }
        internal void RaiseAnimationStart() => OnAnimationStart();
        internal void RaiseAnimationEnd() => OnAnimationEnd();
        public int ScrollY { get; set; }
        public int MinimumWidth { get; set; }
        public int MinimumHeight { get; set; }
        public void SetMinimumWidth(int w) => MinimumWidth = w;

        public virtual ViewGroup.LayoutParams LayoutParameters { get => layoutParams; set { layoutParams = value; RequestLayout(); } }
        public IViewParent Parent { get; internal set; }
        public View RootView { get { View v = this; while (v.Parent is View p) v = p; return v; } }

        public Drawable Background { get; set; }
        public void SetBackgroundDrawable(Drawable d) => Background = d;
        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        /// <summary>
        /// Unlike Android, which reports states such as enabled, focused, pressed or selected, this
        /// always gives an empty set, so a background's SetState never sees the view's state.
        /// </summary>
        public int[] GetDrawableState() => new int[0];
        public void RefreshDrawableState() => DrawableStateChanged();
        protected virtual void DrawableStateChanged() { Background?.SetState(GetDrawableState()); }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public virtual void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }

        public int Left { get => left; set => left = value; }
        public int Top { get => top; set => top = value; }
        public int Right { get => right; set => right = value; }
        public int Bottom { get => bottom; set => bottom = value; }
        public int Width => right - left;
        public int Height => bottom - top;
        public int MeasuredWidth => measuredWidth;
        public int MeasuredHeight => measuredHeight;
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { this.measuredWidth = measuredWidth; this.measuredHeight = measuredHeight; }

        /// <summary>Sizes come from the layout params: an exact size is kept, match/wrap take the size offered.</summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
            => SetMeasuredDimension(GetDefaultSize(MinimumWidth, widthMeasureSpec), GetDefaultSize(MinimumHeight, heightMeasureSpec));
        public static int GetDefaultSize(int size, int measureSpec)
        {
            var mode = MeasureSpec.GetMode(measureSpec);
            return mode == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize(measureSpec);
        }
        public static int ResolveSize(int size, int measureSpec)
        {
            var mode = MeasureSpec.GetMode(measureSpec); var s = MeasureSpec.GetSize(measureSpec);
            return mode == MeasureSpecMode.Exactly ? s : mode == MeasureSpecMode.AtMost ? Math.Min(size, s) : size;
        }
        public void Layout(int l, int t, int r, int b)
        {
            bool changed = l != left || t != top || r != right || b != bottom;
            int ow = Width, oh = Height;
            left = l; top = t; right = r; bottom = b;
            if (changed && (ow != Width || oh != Height)) OnSizeChanged(Width, Height, ow, oh);
            OnLayout(changed, l, t, r, b);
            LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b));
        }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        /// <summary>Asks for a layout pass of this view's window (run once on the main loop).</summary>
        public virtual void RequestLayout() { if (RootView is Window.Decor d) d.Owner.ScheduleLayout(); }
        public bool IsAttachedToWindow => RootView is Window.Decor;

        /// <summary>
        /// Does nothing here; on Android this schedules a redraw, but nothing is drawn in this
        /// stub.
        /// </summary>
        public virtual void Invalidate() { }
        public void Invalidate(Rect dirty) { }
        public virtual void Draw(Canvas canvas) { Background?.Draw(canvas); OnDraw(canvas); DispatchDraw(canvas); }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void DispatchDraw(Canvas canvas) { }
        public void DestroyDrawingCache() { }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
        internal void DispatchAttached(bool attached)
        {
            if (attached) OnAttachedToWindow(); else OnDetachedFromWindow();
            if (this is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) g.GetChildAt(i).DispatchAttached(attached);
        }
        public virtual void OnWindowFocusChanged(bool hasWindowFocus) { }

        /// <summary>
        /// Unlike Android, which holds posts from a detached view until it is attached, every post
        /// goes straight onto the main looper and true is returned without checking the queue.
        /// </summary>
        public bool Post(Action action) { Looper.MainLooper.Enqueue(action, 0, action); return true; }
        public bool Post(Java.Lang.IRunnable action) { Looper.MainLooper.Enqueue(action.Run, 0, action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Looper.MainLooper.Enqueue(action, delayMillis, action); return true; }
        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) { Looper.MainLooper.Enqueue(action.Run, delayMillis, action); return true; }
        /// <summary>
        /// Unlike Android, which gives the attached window's handler or null when detached, each
        /// read builds a new Handler on the main looper.
        /// </summary>
        public Handler Handler => new Handler(Looper.MainLooper);

        // focus
        public bool IsFocused => Window.FocusOf(this) == this;
        public virtual bool HasFocus => IsFocused;
        /// <summary>
        /// Unlike Android, this ignores Focusable, Enabled and visibility and always returns true.
        /// The FocusChange event fires here with true even if the view was already focused. Losing
        /// focus never raises FocusChange; only the focus listener hears it, through
        /// RaiseFocusChange.
        /// </summary>
        public bool RequestFocus() { Window.SetFocus(this); FocusChange?.Invoke(this, new FocusChangeEventArgs(true)); return true; }
        public bool RequestFocus(FocusSearchDirection direction) => RequestFocus();

        // finding
        public T FindViewById<T>(int id) where T : View => FindViewTraversal(id) as T;
        public View FindViewById(int id) => FindViewTraversal(id);
        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;
        internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag) => Tag != null && Tag.Equals(tag) ? this : null;

        // animation
        public Android.Views.Animations.Animation Animation { get; private set; }
        public void StartAnimation(Android.Views.Animations.Animation animation) { Animation = animation; animation?.Run(this); }
        public void SetAnimation(Android.Views.Animations.Animation animation) => Animation = animation;

        // events
        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<KeyEventArgs> KeyPress;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;
        IOnClickListener clickListener;
        IOnLongClickListener longClickListener;
        IOnTouchListener touchListener;
        IOnFocusChangeListener focusListener;
        IOnKeyListener keyListener;
        public void SetOnClickListener(IOnClickListener l) { clickListener = l; Clickable = true; }
        public void SetOnLongClickListener(IOnLongClickListener l) { longClickListener = l; LongClickable = true; }
        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;
        public bool HasOnClickListeners => clickListener != null || Click != null;

        /// <summary>Raises Click (and the click listener), as a tap would.</summary>
        public virtual bool PerformClick()
        {
            bool handled = false;
            if (clickListener != null) { clickListener.OnClick(this); handled = true; }
            if (Click != null) { Click(this, EventArgs.Empty); handled = true; }
            return handled;
        }
        /// <summary>Raises LongClick, as a long press would (the host calls it).</summary>
        public virtual bool PerformLongClick()
        {
            // Unlike Android, a listener given to SetOnLongClickListener is not called here; only
            // LongClick subscribers run, and with none the result is false.
            if (LongClick == null) return false;
            var e = new LongClickEventArgs(true); LongClick(this, e); return e.Handled;
        }
        /// <summary>Hands a key to the KeyPress event, then OnKeyDown/OnKeyUp (the host calls it).</summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (KeyPress != null) { var a = new KeyEventArgs(true, e.KeyCode, e); KeyPress(this, a); if (a.Handled) return true; }
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }
        public bool PerformHapticFeedback(FeedbackConstants feedbackConstant) => true;

        /// <summary>Hands a touch to the listener, the Touch event and then OnTouchEvent.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (touchListener != null && touchListener.OnTouch(this, e)) return true;
            if (Touch != null) { var a = new TouchEventArgs(true, e); Touch(this, a); if (a.Handled) return true; }
            return OnTouchEvent(e);
        }
        /// <summary>
        /// Unlike Android, Enabled is not checked and there is no pressed state or long-press
        /// timing. An Up on a clickable view, or on one with click handlers, clicks it; any other
        /// action is consumed only when Clickable.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up && (Clickable || HasOnClickListeners)) return PerformClick();
            return Clickable;
        }
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) => false;
        internal void RaiseFocusChange(bool hasFocus) { focusListener?.OnFocusChange(this, hasFocus); }

        public interface IOnClickListener : IJavaObject { void OnClick(View v); }
        public interface IOnLongClickListener : IJavaObject { bool OnLongClick(View v); }
        public interface IOnTouchListener : IJavaObject { bool OnTouch(View v, MotionEvent e); }
        public interface IOnFocusChangeListener : IJavaObject { void OnFocusChange(View v, bool hasFocus); }
        public interface IOnKeyListener : IJavaObject { }

        public class LongClickEventArgs : EventArgs { public LongClickEventArgs(bool handled) { Handled = handled; } public bool Handled { get; set; } }
        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
        public class FocusChangeEventArgs : EventArgs { public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; } public bool HasFocus { get; } }
        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }
        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int l, int t, int r, int b) { Left = l; Top = t; Right = r; Bottom = b; }
            public int Left { get; } public int Top { get; } public int Right { get; } public int Bottom { get; }
        }

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xC0000000));
            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
        }
    }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }
    public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }
    public enum FeedbackConstants { LongPress = 0, VirtualKey = 1}
}
