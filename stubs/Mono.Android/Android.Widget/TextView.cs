// Stands in for Android.Widget.TextView, EditText and Button (Mono.Android): text and style are kept, text changes raise the events.
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual string Text { get => text; set => SetTextInternal(value); }
        public void SetText(string value, BufferType type) => Text = value;
        public void SetText(Java.Lang.ICharSequence value, BufferType type) => Text = value?.ToString();
        public void SetText(char[] value, int start, int len) => Text = new string(value, start, len);
        public void SetText(int resid) => Text = Context?.GetString(resid);
        public void Append(string value) => Text = text + value;
        public int Length() => text.Length;

        void SetTextInternal(string value)
        {
            value = value ?? "";
            // An identical value returns without raising any event. Android's setText notifies its
            // text watchers on every call, even when the text is unchanged.
            if (value == text) { text = value; return; }
            var before = text;
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(new Java.Lang.String(before), 0, before.Length, value.Length));
            text = value;
            OnTextChanged(new Java.Lang.String(value), 0, before.Length, value.Length);
            TextChanged?.Invoke(this, new TextChangedEventArgs(new Java.Lang.String(value), 0, before.Length, value.Length));
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Editable(this)));
        }
        protected virtual void OnTextChanged(Java.Lang.ICharSequence text, int start, int lengthBefore, int lengthAfter) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public float TextSize { get; set; } = 14;
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, DisplayMetrics.Current());
        public Color CurrentTextColor { get; private set; } = Color.Black;
        public virtual void SetTextColor(Color color) => CurrentTextColor = color;
        public void SetTextColor(Android.Content.Res.ColorStateList colors) => CurrentTextColor = colors?.DefaultColor ?? Color.Black;
        public Typeface Typeface { get; set; } = Typeface.Default;
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);
        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public string Hint { get; set; }
        public InputTypes InputType { get; set; }
        public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public int MaxLines { get; private set; } = int.MaxValue;
        public int MinLines { get; private set; }
        /// <summary>
        /// This counts newline-separated pieces of the text, so a long line that would wrap still
        /// counts as one. Android counts the wrapped lines of its Layout.
        /// </summary>
        public int LineCount => text.Split('\n').Length;
        public int LineHeight => (int)Math.Ceiling(TextSize * 1.2);
        public void SetSingleLine() => SetSingleLine(true);
        /// <summary>
        /// Passing false leaves MaxLines untouched. Android's setSingleLine(false) restores
        /// multi-line input, with no line limit.
        /// </summary>
        public void SetSingleLine(bool singleLine) { if (singleLine) MaxLines = 1; }
        /// <summary>
        /// Android's setHeight fixes the view's minimum and maximum height and leaves
        /// LayoutParameters alone. This stub instead replaces the LayoutParameters, which drops any
        /// margins or subclass fields they held.
        /// </summary>
        public void SetHeight(int pixels) => LayoutParameters = new ViewGroup.LayoutParams(LayoutParameters?.Width ?? ViewGroup.LayoutParams.WrapContent, pixels);
        public bool SelectAllOnFocus { get; private set; }
        public void SetSelectAllOnFocus(bool selectAllOnFocus) => SelectAllOnFocus = selectAllOnFocus;
        /// <summary>
        /// The shadow settings are discarded here. Android stores them and draws the shadow.
        /// </summary>
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }
        public void SetHorizontallyScrolling(bool whether) { }
        public void SetRawInputType(InputTypes type) => InputType = type;
        public int CompoundDrawablePadding { get; set; }
        public PaintFlags PaintFlags { get => Paint.Flags; set => Paint.Flags = value; }
        TextPaint paint;
        public TextPaint Paint { get { if (paint == null) paint = new TextPaint(); paint.TextSize = TextSize; paint.SetTypeface(Typeface); return paint; } }
        /// <summary>
        /// Android returns a Layout once the view has been laid out. This stub always returns null.
        /// </summary>
        public Layout Layout => null;
        public TextAlignment TextAlignment { get; set; }
        public int SelectionStart { get; protected set; }
        public int SelectionEnd { get; protected set; }
        public IInputFilter[] GetFilters() => filters;
        IInputFilter[] filters = new IInputFilter[0];

        public override string ToString() => GetType().Name + " \"" + text + "\"";

        /// <summary>Wrapped size: the widest line by the paint's measure, one line height per line, plus padding.</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var lines = (text.Length == 0 && Hint != null ? Hint : text).Split('\n');
            float w = 0; foreach (var l in lines) w = Math.Max(w, Paint.MeasureText(l));
            int n = Math.Max(MinLines, Math.Min(MaxLines, lines.Length));
            SetMeasuredDimension(ResolveSize(Math.Max((int)Math.Ceiling(w) + PaddingLeft + PaddingRight, MinimumWidth), widthMeasureSpec),
                                 ResolveSize(Math.Max(n * LineHeight + PaddingTop + PaddingBottom, MinimumHeight), heightMeasureSpec));
        }

        public enum BufferType { Normal = 0, Editable = 2 }

        sealed class Editable : Java.Lang.Object, IEditable
        {
            readonly TextView view;
            public Editable(TextView view) { this.view = view; }
            public override string ToString() => view.text;
            public int Length() => view.text.Length;
            public IEditable Append(string text) { view.Text = view.text + text; return this; }
            public void Clear() => view.Text = "";
            public IEditable Replace(int st, int en, string text) { view.Text = view.text.Substring(0, st) + text + view.text.Substring(en); return this; }
            public IEditable Delete(int st, int en) => Replace(st, en, "");
            public IEditable Insert(int where, string text) => Replace(where, where, text);
        }
    }

    public enum TextAlignment { Gravity = 1, Center = 4}

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs) : this(context) { }
        public EditText(Context context, IAttributeSet attrs, int defStyle) : this(context) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// An index past the end is clamped here, and a negative one is kept. Android's EditText
        /// throws IndexOutOfBoundsException for either.
        /// </summary>
        public void SetSelection(int index) { SelectionStart = SelectionEnd = Math.Min(index, Text.Length); }
        /// <summary>
        /// Neither bound is checked here. Android's EditText throws when either bound is outside
        /// the text.
        /// </summary>
        public void SetSelection(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }
        public void SelectAll() { SelectionStart = 0; SelectionEnd = Text.Length; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; Focusable = true; }
        public Button(Context context, IAttributeSet attrs) : this(context) { }
        public Button(Context context, IAttributeSet attrs, int defStyle) : this(context) { }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
