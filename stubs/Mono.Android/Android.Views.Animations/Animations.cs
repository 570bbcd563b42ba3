// Stands in for Android.Views.Animations (Animation, TranslateAnimation, ScaleAnimation …) of Mono.Android: an animation
// started on a view runs its start, the end transformation and its end on the main loop after its duration.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Views.Animations
{
    /// <summary>
    /// RelativeToParent (2 in Android) is missing here; ResolveSize treats any value other than
    /// these two as relative to the parent.
    /// </summary>
    public enum Dimension { Absolute = 0, RelativeToSelf = 1}
    public enum RepeatMode { Restart = 1, Reverse = 2 }

    public class Transformation : Java.Lang.Object
    {
        public Matrix Matrix { get; } = new Matrix();
        public float Alpha { get; set; } = 1;
        public void Clear() { Matrix.Reset(); Alpha = 1; }
    }

    public interface IInterpolator : IJavaObject { float GetInterpolation(float input); }
    public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        public AccelerateDecelerateInterpolator() { }
        public AccelerateDecelerateInterpolator(Context c, IAttributeSet a) { }
        public float GetInterpolation(float t) => (float)(Math.Cos((t + 1) * Math.PI) / 2 + 0.5);
    }

    public abstract class Animation : Java.Lang.Object
    {
        View target;
        bool running;
        protected Animation() { }
        protected Animation(Context context, IAttributeSet attrs) { }
        protected Animation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public long Duration { get; set; }
        public long StartOffset { get; set; }
        public bool FillAfter { get; set; }
        public int RepeatCount { get; set; }
        public RepeatMode RepeatMode { get; set; } = RepeatMode.Restart;
        public IInterpolator Interpolator { get; set; } = new AccelerateDecelerateInterpolator();
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }
        public long StartTime { get; set; } = -1;
        internal IAnimationListener Listener;
        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        public virtual void Initialize(int width, int height, int parentWidth, int parentHeight) { IsInitialized = true; }
        public bool IsInitialized { get; private set; }
        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }
        public virtual bool WillChangeBounds() => true;
        protected float ResolveSize(Dimension type, float value, int size, int parentSize)
            => type == Dimension.Absolute ? value : type == Dimension.RelativeToSelf ? size * value : parentSize * value;
        public virtual void Reset() { HasStarted = HasEnded = false; StartTime = -1; }
        /// <summary>
        /// Sets StartTime to the current uptime, like Android's StartNow; Android's Start leaves it
        /// -1 for the first frame to set, and here neither makes the animation run.
        /// </summary>
        public void Start() => StartTime = SystemClock.UptimeMillis();
        public virtual void Cancel()
        {
            if (!running) return;
            running = false; Finish();
        }

        /// <summary>Runs the animation on a view: start now, end transformation and end when the duration has passed.</summary>
        internal void Run(View view)
        {
            target = view; running = true; HasStarted = true; HasEnded = false;
            var parent = view.Parent as View;
            if (!IsInitialized) Initialize(view.Width, view.Height, parent?.Width ?? view.Width, parent?.Height ?? view.Height);
            Looper.MainLooper.Enqueue(() =>
            {
                if (!running) return;
                target.RaiseAnimationStart();
                Listener?.OnAnimationStart(this);
                AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
                // A negative RepeatCount ends after one Duration here, though Android repeats it
                // until canceled, and OnAnimationRepeat is never raised; Duration 300, StartOffset
                // 100 and RepeatCount 2 end after 100 + 300 × 3 = 1000 ms.
                Looper.MainLooper.Enqueue(() => { if (running) { running = false; Finish(); } }, StartOffset + Duration * (RepeatCount < 0 ? 1 : RepeatCount + 1));
            }, 0);
        }

        void Finish()
        {
            var t = new Transformation();
            ApplyTransformation(1f, t);
            HasEnded = true;
            if (target != null && target.Animation == this && !FillAfter) target.SetAnimation(null);
            target?.RaiseAnimationEnd();
            Listener?.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        public bool GetTransformation(long currentTime, Transformation outTransformation)
        {
            if (StartTime < 0) StartTime = currentTime;
            float t = Duration <= 0 ? 1 : Math.Min(1, Math.Max(0, (currentTime - StartTime - StartOffset) / (float)Duration));
            ApplyTransformation(Interpolator?.GetInterpolation(t) ?? t, outTransformation);
            return t < 1;
        }

        public interface IAnimationListener : IJavaObject
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }

        public class AnimationStartEventArgs : EventArgs { public AnimationStartEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
        public class AnimationEndEventArgs : EventArgs { public AnimationEndEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
    }

    public class TranslateAnimation : Animation
    {
        readonly Dimension fxt, txt, fyt, tyt; readonly float fx, tx, fy, ty; float fromX, toX, fromY, toY;
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
            : this(Dimension.Absolute, fromXDelta, Dimension.Absolute, toXDelta, Dimension.Absolute, fromYDelta, Dimension.Absolute, toYDelta) { }
        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue)
        {
            fxt = fromXType; fx = fromXValue; txt = toXType; tx = toXValue; fyt = fromYType; fy = fromYValue; tyt = toYType; ty = toYValue;
            fromX = fx; toX = tx; fromY = fy; toY = ty;
        }
        public override void Initialize(int width, int height, int parentWidth, int parentHeight)
        {
            base.Initialize(width, height, parentWidth, parentHeight);
            fromX = ResolveSize(fxt, fx, width, parentWidth); toX = ResolveSize(txt, tx, width, parentWidth);
            fromY = ResolveSize(fyt, fy, height, parentHeight); toY = ResolveSize(tyt, ty, height, parentHeight);
        }
        protected override void ApplyTransformation(float t, Transformation tr)
            => tr.Matrix.SetTranslate(fromX + (toX - fromX) * t, fromY + (toY - fromY) * t);
    }

    public class ScaleAnimation : Animation
    {
        readonly float fromX, toX, fromY, toY, px, py; readonly Dimension pxt, pyt; float pivotX, pivotY;
        public ScaleAnimation(float fromX, float toX, float fromY, float toY) : this(fromX, toX, fromY, toY, Dimension.Absolute, 0, Dimension.Absolute, 0) { }
        public ScaleAnimation(float fromX, float toX, float fromY, float toY, float pivotX, float pivotY) : this(fromX, toX, fromY, toY, Dimension.Absolute, pivotX, Dimension.Absolute, pivotY) { }
        public ScaleAnimation(float fromX, float toX, float fromY, float toY, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue)
        { this.fromX = fromX; this.toX = toX; this.fromY = fromY; this.toY = toY; pxt = pivotXType; px = pivotXValue; pyt = pivotYType; py = pivotYValue; pivotX = px; pivotY = py; }
        public override void Initialize(int width, int height, int parentWidth, int parentHeight)
        {
            base.Initialize(width, height, parentWidth, parentHeight);
            pivotX = ResolveSize(pxt, px, width, parentWidth); pivotY = ResolveSize(pyt, py, height, parentHeight);
        }
        protected override void ApplyTransformation(float t, Transformation tr)
            => tr.Matrix.SetScale(fromX + (toX - fromX) * t, fromY + (toY - fromY) * t, pivotX, pivotY);
    }

    public class AlphaAnimation : Animation
    {
        readonly float from, to;
        public AlphaAnimation(float fromAlpha, float toAlpha) { from = fromAlpha; to = toAlpha; }
        protected override void ApplyTransformation(float t, Transformation tr) => tr.Alpha = from + (to - from) * t;
        public override bool WillChangeBounds() => false;
    }

    public class AnimationSet : Animation
    {
        readonly List<Animation> animations = new List<Animation>();
        /// <summary>
        /// shareInterpolator is ignored.
        /// </summary>
        public AnimationSet(bool shareInterpolator) { }
        public void AddAnimation(Animation a) { animations.Add(a); if (a.Duration + a.StartOffset > Duration) Duration = a.Duration + a.StartOffset; }
        public IList<Animation> Animations => animations;
        public override void Initialize(int width, int height, int parentWidth, int parentHeight)
        {
            base.Initialize(width, height, parentWidth, parentHeight);
            foreach (var a in animations) a.Initialize(width, height, parentWidth, parentHeight);
        }
        protected override void ApplyTransformation(float t, Transformation tr)
        {
            var temp = new Transformation();
            // Children are not advanced with t: each is evaluated at one fixed time, so a child
            // whose StartTime is still -1 takes it as its start and gives its first state (its
            // last if its Duration is 0 or less), while one already started gives its end state.
            foreach (var a in animations) { temp.Clear(); a.GetTransformation(long.MaxValue / 2, temp); tr.Matrix.PreConcat(temp.Matrix); tr.Alpha *= temp.Alpha; }
        }
    }
}
