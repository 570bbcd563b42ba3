// Stand-in for DevExpress.XtraEditors.Repository, .Controls and .Mask: the editor settings bags, editor buttons and their enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric, RegEx, Regular }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; }
        public bool IgnoreMaskBlank { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }

        /// <summary>True when the text is allowed by the mask (an unfinished text may still be typed on).</summary>
        internal bool Accepts(string text)
        {
            if (string.IsNullOrEmpty(text) || MaskType == MaskType.None) return true;
            if (MaskType == MaskType.Numeric)
            {
                decimal d;
                return text == "-" || text == "." || decimal.TryParse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out d);
            }
            if ((MaskType == MaskType.RegEx || MaskType == MaskType.Regular) && !string.IsNullOrEmpty(EditMask))
            {
                // Only a text the whole expression matches is accepted.
                try { return System.Text.RegularExpressions.Regex.IsMatch(text, "^(?:" + EditMask + ")$"); }
                catch (ArgumentException) { return true; }
            }
            return true;
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Flat }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum CheckStyles { Standard, Radio, Default, UnChecked }
    public enum StyleIndeterminate { Grayed, Unchecked }
    public enum PictureSizeMode { Stretch, Zoom, Squeeze }
    public enum PictureStoreMode { Default, ByteArray }
    public enum ProgressViewStyle { Solid, Broken }
    public enum ButtonPredefines { Ellipsis, Combo }
    /// <summary>One button shown at the side of a ButtonEdit.</summary>
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; Visible = true; Enabled = true; }
        internal ButtonPredefines Kind { get; set; }
        internal string Caption { get; set; }
        internal int Width { get; set; }
        internal bool Enabled { get; set; }
        internal bool Visible { get; set; }
        internal Image Image { get; set; }
        internal int Index { get; set; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
        internal event EventHandler CollectionChanged;
        public void AddRange(EditorButton[] buttons) { foreach (EditorButton b in buttons) { b.Index = Count; base.Add(b); } Changed(); }
        public new void Clear() { base.Clear(); Changed(); }
        private void Changed() { if (CollectionChanged != null) CollectionChanged(this, EventArgs.Empty); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        internal ButtonPressedEventArgs(EditorButton button) { Button = button; }
        internal EditorButton Button { get; private set; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ComboBoxItemCollection : CollectionBase
    {
        internal event EventHandler CollectionChanged;
        public int Add(object item) { return List.Add(item); }
        public void AddRange(object[] items) { foreach (object o in items) List.Add(o); }
        public void AddRange(ICollection items) { foreach (object o in items) List.Add(o); }
        protected override void OnClearComplete() { Changed(); }
        protected override void OnInsertComplete(int index, object value) { Changed(); }
        protected override void OnRemoveComplete(int index, object value) { Changed(); }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { Changed(); }
        private void Changed() { if (CollectionChanged != null) CollectionChanged(this, EventArgs.Empty); }
    }

    public class CheckedListBoxItem
    {
        internal CheckedListBoxItem(object value) { Value = value; }
        internal CheckedListBoxItem(object value, bool isChecked) { Value = value; CheckState = isChecked ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked; }
        internal CheckedListBoxItem(object value, string description) { Value = value; Description = description; }
        internal CheckedListBoxItem(object value, string description, System.Windows.Forms.CheckState state) { Value = value; Description = description; CheckState = state; }
        public object Value { get; set; }
        internal string Description { get; set; }
        public System.Windows.Forms.CheckState CheckState { get; set; }
        internal bool Enabled { get; set; } = true;
        public override string ToString() { return Description ?? (Value == null ? string.Empty : Value.ToString()); }
    }

    public class CheckedListBoxItemCollection : List<CheckedListBoxItem>
    {
        public void Add(object value) { base.Add(value as CheckedListBoxItem ?? new CheckedListBoxItem(value)); }
        public void Add(object value, bool isChecked) { base.Add(new CheckedListBoxItem(value, isChecked)); }
        public void Add(object value, CheckState state) { Add(value, state == CheckState.Checked); }
        public void Add(object value, string description) { base.Add(new CheckedListBoxItem(value, description)); }
        public void Add(object value, string description, System.Windows.Forms.CheckState state, bool enabled) { base.Add(new CheckedListBoxItem(value, description, state) { Enabled = enabled }); }
    }

    public class BaseContainerValidateEditorEventArgs : EventArgs
    {
        internal BaseContainerValidateEditorEventArgs(object value) { }
    }
    public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        internal CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    public enum ScrollThumbStyle { Rectangle, ArrowDownRight }

    /// <summary>Settings of an editor, shared by the editor itself and by grid/tree cells that use it.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool m_readOnly;
        internal event EventHandler PropertiesChanged;

        public RepositoryItem()
        {
            Appearance = new AppearanceObject(); AppearanceFocused = new AppearanceObject(); AppearanceReadOnly = new AppearanceObject();
            LookAndFeel = new UserLookAndFeel(); DisplayFormat = new FormatInfo(); EditFormat = new FormatInfo();
            AutoHeight = true;
            Appearance.Changed += delegate { OnPropertiesChanged(); };
        }

        public string Name { get; set; }
        public AppearanceObject Appearance { get; private set; }
        public AppearanceObject AppearanceFocused { get; private set; }
        public AppearanceObject AppearanceReadOnly { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public BorderStyles BorderStyle { get; set; }
        public bool AutoHeight { get; set; }
        public FormatInfo DisplayFormat { get; private set; }
        public FormatInfo EditFormat { get; private set; }
        public string NullText { get; set; }
        public bool ReadOnly { get { return m_readOnly; } set { m_readOnly = value; OnPropertiesChanged(); } }

        /// <summary>A new editor that works with these settings (used for in-place editing in grids and trees).</summary>
        internal virtual BaseEdit CreateEditor() { return new TextEdit(); }
        public event EventHandler EditValueChanged;
        public event EventHandler Leave;
        internal void RaiseLeave(object editor) { if (Leave != null) Leave(editor, EventArgs.Empty); }
        /// <summary>False keeps the editor out of the tab order and from taking focus.</summary>
        public bool AllowFocused { get; set; } = true;
        internal void RaiseEditValueChanged(object editor) { if (EditValueChanged != null) EditValueChanged(editor, EventArgs.Empty); }
        protected void OnPropertiesChanged() { if (PropertiesChanged != null) PropertiesChanged(this, EventArgs.Empty); }
        public virtual void BeginInit() { }
        public virtual void EndInit() { OnPropertiesChanged(); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        internal override BaseEdit CreateEditor() { return new TextEdit(this); }
        private int m_maxLength;
        public RepositoryItemTextEdit() { Mask = new MaskProperties(); }
        public MaskProperties Mask { get; private set; }
        public int MaxLength { get { return m_maxLength; } set { m_maxLength = value; OnPropertiesChanged(); } }
        public bool ValidateOnEnterKey { get; set; }
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        internal override BaseEdit CreateEditor() { return new MemoEdit(this); }
        private ScrollBars m_scrollBars = ScrollBars.Vertical;
        public RepositoryItemMemoEdit() { WordWrap = true; }
        public ScrollBars ScrollBars { get { return m_scrollBars; } set { m_scrollBars = value; OnPropertiesChanged(); } }
        internal bool WordWrap { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        internal override BaseEdit CreateEditor() { return new ButtonEdit(this); }
        private TextEditStyles m_style;
        public RepositoryItemButtonEdit() { Buttons = new EditorButtonCollection(); Buttons.CollectionChanged += delegate { OnPropertiesChanged(); }; }
        public EditorButtonCollection Buttons { get; private set; }
        public TextEditStyles TextEditStyle { get { return m_style; } set { m_style = value; OnPropertiesChanged(); } }
        internal event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object sender, EditorButton b) { if (ButtonClick != null) ButtonClick(sender, new ButtonPressedEventArgs(b)); }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        internal override BaseEdit CreateEditor() { return new ComboBoxEdit(this); }
        public RepositoryItemComboBox() { Items = new ComboBoxItemCollection(); DropDownRows = 7; }
        public ComboBoxItemCollection Items { get; private set; }
        public int DropDownRows { get; set; }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit
    {
        public CheckedListBoxItemCollection Items { get; private set; }
        internal char SeparatorChar { get { return ','; } }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        internal override BaseEdit CreateEditor() { return new CheckEdit(this); }
        public event EventHandler CheckedChanged;
        internal void RaiseCheckedChanged(object editor) { if (CheckedChanged != null) CheckedChanged(editor, EventArgs.Empty); }
        private string m_caption;
        private CheckStyles m_style;
        public string Caption { get { return m_caption; } set { m_caption = value; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get { return m_style; } set { m_style = value; OnPropertiesChanged(); } }
        public HorzAlignment GlyphAlignment { get; set; }
        public StyleIndeterminate NullStyle { get; set; }
        public object ValueGrayed { get; set; }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        internal override BaseEdit CreateEditor() { return new PictureEdit(this); }
        private PictureSizeMode m_size;
        public PictureSizeMode SizeMode { get { return m_size; } set { m_size = value; OnPropertiesChanged(); } }
        public PictureStoreMode PictureStoreMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        public int CustomHeight { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        internal override BaseEdit CreateEditor() { return new ProgressBarControl(this); }
        private int m_max = 100, m_min, m_step = 10;
        public int Maximum { get { return m_max; } set { m_max = value; OnPropertiesChanged(); } }
        public int Minimum { get { return m_min; } set { m_min = value; OnPropertiesChanged(); } }
        public int Step { get { return m_step; } set { m_step = value; OnPropertiesChanged(); } }
        public bool PercentView { get; set; } = true;
        public bool ShowTitle { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public DevExpress.Utils.Drawing.TextOrientation TextOrientation { get; set; }
        internal event CustomDisplayTextEventHandler CustomDisplayText;
        internal string DisplayTextFor(object sender, int position)
        {
            int span = Math.Max(1, m_max - m_min);
            string text = PercentView ? ((position - m_min) * 100 / span) + "%" : position.ToString();
            if (CustomDisplayText != null) { var e = new CustomDisplayTextEventArgs(position, text); CustomDisplayText(sender, e); text = e.DisplayText; }
            return text;
        }
    }

    public class RepositoryItemZoomTrackBar : RepositoryItem
    {
        internal override BaseEdit CreateEditor() { return new ZoomTrackBarControl(this); }
        private int m_max = 10, m_min;
        public int Maximum { get { return m_max; } set { m_max = value; OnPropertiesChanged(); } }
        public int Minimum { get { return m_min; } set { m_min = value; OnPropertiesChanged(); } }
        public bool ShowValueToolTip { get; set; }
        public Orientation Orientation { get; set; }
        public ScrollThumbStyle ScrollThumbStyle { get; set; }
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { base.AddRange(items); }
    }
}
