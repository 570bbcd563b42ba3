// Stands in for Android.Text (InputTypes, TextPaint, TextUtils, Layout, IEditable, text events) of Mono.Android.
using System;
using Android.Graphics;
using Android.Runtime;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, MaskClass = 15,
        TextVariationNormal = 0, TextVariationUri = 16, TextVariationEmailAddress = 32, TextVariationEmailSubject = 48, TextVariationShortMessage = 64,
        TextVariationLongMessage = 80, TextVariationPersonName = 96, TextVariationPostalAddress = 112, TextVariationPassword = 128,
        TextVariationVisiblePassword = 144, TextVariationWebEditText = 160, TextVariationFilter = 176, TextVariationPhonetic = 192,
        TextVariationWebEmailAddress = 208, TextVariationWebPassword = 224,
        TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextFlagCapSentences = 16384, TextFlagAutoCorrect = 32768,
        TextFlagAutoComplete = 65536, TextFlagMultiLine = 131072, TextFlagImeMultiLine = 262144, TextFlagNoSuggestions = 524288,
        NumberFlagSigned = 4096, NumberFlagDecimal = 8192, NumberVariationNormal = 0, NumberVariationPassword = 16,
        DatetimeVariationNormal = 0, DatetimeVariationDate = 16, DatetimeVariationTime = 32
    }

    public interface IEditable : Java.Lang.ICharSequence
    {
        IEditable Append(string text);
        void Clear();
        IEditable Replace(int st, int en, string text);
        IEditable Delete(int st, int en);
        IEditable Insert(int where, string text);
    }

    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public interface IInputFilter : IJavaObject
    {
        Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public interface ISpanned : Java.Lang.ICharSequence { }
    public interface ISpannable : ISpanned { }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }
        public int Max { get; }
        public Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend) => null;
    }

    public interface IKeyListener : IJavaObject { InputTypes InputType { get; } }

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
        public Color LinkColor { get; set; }
        public Color BgColor { get; set; }
        public int BaselineShift { get; set; }
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
        public static bool IsEmpty(Java.Lang.ICharSequence str) => str == null || str.Length() == 0;
        public static string Join(string delimiter, System.Collections.IEnumerable tokens) { var l = new System.Collections.Generic.List<string>(); foreach (var t in tokens) l.Add(t?.ToString()); return string.Join(delimiter, l); }
        public static string HtmlEncode(string s) => System.Net.WebUtility.HtmlEncode(s);
        public static bool IsDigitsOnly(string str) { foreach (var c in str) if (!char.IsDigit(c)) return false; return true; }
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
        public static Java.Lang.ICharSequence EllipsizeFormatted(Java.Lang.ICharSequence text, TextPaint p, float avail, TruncateAt where) => new Java.Lang.String(Ellipsize(text?.ToString(), p, avail, where));

        public sealed class TruncateAt : Java.Lang.Object
        {
            readonly string name;
            TruncateAt(string name) { this.name = name; }
            public static readonly TruncateAt Start = new TruncateAt("START");
            public static readonly TruncateAt Middle = new TruncateAt("MIDDLE");
            public static readonly TruncateAt End = new TruncateAt("END");
            public static readonly TruncateAt Marquee = new TruncateAt("MARQUEE");
            public override string ToString() => name;
        }
    }

    /// <summary>A laid-out block of text: lines broken at the width by the paint's measure.</summary>
    public abstract class Layout : Java.Lang.Object
    {
        protected readonly System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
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
        public int GetLineTop(int line) => (int)(LineHeight * line);
        public int GetLineBottom(int line) => (int)(LineHeight * (line + 1));
        public int GetLineBaseline(int line) => (int)(LineHeight * line - Paint.Ascent());
        public float GetLineWidth(int line) => Paint.MeasureText(lines[line]);
        public int GetLineStart(int line) { int n = 0; for (int i = 0; i < line; i++) n += lines[i].Length + 1; return n; }
        public int GetLineEnd(int line) => GetLineStart(line) + lines[line].Length;
        public float GetLineLeft(int line) => Align == Alignment.AlignCenter ? (Width - GetLineWidth(line)) / 2 : Align == Alignment.AlignOpposite ? Width - GetLineWidth(line) : 0;
        public float GetLineRight(int line) => GetLineLeft(line) + GetLineWidth(line);
        public int GetEllipsisCount(int line) => 0;
        public static float GetDesiredWidth(string source, TextPaint paint) { float m = 0; foreach (var l in (source ?? "").Split('\n')) m = Math.Max(m, paint.MeasureText(l)); return m; }
        public static float GetDesiredWidth(Java.Lang.ICharSequence source, TextPaint paint) => GetDesiredWidth(source?.ToString(), paint);
        public void Draw(Canvas c)
        {
            for (int i = 0; i < lines.Count; i++) c.DrawText(lines[i], GetLineLeft(i), GetLineBaseline(i), Paint);
        }
        public enum Alignment { AlignNormal = 0, AlignOpposite = 1, AlignCenter = 2 }
    }

    public class StaticLayout : Layout
    {
        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
            : base(source, paint, width, align, spacingmult, spacingadd) { }
        public StaticLayout(Java.Lang.ICharSequence source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
            : base(source?.ToString(), paint, width, align, spacingmult, spacingadd) { }
    }

    public static class Html
    {
        public static ISpanned FromHtml(string source) => new Spanned(System.Text.RegularExpressions.Regex.Replace(System.Net.WebUtility.HtmlDecode(source ?? "").Replace("<br>", "\n").Replace("<br/>", "\n"), "<[^>]+>", ""));
        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => FromHtml(source);
        sealed class Spanned : Java.Lang.String, ISpanned { public Spanned(string s) : base(s) { } }
    }

    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod : IJavaObject { }
    public interface IMovementMethod : IJavaObject { }
    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod { public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod(); }
    public class HideReturnsTransformationMethod : Java.Lang.Object, ITransformationMethod { public static HideReturnsTransformationMethod Instance { get; } = new HideReturnsTransformationMethod(); }
    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod { public static IMovementMethod Instance { get; } = new ScrollingMovementMethod(); }
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod { public static IMovementMethod Instance { get; } = new LinkMovementMethod(); }
    public class DigitsKeyListener : Java.Lang.Object, IKeyListener
    {
        public DigitsKeyListener(bool sign, bool @decimal) { InputType = InputTypes.ClassNumber | (sign ? InputTypes.NumberFlagSigned : 0) | (@decimal ? InputTypes.NumberFlagDecimal : 0); }
        public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener(accepted.Contains("-"), accepted.Contains("."));
        public static DigitsKeyListener GetInstance(bool sign, bool @decimal) => new DigitsKeyListener(sign, @decimal);
        public InputTypes InputType { get; }
    }
}
