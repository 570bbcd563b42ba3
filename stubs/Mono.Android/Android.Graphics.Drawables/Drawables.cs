// Stands in for Android.Graphics.Drawables (Drawable, BitmapDrawable, ColorDrawable, GradientDrawable …) of Mono.Android.
using System;
using System.Collections.Generic;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics.Drawables
{
    /// <summary>
    /// Drawables here draw straight onto a Canvas from their own properties: StateListDrawable
    /// picks a child by matching the state set, and ShapeDrawable resizes its shape to the bounds
    /// before drawing.
    /// </summary>
    public abstract class Drawable : Java.Lang.Object
    {
        protected Drawable() { }
        protected Drawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        Rect bounds = new Rect();
        public Rect Bounds { get => bounds; set => bounds = value ?? new Rect(); }
        public void SetBounds(int left, int top, int right, int bottom) { bounds.Set(left, top, right, bottom); OnBoundsChange(bounds); }
        protected virtual void OnBoundsChange(Rect bounds) { }
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public virtual int MinimumWidth => Math.Max(0, IntrinsicWidth);
        public virtual int MinimumHeight => Math.Max(0, IntrinsicHeight);
        public virtual int Alpha { get; set; } = 255;
        public virtual void SetAlpha(int alpha) => Alpha = alpha;
        public virtual int Opacity => -3;
        public ColorFilter ColorFilter { get; private set; }
        public virtual void SetColorFilter(ColorFilter cf) => ColorFilter = cf;
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        public int[] GetState() => state;
        /// <summary>
        /// Always returns false and never calls a state-change hook, unlike Android, which returns
        /// the result of onStateChange when the new set differs.
        /// </summary>
        public virtual bool SetState(int[] stateSet) { state = stateSet; return false; }
        int[] state = new int[0];
        public virtual bool IsStateful => false;
        public virtual Drawable Current => this;
        public int Level { get; set; }
        public abstract void Draw(Canvas canvas);
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable() { }
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        /// <summary>
        /// The Resources argument is ignored, so no target density is applied, unlike Android.
        /// </summary>
        public BitmapDrawable(Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public BitmapDrawable(Resources res, string filepath) { Bitmap = BitmapFactory.DecodeFile(filepath); }
        public BitmapDrawable(Resources res, System.IO.Stream stream) { Bitmap = BitmapFactory.DecodeStream(stream); }
        public BitmapDrawable(string filepath) : this(null, filepath) { }
        protected BitmapDrawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Bitmap Bitmap { get; private set; }
        public Paint Paint { get; } = new Paint();
        public Android.Views.GravityFlags Gravity { get; set; }
        public bool AntiAlias { get; set; }
        public Shader.TileMode TileModeX { get; set; }
        public Shader.TileMode TileModeY { get; set; }
        public void SetTileModeXY(Shader.TileMode x, Shader.TileMode y) { TileModeX = x; TileModeY = y; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
        /// <summary>
        /// Gravity, AntiAlias and the tile modes are ignored, so the bitmap is always stretched to
        /// fill the bounds, unlike Android.
        /// </summary>
        public override void Draw(Canvas canvas) { if (Bitmap != null) canvas.DrawBitmap(Bitmap, null, new RectF(Bounds), Paint); }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        protected ColorDrawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Color Color { get; set; }
        public override void Draw(Canvas canvas) => canvas.DrawRect(Bounds, new Paint { Color = Color });
    }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable() { }
        public GradientDrawable(Orientation orientation, int[] colors) { GradientOrientation = orientation; Colors = colors; }
        public Orientation GradientOrientation { get; set; }
        public int[] Colors { get; private set; }
        public void SetColors(int[] colors) => Colors = colors;
        public Color Color { get; private set; }
        public ShapeType Shape { get; private set; }
        public void SetShape(ShapeType shape) => Shape = shape;
        public float CornerRadius { get; private set; }
        public int StrokeWidth { get; private set; }
        public Color StrokeColor { get; private set; }
        /// <summary>
        /// Does nothing, so the intrinsic size stays -1, unlike Android, where this sets the
        /// intrinsic size.
        /// </summary>
        public void SetSize(int width, int height) { }
        public override void Draw(Canvas canvas)
        {
            var r = new RectF(Bounds);
            var p = new Paint { Color = Colors != null && Colors.Length > 0 ? new Color(Colors[0]) : Color };
            // Any orientation other than LeftRight draws top to bottom here, while Android also
            // supports reversed and diagonal directions.
            if (Colors != null && Colors.Length > 1) p.SetShader(new LinearGradient(r.Left, r.Top, GradientOrientation == Orientation.LeftRight ? r.Right : r.Left, GradientOrientation == Orientation.LeftRight ? r.Top : r.Bottom, Colors, null, Shader.TileMode.Clamp));
            if (Shape == ShapeType.Oval) canvas.DrawOval(r, p); else canvas.DrawRoundRect(r, CornerRadius, CornerRadius, p);
            if (StrokeWidth > 0) { var s = new Paint { Color = StrokeColor, StrokeWidth = StrokeWidth }; s.SetStyle(Paint.Style.Stroke); canvas.DrawRoundRect(r, CornerRadius, CornerRadius, s); }
        }
        public enum Orientation { TopBottom = 0, LeftRight = 6}
    }

    public enum ShapeType { Rectangle = 0, Oval = 1, Line = 2}

    public class StateListDrawable : Drawable
    {
        readonly List<(int[] State, Drawable Drawable)> states = new List<(int[], Drawable)>();
        public void AddState(int[] stateSet, Drawable drawable) => states.Add((stateSet, drawable));
        public override Drawable Current
        {
            get
            {
                var now = GetState();
                foreach (var s in states)
                {
                    bool match = true;
                    foreach (var want in s.State) if (want > 0 ? Array.IndexOf(now, want) < 0 : Array.IndexOf(now, -want) >= 0) { match = false; break; }
                    if (match) return s.Drawable;
                }
                return null;
            }
        }
        public override bool IsStateful => true;
        public override void Draw(Canvas canvas) { var c = Current; if (c != null) { c.Bounds = Bounds; c.Draw(canvas); } }
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable() { }
        public ShapeDrawable(Shapes.Shape s) { Shape = s; }
        public Shapes.Shape Shape { get; set; }
        public Paint Paint { get; } = new Paint();
        public int IntrinsicWidthValue { get; set; } = -1;
        public int IntrinsicHeightValue { get; set; } = -1;
        public override int IntrinsicWidth => IntrinsicWidthValue;
        public override int IntrinsicHeight => IntrinsicHeightValue;
        public override void Draw(Canvas canvas) { if (Shape != null) { Shape.Resize(Bounds.Width(), Bounds.Height()); canvas.Save(); canvas.Translate(Bounds.Left, Bounds.Top); Shape.Draw(canvas, Paint); canvas.Restore(); } }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object
    {
        public float Width { get; private set; }
        public float Height { get; private set; }
        public void Resize(float width, float height) { Width = width; Height = height; OnResize(width, height); }
        protected virtual void OnResize(float width, float height) { }
        public abstract void Draw(Canvas canvas, Paint paint);
    }

    public class RectShape : Shape
    {
        public override void Draw(Canvas canvas, Paint paint) => canvas.DrawRect(0, 0, Width, Height, paint);
    }
}
