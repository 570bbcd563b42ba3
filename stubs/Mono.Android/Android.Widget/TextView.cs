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
        public Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String(text); set => SetTextInternal(value?.ToString()); }
        public IEditable EditableText => new Editable(this);
        public void SetText(string value, BufferType type) => Text = value;
        public void SetText(Java.Lang.ICharSequence value, BufferType type) => Text = value?.ToString();
        public void SetText(char[] value, int start, int len) => Text = new string(value, start, len);
        public void SetText(int resid) => Text = Context?.GetString(resid);
        public void Append(string value) => Text = text + value;
        public int Length() => text.Length;

        void SetTextInternal(string value)
        {
            value = value ?? "";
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
        public event EventHandler<EditorActionEventArgs> EditorAction;
        public void AddTextChangedListener(ITextWatcher watcher)
        {
            TextChanged += (s, e) => watcher.OnTextChanged(e.Text, e.Start, e.BeforeCount, e.AfterCount);
            BeforeTextChanged += (s, e) => watcher.BeforeTextChanged(e.Text, e.Start, e.BeforeCount, e.AfterCount);
            AfterTextChanged += (s, e) => watcher.AfterTextChanged(e.Editable);
        }
        /// <summary>Raises EditorAction, as pressing the keyboard's action key would.</summary>
        public void OnEditorAction(Android.Views.InputMethods.ImeAction actionCode) => EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode, null));

        public float TextSize { get; set; } = 14;
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, DisplayMetrics.Current());
        public Color CurrentTextColor { get; private set; } = Color.Black;
        public Android.Content.Res.ColorStateList TextColors => Android.Content.Res.ColorStateList.ValueOf(CurrentTextColor);
        public void SetTextColor(Color color) => CurrentTextColor = color;
        public void SetTextColor(Android.Content.Res.ColorStateList colors) => CurrentTextColor = colors?.DefaultColor ?? Color.Black;
        public Color CurrentHintTextColor { get; private set; } = Color.Gray;
        public void SetHintTextColor(Color color) => CurrentHintTextColor = color;
        public void SetLinkTextColor(Color color) { }
        public void SetHighlightColor(Color color) { }
        public Typeface Typeface { get; set; } = Typeface.Default;
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);
        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public string Hint { get; set; }
        public Java.Lang.ICharSequence HintFormatted { get => new Java.Lang.String(Hint); set => Hint = value?.ToString(); }
        public InputTypes InputType { get; set; }
        public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public int MaxLines { get; private set; } = int.MaxValue;
        public int MinLines { get; private set; }
        public int LineCount => text.Split('\n').Length;
        public int LineHeight => (int)Math.Ceiling(TextSize * 1.2);
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;
        public void SetMinLines(int minLines) => MinLines = minLines;
        public void SetLines(int lines) { MaxLines = MinLines = lines; }
        public void SetSingleLine() => SetSingleLine(true);
        public void SetSingleLine(bool singleLine) { if (singleLine) MaxLines = 1; }
        public void SetMaxWidth(int maxpixels) => MaxWidth = maxpixels;
        public void SetMaxHeight(int maxpixels) => MaxHeight = maxpixels;
        public void SetMinWidth(int minpixels) => MinimumWidth = minpixels;
        public void SetMinHeight(int minpixels) => MinimumHeight = minpixels;
        public int MaxWidth { get; private set; }
        public int MaxHeight { get; private set; }
        public void SetEms(int ems) { }
        public void SetLineSpacing(float add, float mult) { }
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }
        public void SetIncludeFontPadding(bool includepad) { }
        public void SetHorizontallyScrolling(bool whether) { }
        public void SetTextIsSelectable(bool selectable) => TextIsSelectable = selectable;
        public bool TextIsSelectable { get; private set; }
        public void SetRawInputType(InputTypes type) => InputType = type;
        public void SetCursorVisible(bool visible) { }
        public void SetAllCaps(bool allCaps) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
        public int CompoundDrawablePadding { get; set; }
        public PaintFlags PaintFlags { get => Paint.Flags; set => Paint.Flags = value; }
        TextPaint paint;
        public TextPaint Paint { get { if (paint == null) paint = new TextPaint(); paint.TextSize = TextSize; paint.SetTypeface(Typeface); return paint; } }
        public IKeyListener KeyListener { get; set; }
        public Android.Text.Method.ITransformationMethod TransformationMethod { get; set; }
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public Layout Layout => null;
        public TextAlignment TextAlignment { get; set; }
        public int SelectionStart { get; protected set; }
        public int SelectionEnd { get; protected set; }
        public IInputFilter[] GetFilters() => filters;
        public void SetFilters(IInputFilter[] value) => filters = value ?? new IInputFilter[0];
        IInputFilter[] filters = new IInputFilter[0];

        public override string ToString() => GetType().Name + " \"" + text + "\"";

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }

        sealed class Editable : Java.Lang.Object, IEditable
        {
            readonly TextView view;
            public Editable(TextView view) { this.view = view; }
            public override string ToString() => view.text;
            public int Length() => view.text.Length;
            public char CharAt(int index) => view.text[index];
            public IEditable Append(string text) { view.Text = view.text + text; return this; }
            public void Clear() => view.Text = "";
            public IEditable Replace(int st, int en, string text) { view.Text = view.text.Substring(0, st) + text + view.text.Substring(en); return this; }
            public IEditable Delete(int st, int en) => Replace(st, en, "");
            public IEditable Insert(int where, string text) => Replace(where, where, text);
        }
    }

    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs) : this(context) { }
        public EditText(Context context, IAttributeSet attrs, int defStyle) : this(context) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public void SetSelection(int index) { SelectionStart = SelectionEnd = Math.Min(index, Text.Length); }
        public void SetSelection(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }
        public void SelectAll() { SelectionStart = 0; SelectionEnd = Text.Length; }
        public void ExtendSelection(int index) => SelectionEnd = index;
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; Focusable = true; }
        public Button(Context context, IAttributeSet attrs) : this(context) { }
        public Button(Context context, IAttributeSet attrs, int defStyle) : this(context) { }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
