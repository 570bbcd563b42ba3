// Stands in for Android.Graphics.Canvas, Paint, Path, Matrix, Typeface and shaders (Mono.Android), on System.Drawing.
using System;
using System.Collections.Generic;
using SD = System.Drawing;
using SD2 = System.Drawing.Drawing2D;

namespace Android.Graphics
{
    /// <summary>
    /// Paints onto a Bitmap's System.Drawing image. Canvas keeps a Graphics for its bitmap and a
    /// stack of saved states. Paint turns its settings into fonts, pens and brushes, and shaders
    /// supply gradient brushes. Path and Matrix wrap the System.Drawing path and transform that
    /// Canvas passes to Graphics.
    /// </summary>
    [Flags] public enum PaintFlags { AntiAlias = 1, Dither = 4, UnderlineText = 8, FakeBoldText = 32}
    [Flags] public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2}

    /// <summary>Draws on its bitmap through System.Drawing; a canvas with no bitmap (a view's) keeps nothing.</summary>
    public class Canvas : Java.Lang.Object
    {
        Bitmap bitmap;
        SD.Graphics g;
        readonly Stack<SD2.GraphicsState> saved = new Stack<SD2.GraphicsState>();

        public Canvas() { }
        public Canvas(Bitmap bitmap) { SetBitmap(bitmap); }
        /// <summary>
        /// Antialiasing is switched on for every draw whatever the paint's AntiAlias flag says,
        /// unlike Android, where each paint decides.
        /// </summary>
        public void SetBitmap(Bitmap b) { g?.Dispose(); bitmap = b; g = b == null ? null : SD.Graphics.FromImage(b.Image); if (g != null) g.SmoothingMode = SD2.SmoothingMode.AntiAlias; }
        public int Width => bitmap?.Width ?? 0;
        public int Height => bitmap?.Height ?? 0;
        public int Density { get; set; } = 160;

        public int Save() { if (g != null) saved.Push(g.Save()); return saved.Count; }
        public int Save(SaveFlags flags) => Save();
        /// <summary>
        /// An unbalanced Restore does nothing here, unlike Android, which throws.
        /// </summary>
        public void Restore() { if (g != null && saved.Count > 0) g.Restore(saved.Pop()); }
        public void Translate(float dx, float dy) => g?.TranslateTransform(dx, dy);
        public void Scale(float sx, float sy) => g?.ScaleTransform(sx, sy);
        public void Scale(float sx, float sy, float px, float py) { Translate(px, py); Scale(sx, sy); Translate(-px, -py); }
        public void Rotate(float degrees) => g?.RotateTransform(degrees);
        public void Rotate(float degrees, float px, float py) { Translate(px, py); Rotate(degrees); Translate(-px, -py); }
        public void Concat(Matrix m) { if (g != null && m != null) g.MultiplyTransform(m.M); }
        public Matrix Matrix { get => g == null ? new Matrix() : new Matrix(g.Transform); set { if (g != null) g.Transform = value?.M ?? new SD2.Matrix(); } }
        /// <summary>
        /// Always returns true, unlike Android, which reports whether the clip is left non-empty;
        /// the path's inverse fill type is ignored.
        /// </summary>
        public bool ClipPath(Path p) { g?.SetClip(p.P, SD2.CombineMode.Intersect); return true; }

        /// <summary>
        /// Clear replaces the pixels instead of using Android's default source-over blending, so a
        /// half-transparent color leaves half-transparent pixels instead of blending over them; the
        /// mode overload below ignores its mode.
        /// </summary>
        public void DrawColor(Color color) => g?.Clear(color.ToSystem());
        public void DrawColor(Color color, PorterDuff.Mode mode) => DrawColor(color);
        public void DrawARGB(int a, int r, int gr, int b) => DrawColor(Color.Argb(a, r, gr, b));
        public void DrawPaint(Paint paint) { if (g != null) using (var br = paint.Brush(new SD.RectangleF(0, 0, Width, Height))) g.FillRectangle(br, 0, 0, Width, Height); }

        void Shape(Paint paint, SD.RectangleF bounds, Action<SD.Brush> fill, Action<SD.Pen> stroke)
        {
            if (g == null || paint == null) return;
            if (paint.GetStyle() != Paint.Style.Stroke) using (var b = paint.Brush(bounds)) fill(b);
            if (paint.GetStyle() != Paint.Style.Fill) using (var p = paint.Pen()) stroke(p);
        }
        public void DrawRect(float l, float t, float r, float b, Paint paint)
        {
            var rect = new SD.RectangleF(Math.Min(l, r), Math.Min(t, b), Math.Abs(r - l), Math.Abs(b - t));
            Shape(paint, rect, br => g.FillRectangle(br, rect), p => g.DrawRectangle(p, rect.X, rect.Y, rect.Width, rect.Height));
        }
        public void DrawRect(RectF r, Paint paint) => DrawRect(r.Left, r.Top, r.Right, r.Bottom, paint);
        public void DrawRect(Rect r, Paint paint) => DrawRect(r.Left, r.Top, r.Right, r.Bottom, paint);
        public void DrawRoundRect(RectF r, float rx, float ry, Paint paint)
        {
            var path = new Path(); path.AddRoundRect(r, rx, ry, Path.Direction.Cw); DrawPath(path, paint);
        }
        public void DrawRoundRect(float l, float t, float r, float b, float rx, float ry, Paint paint) => DrawRoundRect(new RectF(l, t, r, b), rx, ry, paint);
        public void DrawOval(RectF r, Paint paint) => Shape(paint, r.ToSystem(), br => g.FillEllipse(br, r.ToSystem()), p => g.DrawEllipse(p, r.ToSystem()));
        public void DrawCircle(float cx, float cy, float radius, Paint paint) => DrawOval(new RectF(cx - radius, cy - radius, cx + radius, cy + radius), paint);
        public void DrawLine(float x1, float y1, float x2, float y2, Paint paint) { if (g != null && paint != null) using (var p = paint.Pen()) g.DrawLine(p, x1, y1, x2, y2); }
        public void DrawLines(float[] pts, Paint paint) { for (int i = 0; i + 3 < pts.Length; i += 4) DrawLine(pts[i], pts[i + 1], pts[i + 2], pts[i + 3], paint); }
        /// <summary>
        /// The square starts at the point instead of being centred on it as in Android, and with a
        /// Stroke paint it is outlined rather than filled.
        /// </summary>
        public void DrawPoint(float x, float y, Paint paint) => DrawRect(x, y, x + Math.Max(1, paint.StrokeWidth), y + Math.Max(1, paint.StrokeWidth), paint);
        public void DrawPath(Path path, Paint paint) => Shape(paint, path.P.GetBounds(), br => g.FillPath(br, path.P), p => g.DrawPath(p, path.P));
        public void DrawText(string text, float x, float y, Paint paint)
        {
            if (g == null || paint == null || string.IsNullOrEmpty(text)) return;
            using (var f = paint.Font())
            using (var b = new SD.SolidBrush(paint.Color.ToSystem()))
            {
                float w = g.MeasureString(text, f, SD.PointF.Empty, SD.StringFormat.GenericTypographic).Width;
                float left = paint.TextAlign == Paint.Align.Center ? x - w / 2 : paint.TextAlign == Paint.Align.Right ? x - w : x;
                float ascent = f.FontFamily.GetCellAscent(f.Style) * f.Size / f.FontFamily.GetEmHeight(f.Style);
                g.DrawString(text, f, b, left, y - ascent, SD.StringFormat.GenericTypographic);
            }
        }
        public void DrawText(string text, int start, int end, float x, float y, Paint paint) => DrawText(text.Substring(start, end - start), x, y, paint);
        public void DrawText(char[] text, int index, int count, float x, float y, Paint paint) => DrawText(new string(text, index, count), x, y, paint);
        public void DrawText(Java.Lang.ICharSequence text, int start, int end, float x, float y, Paint paint) => DrawText(text.ToString(), start, end, x, y, paint);
        /// <summary>
        /// The paint is ignored, so its alpha and filtering have no effect, and no density scaling
        /// is done, unlike Android.
        /// </summary>
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) { if (g != null && bitmap?.Image != null) g.DrawImage(bitmap.Image, left, top, bitmap.Width, bitmap.Height); }
        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) => DrawBitmap(bitmap, src, new RectF(dst), paint);
        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint)
        {
            if (g == null || bitmap?.Image == null) return;
            var s = src == null ? new SD.RectangleF(0, 0, bitmap.Width, bitmap.Height) : new SD.RectangleF(src.Left, src.Top, src.Width(), src.Height());
            g.DrawImage(bitmap.Image, dst.ToSystem(), s, SD.GraphicsUnit.Pixel);
        }
        public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint)
        {
            if (g == null || bitmap?.Image == null) return;
            var st = g.Save(); if (matrix != null) g.MultiplyTransform(matrix.M); g.DrawImage(bitmap.Image, 0, 0, bitmap.Width, bitmap.Height); g.Restore(st);
        }

        [Flags] public enum SaveFlags { Matrix = 1, Clip = 2, All = 31 }
    }

    public static class PorterDuff
    {
        public enum Mode { Clear = 0, SrcAtop = 9, Multiply = 13, Screen = 14, Add = 12}
    }

    public class Paint : Java.Lang.Object
    {
        Style style = Style.Fill;
        public Paint() { }
        public Paint(PaintFlags flags) { Flags = flags; }
        public Paint(Paint other) { Set(other); }

        public PaintFlags Flags { get; set; }
        public Color Color { get; set; } = Color.Black;
        public int Alpha { get => Color.A; set => Color = Color.Argb(value, Color.R, Color.G, Color.B); }
        public float StrokeWidth { get; set; }
        public Join StrokeJoin { get; set; } = Join.Miter;
        public Cap StrokeCap { get; set; } = Cap.Butt;
        public float TextSize { get; set; } = 12;
        public Align TextAlign { get; set; } = Align.Left;
        public Typeface Typeface { get; private set; } = Typeface.Default;
        public Shader Shader { get; private set; }
        public ColorFilter ColorFilter { get; private set; }
        public bool AntiAlias { get => (Flags & PaintFlags.AntiAlias) != 0; set => Flags = value ? Flags | PaintFlags.AntiAlias : Flags & ~PaintFlags.AntiAlias; }
        public bool Dither { get => (Flags & PaintFlags.Dither) != 0; set => Flags = value ? Flags | PaintFlags.Dither : Flags & ~PaintFlags.Dither; }
        public bool FakeBoldText { get => (Flags & PaintFlags.FakeBoldText) != 0; set => Flags = value ? Flags | PaintFlags.FakeBoldText : Flags & ~PaintFlags.FakeBoldText; }
        public bool UnderlineText { get => (Flags & PaintFlags.UnderlineText) != 0; set => Flags = value ? Flags | PaintFlags.UnderlineText : Flags & ~PaintFlags.UnderlineText; }

        public void Set(Paint o)
        {
            Flags = o.Flags; Color = o.Color; StrokeWidth = o.StrokeWidth; StrokeJoin = o.StrokeJoin; StrokeCap = o.StrokeCap; TextSize = o.TextSize;
            TextAlign = o.TextAlign; Typeface = o.Typeface; Shader = o.Shader; style = o.style; ColorFilter = o.ColorFilter;
        }
        public void Reset() => Set(new Paint());
        public Style GetStyle() => style;
        public void SetStyle(Style value) => style = value;
        public void SetARGB(int a, int r, int g, int b) => Color = Color.Argb(a, r, g, b);
        public void SetAlpha(int a) => Alpha = a;
        public Typeface SetTypeface(Typeface tf) { Typeface = tf ?? Typeface.Default; return Typeface; }
        public Shader SetShader(Shader shader) { Shader = shader; return shader; }
        public ColorFilter SetColorFilter(ColorFilter filter) { ColorFilter = filter; return filter; }
        /// <summary>
        /// Does nothing, so no shadow is drawn, unlike Android.
        /// </summary>
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }

        static readonly SD.Bitmap scratch = new SD.Bitmap(1, 1);
        public float MeasureText(string text)
        {
            if (string.IsNullOrEmpty(text)) return 0;
            lock (scratch) using (var g = SD.Graphics.FromImage(scratch)) using (var f = Font())
                return g.MeasureString(text, f, SD.PointF.Empty, SD.StringFormat.GenericTypographic).Width;
        }
        public float MeasureText(string text, int start, int end) => MeasureText(text.Substring(start, end - start));
        public float MeasureText(char[] text, int index, int count) => MeasureText(new string(text, index, count));
        public float MeasureText(Java.Lang.ICharSequence text, int start, int end) => MeasureText(text.ToString(), start, end);
        /// <summary>
        /// Fixed fractions of the text size, unlike Android, which reads the typeface's metrics;
        /// DrawText uses the real font ascent, so the two can disagree.
        /// </summary>
        public float Ascent() => -TextSize * 0.928f;
        public float Descent() => TextSize * 0.244f;

        internal SD.Font Font()
        {
            var st = Typeface.FontStyle | (FakeBoldText ? SD.FontStyle.Bold : 0) | (UnderlineText ? SD.FontStyle.Underline : 0);
            try { return new SD.Font(Typeface.FamilyName, Math.Max(1, TextSize), st, SD.GraphicsUnit.Pixel); }
            catch (ArgumentException) { return new SD.Font(SD.FontFamily.GenericSansSerif, Math.Max(1, TextSize), st, SD.GraphicsUnit.Pixel); }
        }
        internal SD.Pen Pen() => new SD.Pen(Color.ToSystem(), Math.Max(1, StrokeWidth))
        {
            LineJoin = StrokeJoin == Join.Round ? SD2.LineJoin.Round : StrokeJoin == Join.Bevel ? SD2.LineJoin.Bevel : SD2.LineJoin.Miter,
            StartCap = StrokeCap == Cap.Round ? SD2.LineCap.Round : StrokeCap == Cap.Square ? SD2.LineCap.Square : SD2.LineCap.Flat,
            EndCap = StrokeCap == Cap.Round ? SD2.LineCap.Round : StrokeCap == Cap.Square ? SD2.LineCap.Square : SD2.LineCap.Flat
        };
        /// <summary>
        /// The color filter is never applied, and a shader's colors are not modulated by the
        /// paint's alpha, unlike Android.
        /// </summary>
        internal SD.Brush Brush(SD.RectangleF bounds) => Shader?.Brush(bounds) ?? new SD.SolidBrush(Color.ToSystem());

        public enum Style { Fill = 0, Stroke = 1}
        public enum Join { Miter = 0, Round = 1, Bevel = 2 }
        public enum Cap { Butt = 0, Round = 1, Square = 2 }
        public enum Align { Left = 0, Center = 1, Right = 2 }
    }

    public class ColorFilter : Java.Lang.Object { }
    /// <summary>
    /// Both arguments are discarded, so this filter has no color or mode to apply.
    /// </summary>
    public class PorterDuffColorFilter : ColorFilter { public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { } }
    public class ColorMatrixColorFilter : ColorFilter
    {
        public ColorMatrixColorFilter(ColorMatrix matrix) { Matrix = matrix; }
        public ColorMatrixColorFilter(float[] array) { Matrix = new ColorMatrix(array); }
        public ColorMatrix Matrix { get; }
    }
    public class ColorMatrix : Java.Lang.Object
    {
        float[] m = { 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 1, 0 };
        public ColorMatrix() { }
        public ColorMatrix(float[] src) { Set(src); }
        public void Set(float[] src) => m = (float[])src.Clone();
        public float[] GetArray() => m;
        public void Reset() => m = new ColorMatrix().m;
        public void SetScale(float rScale, float gScale, float bScale, float aScale) { Reset(); m[0] = rScale; m[6] = gScale; m[12] = bScale; m[18] = aScale; }
    }

    public class Shader : Java.Lang.Object
    {
        Matrix local;
        internal virtual SD.Brush Brush(SD.RectangleF bounds) => null;
        public enum TileMode { Clamp = 0, Repeat = 1, Mirror = 2 }
    }

    public class LinearGradient : Shader
    {
        readonly float x0, y0, x1, y1; readonly int[] colors; readonly float[] positions; readonly TileMode tile;
        public LinearGradient(float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile)
            : this(x0, y0, x1, y1, new int[] { color0, color1 }, null, tile) { }
        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile)
        { this.x0 = x0; this.y0 = y0; this.x1 = x1; this.y1 = y1; this.colors = colors; this.positions = positions; this.tile = tile; }
        internal override SD.Brush Brush(SD.RectangleF bounds)
        {
            if (x0 == x1 && y0 == y1) return new SD.SolidBrush(SD.Color.FromArgb(colors[0]));
            var b = new SD2.LinearGradientBrush(new SD.PointF(x0, y0), new SD.PointF(x1, y1), SD.Color.FromArgb(colors[0]), SD.Color.FromArgb(colors[colors.Length - 1]));
            if (colors.Length > 2)
            {
                var blend = new SD2.ColorBlend(colors.Length) { Colors = Array.ConvertAll(colors, c => SD.Color.FromArgb(c)) };
                var pos = new float[colors.Length];
                for (int i = 0; i < pos.Length; i++) pos[i] = positions != null ? positions[i] : i / (float)(pos.Length - 1);
                // The first and last stops are forced to 0 and 1, and positions are used only with
                // three or more colors, unlike Android, which honours every given position.
                pos[0] = 0; pos[pos.Length - 1] = 1; blend.Positions = pos; b.InterpolationColors = blend;
            }
            // Clamp becomes mirroring here, so past the end points the gradient reflects instead
            // of holding the end color as Android does.
            b.WrapMode = tile == TileMode.Repeat ? SD2.WrapMode.Tile : tile == TileMode.Mirror ? SD2.WrapMode.TileFlipXY : SD2.WrapMode.TileFlipXY;
            return b;
        }
    }

    public class RadialGradient : Shader
    {
        readonly float cx, cy, r; readonly int[] colors;
        public RadialGradient(float centerX, float centerY, float radius, Color centerColor, Color edgeColor, TileMode tileMode)
            : this(centerX, centerY, radius, new int[] { centerColor, edgeColor }, null, tileMode) { }
        public RadialGradient(float centerX, float centerY, float radius, int[] colors, float[] stops, TileMode tileMode)
        { cx = centerX; cy = centerY; r = radius; this.colors = colors; }
        internal override SD.Brush Brush(SD.RectangleF bounds)
        {
            if (r <= 0) return new SD.SolidBrush(SD.Color.FromArgb(colors[colors.Length - 1]));
            var path = new SD2.GraphicsPath(); path.AddEllipse(cx - r, cy - r, 2 * r, 2 * r);
            // Only the first and last colors are used, and the stops and tile mode are ignored;
            // outside the circle the brush paints nothing, rather than the edge color that
            // Android's Clamp gives.
            return new SD2.PathGradientBrush(path) { CenterColor = SD.Color.FromArgb(colors[0]), SurroundColors = new[] { SD.Color.FromArgb(colors[colors.Length - 1]) } };
        }
    }

    public class Path : Java.Lang.Object
    {
        internal SD2.GraphicsPath P = new SD2.GraphicsPath();
        SD.PointF last;
        public Path() { }
        public Path(Path src) { P = (SD2.GraphicsPath)src.P.Clone(); last = src.last; }
        public void Reset() { P.Reset(); last = SD.PointF.Empty; }
        public void Set(Path src) { P = (SD2.GraphicsPath)src.P.Clone(); last = src.last; }
        public bool IsEmpty => P.PointCount == 0;
        public void MoveTo(float x, float y) { P.StartFigure(); last = new SD.PointF(x, y); }
        public void LineTo(float x, float y) { var p = new SD.PointF(x, y); P.AddLine(last, p); last = p; }
        public void QuadTo(float x1, float y1, float x2, float y2)
        {
            var c1 = new SD.PointF(last.X + 2f / 3 * (x1 - last.X), last.Y + 2f / 3 * (y1 - last.Y));
            var c2 = new SD.PointF(x2 + 2f / 3 * (x1 - x2), y2 + 2f / 3 * (y1 - y2));
            var e = new SD.PointF(x2, y2); P.AddBezier(last, c1, c2, e); last = e;
        }
        public void Close() => P.CloseFigure();
        public void AddRect(RectF r, Direction dir) => P.AddRectangle(r.ToSystem());
        public void AddRect(float l, float t, float r, float b, Direction dir) => AddRect(new RectF(l, t, r, b), dir);
        public void AddRoundRect(RectF rect, float rx, float ry, Direction dir)
        {
            var r = rect.ToSystem();
            float dx = Math.Min(rx * 2, r.Width), dy = Math.Min(ry * 2, r.Height);
            if (dx <= 0 || dy <= 0) { P.AddRectangle(r); return; }
            P.StartFigure();
            P.AddArc(r.X, r.Y, dx, dy, 180, 90); P.AddArc(r.Right - dx, r.Y, dx, dy, 270, 90);
            P.AddArc(r.Right - dx, r.Bottom - dy, dx, dy, 0, 90); P.AddArc(r.X, r.Bottom - dy, dx, dy, 90, 90);
            P.CloseFigure();
        }
        /// <summary>
        /// Uses only the first corner's x and y radii for all four corners, unlike Android, which
        /// reads eight values, one pair per corner.
        /// </summary>
        public void AddRoundRect(RectF rect, float[] radii, Direction dir) => AddRoundRect(rect, radii.Length > 0 ? radii[0] : 0, radii.Length > 1 ? radii[1] : 0, dir);
        public void Offset(float dx, float dy) { using (var m = new SD2.Matrix()) { m.Translate(dx, dy); P.Transform(m); } last = new SD.PointF(last.X + dx, last.Y + dy); }
        public void Transform(Matrix matrix) => P.Transform(matrix.M);
        public void Transform(Matrix matrix, Path dst) { dst.Set(this); dst.P.Transform(matrix.M); }
        bool inverse;
        /// <summary>
        /// The flag has no effect on drawing, unlike Android, where an inverse path fills
        /// everything outside it.
        /// </summary>
        public void ToggleInverseFillType() => inverse = !inverse;

        public enum Direction { Cw = 0}
    }

    public class Matrix : Java.Lang.Object
    {
        public const int MscaleX = 0, MskewX = 1, MtransX = 2, MskewY = 3, MscaleY = 4, MtransY = 5, Mpersp0 = 6, Mpersp1 = 7, Mpersp2 = 8;
        internal SD2.Matrix M = new SD2.Matrix();
        public Matrix() { }
        public Matrix(Matrix src) { Set(src); }
        internal Matrix(SD2.Matrix m) { M = m.Clone(); }
        public void Set(Matrix src) => M = src == null ? new SD2.Matrix() : src.M.Clone();
        public void Reset() => M.Reset();
        public void SetScale(float sx, float sy) { M.Reset(); M.Scale(sx, sy); }
        public void SetScale(float sx, float sy, float px, float py) { M.Reset(); PostScale(sx, sy, px, py); }
        public void SetTranslate(float dx, float dy) { M.Reset(); M.Translate(dx, dy); }
        public bool PostScale(float sx, float sy) { M.Scale(sx, sy, SD2.MatrixOrder.Append); return true; }
        public bool PostScale(float sx, float sy, float px, float py) { M.Translate(-px, -py, SD2.MatrixOrder.Append); M.Scale(sx, sy, SD2.MatrixOrder.Append); M.Translate(px, py, SD2.MatrixOrder.Append); return true; }
        public bool PostRotate(float degrees) { M.Rotate(degrees, SD2.MatrixOrder.Append); return true; }
        public bool PostRotate(float degrees, float px, float py) { M.RotateAt(degrees, new SD.PointF(px, py), SD2.MatrixOrder.Append); return true; }
        public bool PostTranslate(float dx, float dy) { M.Translate(dx, dy, SD2.MatrixOrder.Append); return true; }
        public bool PreTranslate(float dx, float dy) { M.Translate(dx, dy, SD2.MatrixOrder.Prepend); return true; }
        public bool PreConcat(Matrix other) { M.Multiply(other.M, SD2.MatrixOrder.Prepend); return true; }
        public bool Invert(Matrix inverse) { if (!M.IsInvertible) return false; inverse.Set(this); inverse.M.Invert(); return true; }
        public void MapPoints(float[] pts)
        {
            var p = new SD.PointF[pts.Length / 2];
            for (int i = 0; i < p.Length; i++) p[i] = new SD.PointF(pts[2 * i], pts[2 * i + 1]);
            M.TransformPoints(p);
            for (int i = 0; i < p.Length; i++) { pts[2 * i] = p[i].X; pts[2 * i + 1] = p[i].Y; }
        }
        public void MapPoints(float[] dst, float[] src) { Array.Copy(src, dst, src.Length); MapPoints(dst); }
        public bool MapRect(RectF rect)
        {
            var pts = new[] { rect.Left, rect.Top, rect.Right, rect.Top, rect.Left, rect.Bottom, rect.Right, rect.Bottom };
            MapPoints(pts);
            rect.Set(Math.Min(Math.Min(pts[0], pts[2]), Math.Min(pts[4], pts[6])), Math.Min(Math.Min(pts[1], pts[3]), Math.Min(pts[5], pts[7])),
                     Math.Max(Math.Max(pts[0], pts[2]), Math.Max(pts[4], pts[6])), Math.Max(Math.Max(pts[1], pts[3]), Math.Max(pts[5], pts[7])));
            return true;
        }
        public void GetValues(float[] values)
        {
            var e = M.Elements;
            values[0] = e[0]; values[1] = e[2]; values[2] = e[4]; values[3] = e[1]; values[4] = e[3]; values[5] = e[5]; values[6] = 0; values[7] = 0; values[8] = 1;
        }
    }

    /// <summary>A font by family name and style (System.Drawing fonts).</summary>
    public class Typeface : Java.Lang.Object
    {
        internal readonly string FamilyName;
        readonly TypefaceStyle style;
        Typeface(string family, TypefaceStyle style) { FamilyName = family; this.style = style; }
        public static readonly Typeface Default = new Typeface(SD.FontFamily.GenericSansSerif.Name, TypefaceStyle.Normal);
        public static readonly Typeface DefaultBold = new Typeface(SD.FontFamily.GenericSansSerif.Name, TypefaceStyle.Bold);
        public static readonly Typeface SansSerif = Default;
        public TypefaceStyle Style => style;
        public bool IsBold => (style & TypefaceStyle.Bold) != 0;
        public bool IsItalic => (style & TypefaceStyle.Italic) != 0;
        internal SD.FontStyle FontStyle => (IsBold ? SD.FontStyle.Bold : 0) | (IsItalic ? SD.FontStyle.Italic : 0);
        public static Typeface Create(string familyName, TypefaceStyle style)
            => new Typeface(string.IsNullOrEmpty(familyName) ? Default.FamilyName : familyName == "sans-serif" ? SD.FontFamily.GenericSansSerif.Name
                : familyName == "serif" ? SD.FontFamily.GenericSerif.Name : familyName == "monospace" ? SD.FontFamily.GenericMonospace.Name : familyName, style);
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface((family ?? Default).FamilyName, style);
        public override bool Equals(object o) => o is Typeface t && t.FamilyName == FamilyName && t.style == style;
        public override int GetHashCode() => FamilyName.GetHashCode() ^ (int)style;
    }

    /// <summary>The 3-D camera of view animations: keeps its rotations and hands a 2-D matrix of them.</summary>
    public class Camera : Java.Lang.Object
    {
        float rx, ry, rz, tx, ty, tz;
        readonly Stack<float[]> saved = new Stack<float[]>();
        public void Save() => saved.Push(new[] { rx, ry, rz, tx, ty, tz });
        public void Restore() { if (saved.Count == 0) return; var s = saved.Pop(); rx = s[0]; ry = s[1]; rz = s[2]; tx = s[3]; ty = s[4]; tz = s[5]; }
        public void RotateX(float deg) => rx += deg;
        public void RotateY(float deg) => ry += deg;
        public void Rotate(float x, float y, float z) { rx += x; ry += y; rz += z; }
        public void Translate(float x, float y, float z) { tx += x; ty += y; tz += z; }
        /// <summary>
        /// Approximates rotation by scaling, with no perspective, and ignores z translation, unlike
        /// Android's 3-D projection: RotateY(60) halves the width because cos 60 degrees is 0.5.
        /// </summary>
        public void GetMatrix(Matrix matrix)
        {
            matrix.Reset();
            matrix.PostScale((float)Math.Cos(ry * Math.PI / 180), (float)Math.Cos(rx * Math.PI / 180));
            matrix.PostRotate(-rz);
            matrix.PostTranslate(tx, -ty);
        }
    }
}
