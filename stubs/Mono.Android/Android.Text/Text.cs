// Stands in for Android.Text (InputTypes, TextPaint, TextUtils, Layout, IEditable, text events) of Mono.Android.
using System;
using Android.Graphics;
using Android.Runtime;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, TextVariationEmailAddress = 32, TextVariationPassword = 128, TextFlagAutoCorrect = 32768,         NumberFlagSigned = 4096, NumberFlagDecimal = 8192    }

    public interface IEditable : Java.Lang.ICharSequence
    {
        IEditable Append(string text);
        void Clear();
        IEditable Replace(int st, int en, string text);
        IEditable Delete(int st, int en);
        IEditable Insert(int where, string text);
    }

    public interface IInputFilter : IJavaObject
    {
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Java.Lang.ICharSequence text, int start, int beforeCount, int afterCount) { Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount; }
        public Java.Lang.ICharSequence Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public class TextPaint : Paint
    {
        public TextPaint() { }
        public TextPaint(PaintFlags flags) : base(flags) { }
        public TextPaint(Paint p) : base(p) { }
        public float Density { get; set; } = 1;
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
        public static bool IsEmpty(Java.Lang.ICharSequence str) => str == null || str.Length() == 0;
        /// <summary>
        /// A null token gives an empty piece here, where Android's join writes null; tokens a,
        /// null, b with delimiter "," give "a,,b".
        /// </summary>
        public static string Join(string delimiter, System.Collections.IEnumerable tokens) { var l = new System.Collections.Generic.List<string>(); foreach (var t in tokens) l.Add(t?.ToString()); return string.Join(delimiter, l); }
        public static bool Equals(string a, string b) => a == b;
        /// <summary>Cuts the text to what fits in avail pixels, with an ellipsis.</summary>
        public static string Ellipsize(string text, TextPaint p, float avail, TruncateAt where)
        {
            if (text == null || p.MeasureText(text) <= avail) return text;
            const string dots = "\u2026";
            for (int n = text.Length - 1; n >= 0; n--)
            {
                string t = where == TruncateAt.Start ? dots + text.Substring(text.Length - n) : where == TruncateAt.Middle ? text.Substring(0, (n + 1) / 2) + dots + text.Substring(text.Length - n / 2) : text.Substring(0, n) + dots;
                if (p.MeasureText(t) <= avail) return t;
            }
            return "";
        }

        /// <summary>
        /// Only Start, Middle and End exist in this stub; Android's TruncateAt also has Marquee.
        /// </summary>
        public sealed class TruncateAt : Java.Lang.Object
        {
            readonly string name;
            TruncateAt(string name) { this.name = name; }
            public static readonly TruncateAt Start = new TruncateAt("START");
            public static readonly TruncateAt Middle = new TruncateAt("MIDDLE");
            public static readonly TruncateAt End = new TruncateAt("END");
            public override string ToString() => name;
        }
    }

    /// <summary>A laid-out block of text: lines broken at the width by the paint's measure.</summary>
    public abstract class Layout : Java.Lang.Object
    {
        protected readonly System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Lines break only at spaces and at each '\n', so a word wider than width stays whole on
        /// one line, where Android's StaticLayout splits it.
        /// </summary>
        protected Layout(string text, TextPaint paint, int width, Alignment align, float spacingMult, float spacingAdd)
        {
            Text = text ?? ""; Paint = paint; Width = width; Align = align; SpacingMult = spacingMult; SpacingAdd = spacingAdd;
            foreach (var para in Text.Split('\n'))
            {
                var words = para.Split(' '); var line = "";
                foreach (var w in words)
                {
                    var t = line.Length == 0 ? w : line + " " + w;
                    if (line.Length > 0 && paint.MeasureText(t) > width) { lines.Add(line); line = w; } else line = t;
                }
                lines.Add(line);
            }
        }
        public string Text { get; }
        public TextPaint Paint { get; }
        public int Width { get; }
        public Alignment Align { get; }
        public float SpacingMult { get; }
        public float SpacingAdd { get; }
        public int LineCount => lines.Count;
        float LineHeight => (Paint.Descent() - Paint.Ascent()) * SpacingMult + SpacingAdd;
        public int Height => (int)Math.Ceiling(LineHeight * lines.Count);
        public int GetLineBottom(int line) => (int)(LineHeight * (line + 1));
        public int GetLineBaseline(int line) => (int)(LineHeight * line - Paint.Ascent());
        public float GetLineWidth(int line) => Paint.MeasureText(lines[line]);
        public float GetLineLeft(int line) => Align == Alignment.AlignCenter ? (Width - GetLineWidth(line)) / 2 : Align == Alignment.AlignOpposite ? Width - GetLineWidth(line) : 0;
        public void Draw(Canvas c)
        {
            for (int i = 0; i < lines.Count; i++) c.DrawText(lines[i], GetLineLeft(i), GetLineBaseline(i), Paint);
        }
        public enum Alignment { AlignNormal = 0, AlignOpposite = 1, AlignCenter = 2 }
    }

    public class StaticLayout : Layout
    {
        /// <summary>
        /// includepad is ignored; Android adds font padding above and below when it is true.
        /// </summary>
        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
            : base(source, paint, width, align, spacingmult, spacingadd) { }
        /// <summary>
        /// Spans in the source are lost, since only its ToString text is laid out.
        /// </summary>
        public StaticLayout(Java.Lang.ICharSequence source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
            : base(source?.ToString(), paint, width, align, spacingmult, spacingadd) { }
    }
}

namespace Android.Text.Method
{
}
