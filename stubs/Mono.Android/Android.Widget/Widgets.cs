// Stands in for Android.Widget views (ImageView, ProgressBar, SeekBar, CheckBox, ScrollView, Space, ViewSwitcher, Toast …) of Mono.Android: state kept, events raised when called.
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }
        public virtual void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public virtual void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);
        ScaleType scaleType = ScaleType.FitCenter;
        public void SetScaleType(ScaleType scaleType) => this.scaleType = scaleType;
        public Matrix ImageMatrix { get; set; } = new Matrix();
        public bool AdjustViewBounds { get; set; }
        public void SetAdjustViewBounds(bool adjust) => AdjustViewBounds = adjust;
        public int ImageAlpha { get; set; } = 255;
        public void SetAlpha(int alpha) => ImageAlpha = alpha;
        public ColorFilter ColorFilter { get; private set; }
        public void SetColorFilter(ColorFilter cf) => ColorFilter = cf;
        public void SetColorFilter(Color color) => ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
            => SetMeasuredDimension(ResolveSize(Math.Max(Math.Max(0, Drawable?.IntrinsicWidth ?? 0) + PaddingLeft + PaddingRight, MinimumWidth), widthMeasureSpec),
                                    ResolveSize(Math.Max(Math.Max(0, Drawable?.IntrinsicHeight ?? 0) + PaddingTop + PaddingBottom, MinimumHeight), heightMeasureSpec));
        protected override void OnDraw(Canvas canvas)
        {
            if (Drawable == null) return;
            // The chosen ScaleType is never applied: the drawable is stretched to the full view
            // and drawn through ImageMatrix. Android scales and positions the drawable according
            // to its scale type.
            Drawable.SetBounds(0, 0, Width, Height);
            canvas.Save(); canvas.Concat(ImageMatrix); Drawable.Draw(canvas); canvas.Restore();
        }

        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string name) { this.name = name; }
            public static readonly ScaleType Matrix = new ScaleType("MATRIX");
            public static readonly ScaleType FitXy = new ScaleType("FIT_XY");
            public static readonly ScaleType FitStart = new ScaleType("FIT_START");
            public static readonly ScaleType FitCenter = new ScaleType("FIT_CENTER");
            public static readonly ScaleType Center = new ScaleType("CENTER");
            public static readonly ScaleType CenterInside = new ScaleType("CENTER_INSIDE");
            public override string ToString() => name;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; Focusable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : this(context) { }
        public ImageButton(Context context, IAttributeSet attrs, int defStyle) : this(context) { }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ProgressBar : View
    {
        int progress, max = 100, secondary;
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual int Progress { get => progress; set => SetProgressInternal(value, false); }
        public virtual int Max { get => max; set { max = Math.Max(0, value); if (progress > max) progress = max; } }
        public int Min { get; set; }
        public bool Indeterminate { get; set; }
        internal void SetProgressInternal(int value, bool fromUser)
        {
            // The value is clamped to 0..Max and ignores Min. Android clamps progress to Min..Max
            // and also ignores progress changes while the bar is indeterminate.
            value = Math.Max(0, Math.Min(max, value));
            if (value == progress) return;
            progress = value;
            OnProgressRefresh(fromUser);
        }
        internal virtual void OnProgressRefresh(bool fromUser) { }
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { }
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Thumb { get; set; }
    }

    public class SeekBar : AbsSeekBar
    {
        IOnSeekBarChangeListener listener;
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        internal override void OnProgressRefresh(bool fromUser)
        {
            listener?.OnProgressChanged(this, Progress, fromUser);
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, fromUser));
        }
        /// <summary>
        /// Android's listener also has OnStartTrackingTouch and OnStopTrackingTouch, which this
        /// stub does not declare.
        /// </summary>
        public interface IOnSeekBarChangeListener : IJavaObject
        {
            void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser);
        }
        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; } public int Progress { get; } public bool FromUser { get; }
        }
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked;
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; listener?.OnCheckedChanged(this, value); CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
        }
        public virtual void Toggle() => Checked = !Checked;
        public override bool PerformClick() { Toggle(); return base.PerformClick(); }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        IOnCheckedChangeListener listener;
        public interface IOnCheckedChangeListener : IJavaObject { void OnCheckedChanged(CompoundButton buttonView, bool isChecked); }
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public sealed class Space : View
    {
        public Space(Context context) : base(context) { Visibility = ViewStates.Invisible; }
        public Space(Context context, IAttributeSet attrs) : this(context) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool FillViewport { get; set; }
        public bool SmoothScrollingEnabled { get; set; } = true;
        /// <summary>
        /// Only a negative y is clamped here, and x is stored as given. Android's ScrollView clamps
        /// both coordinates to the range its child allows.
        /// </summary>
        public override void ScrollTo(int x, int y) { ScrollX = x; ScrollY = Math.Max(0, y); }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public bool FillViewport { get; set; }
        public bool SmoothScrollingEnabled { get; set; } = true;
        /// <summary>
        /// Only a negative x is clamped here, and y is stored as given. Android's
        /// HorizontalScrollView clamps both coordinates to the range its child allows.
        /// </summary>
        public override void ScrollTo(int x, int y) { ScrollX = Math.Max(0, x); ScrollY = y; }
    }

    public class ViewAnimator : FrameLayout
    {
        int displayed;
        public ViewAnimator(Context context) : base(context) { }
        public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewAnimator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Android.Views.Animations.Animation InAnimation { get; set; }
        public Android.Views.Animations.Animation OutAnimation { get; set; }
        public int DisplayedChild
        {
            get => displayed;
            set
            {
                if (ChildCount == 0) { displayed = 0; return; }
                // Out-of-range values wrap modulo the child count. With 3 children, 5 gives 2 and
                // -1 gives 2. Android instead maps any value past the end to 0 and any negative
                // value to the last child, so 5 would give 0.
                int next = ((value % ChildCount) + ChildCount) % ChildCount;
                var old = GetChildAt(displayed);
                displayed = next;
                for (int i = 0; i < ChildCount; i++) GetChildAt(i).Visibility = i == next ? ViewStates.Visible : ViewStates.Gone;
                if (old != null && old != CurrentView && OutAnimation != null) old.StartAnimation(OutAnimation);
                if (InAnimation != null) CurrentView?.StartAnimation(InAnimation);
            }
        }
        public View CurrentView => GetChildAt(displayed);
        public virtual void ShowNext() => DisplayedChild = displayed + 1;
        public virtual void ShowPrevious() => DisplayedChild = displayed - 1;
        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, index, @params);
            child.Visibility = ChildCount == 1 ? ViewStates.Visible : ViewStates.Gone;
        }
    }

    public class ViewSwitcher : ViewAnimator
    {
        IViewFactory factory;
        public ViewSwitcher(Context context) : base(context) { }
        public ViewSwitcher(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewSwitcher(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public View NextView => GetChildAt(DisplayedChild == 0 ? 1 : 0);
        public void Reset() { for (int i = 0; i < ChildCount; i++) GetChildAt(i).Visibility = ViewStates.Gone; }
        /// <summary>
        /// Android's IViewFactory declares MakeView, which this stub's interface does not.
        /// </summary>
        public interface IViewFactory : IJavaObject { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>A toast is shown by handing its text to the host (AndroidHost.Notice).</summary>
    public class Toast : Java.Lang.Object
    {
        public Toast(Context context) { Context = context; }
        public Context Context { get; }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        public GravityFlags Gravity { get; private set; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);
        public void SetText(string s) => Text = s;
        public void SetText(int resId) => Text = Context.GetString(resId);
        /// <summary>
        /// The x and y offsets are dropped here. Android's Toast stores them and reports them
        /// through XOffset and YOffset.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) => Gravity = gravity;
        public virtual void Show() => AndroidHost.ShowToast(this);
        /// <summary>
        /// This does nothing in the stub. Android's Cancel hides the toast, or keeps it from being
        /// shown.
        /// </summary>
        public virtual void Cancel() { }
    }
}
