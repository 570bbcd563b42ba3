// Stand-in for DevExpress.XtraEditors: forms, buttons, labels, panels and the value editors, each on the WinForms control it resembles.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, Horizontal, Vertical }
    public enum LineLocation { Default, Bottom }
    public enum ImageLocation { Default, TopLeft, MiddleCenter, MiddleLeft }
    public enum SplitFixedPanel { None, Panel1, Panel2 }

    public class XtraForm : Form
    {
        public ImageLayout BackgroundImageLayoutStore { get { return BackgroundImageLayout; } set { BackgroundImageLayout = value; } }
        public Image BackgroundImageStore { get { return BackgroundImage; } set { BackgroundImage = value; } }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl() { Appearance = new AppearanceObject(); Appearance.Changed += delegate { Appearance.ApplyTo(this); }; }
        public AppearanceObject Appearance { get; private set; }
    }

    public static class XtraMessageBox
    {
        /// <summary>
        /// Shows the plain Windows message box, unlike DevExpress, which draws its own skinned
        /// dialog.
        /// </summary>
        public static DialogResult Show(string text) { return MessageBox.Show(text); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
    }

    /// <summary>Anything that gives editors a shared look (here: a LayoutControl); kept as a plain setting.</summary>
    public interface IStyleController
    {
    }

    public class SimpleButton : Button
    {
        private static readonly ToolTip s_toolTip = new ToolTip();
        private string m_toolTip;
        private ImageLocation m_imageLocation;

        public SimpleButton()
        {
            Appearance = new AppearanceObject(); LookAndFeel = new UserLookAndFeel(); AllowFocus = true;
            Appearance.Changed += delegate { Appearance.ApplyTo(this); };
        }
        public new AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public IStyleController StyleController { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        public bool AllowFocus { get { return GetStyle(ControlStyles.Selectable); } set { SetStyle(ControlStyles.Selectable, value); } }
        public string ToolTip { get { return m_toolTip; } set { m_toolTip = value; ApplyToolTip(); } }
        /// <summary>The border: Flat and NoBorder draw the button flat (NoBorder without its frame).</summary>
        public BorderStyles ButtonStyle
        {
            get { return m_buttonStyle; }
            set
            {
                m_buttonStyle = value;
                FlatStyle = value == BorderStyles.Default ? FlatStyle.Standard : FlatStyle.Flat;
                FlatAppearance.BorderSize = value == BorderStyles.NoBorder ? 0 : 1;
            }
        }
        private BorderStyles m_buttonStyle;
        public ImageLocation ImageLocation
        {
            get { return m_imageLocation; }
            set
            {
                m_imageLocation = value;
                switch (value)
                {
                    case ImageLocation.TopLeft: ImageAlign = ContentAlignment.TopLeft; break;
                    case ImageLocation.MiddleLeft: ImageAlign = ContentAlignment.MiddleLeft; TextImageRelation = TextImageRelation.ImageBeforeText; break;
                    case ImageLocation.MiddleCenter: ImageAlign = ContentAlignment.MiddleCenter; break;
                }
            }
        }
        private void ApplyToolTip() { s_toolTip.SetToolTip(this, m_toolTip); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Appearance.ApplyTo(this); }
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode m_mode = LabelAutoSizeMode.Default;
        public LabelControl()
        {
            Appearance = new AppearanceObject(); AutoSize = true;
            Appearance.Changed += delegate { ApplyAppearance(); };
        }
        public new AppearanceObject Appearance { get; private set; }
        public IStyleController StyleController { get; set; }
        public LineLocation LineLocation { get; set; }
        public Color LineColor { get; set; }
        public new BorderStyles BorderStyle
        {
            get { return m_border; }
            set { m_border = value; base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        private BorderStyles m_border;
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                if (value == LabelAutoSizeMode.Vertical) { MaximumSize = new Size(Width, 0); AutoSize = true; }
            }
        }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); ApplyAppearance(); }
        private void ApplyAppearance()
        {
            Appearance.ApplyTo(this);
            if (Appearance.Options.UseTextOptions) TextAlign = Appearance.TextOptions.ToContentAlignment();
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        private BorderStyles m_border;
        public new BorderStyles BorderStyle
        {
            get { return m_border; }
            set { m_border = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public GroupControl() { AppearanceCaption = new AppearanceObject(); }
        public AppearanceObject AppearanceCaption { get; private set; }
        /// <summary>
        /// Only stored in this stub: GroupBox always puts its caption at the top, whereas
        /// DevExpress places the caption where this says.
        /// </summary>
        public Locations CaptionLocation { get; set; }
    }

    /// <summary>One side of a SplitContainerControl: a panel filling the split side, whose MinSize is the side's least width.</summary>
    public class SplitGroupPanel : Panel
    {
        private readonly SplitContainer m_owner;
        private readonly bool m_first;
        internal SplitGroupPanel(SplitContainer owner, bool first) { m_owner = owner; m_first = first; Dock = DockStyle.Fill; }
        public int MinSize
        {
            get { return m_first ? m_owner.Panel1MinSize : m_owner.Panel2MinSize; }
            set { if (m_first) m_owner.Panel1MinSize = value; else m_owner.Panel2MinSize = value; }
        }
    }

    public class SplitContainerControl : SplitContainer
    {
        private SplitFixedPanel m_fixed = SplitFixedPanel.Panel1;
        public SplitContainerControl()
        {
            AppearanceCaption = new AppearanceObject();
            Panel1 = new SplitGroupPanel(this, true); Panel2 = new SplitGroupPanel(this, false);
            base.Panel1.Controls.Add(Panel1); base.Panel2.Controls.Add(Panel2);
        }
        public new SplitGroupPanel Panel1 { get; private set; }
        public new SplitGroupPanel Panel2 { get; private set; }
        public AppearanceObject AppearanceCaption { get; private set; }
        public Locations CaptionLocation { get; set; }
        public Image CaptionImage { get; set; }
        public GroupElementLocation CaptionImageLocation { get; set; }
        public int SplitterPosition { get { return SplitterDistance; } set { if (value > 0) SplitterDistance = value; } }
        public new SplitFixedPanel FixedPanel
        {
            get { return m_fixed; }
            set { m_fixed = value; base.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; }
        }
        /// <summary>
        /// This and the other caption settings above are only stored here and no caption bar is
        /// drawn, whereas DevExpress draws the caption when ShowCaption is true.
        /// </summary>
        public bool ShowCaption { get; set; }
    }

    /// <summary>Base of the editors: a control that holds one inner WinForms control filling it.</summary>
    public class BaseControl : Control, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public BaseControl() { SetStyle(ControlStyles.SupportsTransparentBackColor, true); }
        private ToolTipController m_controller;
        private string m_toolTip;

        public IStyleController StyleController { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public virtual ToolTipController ToolTipController { get { return m_controller; } set { m_controller = value; ApplyToolTip(); } }
        public virtual string ToolTip { get { return m_toolTip; } set { m_toolTip = value; ApplyToolTip(); } }
        protected virtual Control InnerControl { get { return null; } }
        private void ApplyToolTip()
        {
            if (m_controller == null || m_toolTip == null) return;
            m_controller.SetToolTip(this, m_toolTip);
            if (InnerControl != null) m_controller.SetToolTip(InnerControl, m_toolTip);
        }
    }

    /// <summary>An editor of one value (EditValue) whose settings live in Properties.</summary>
    public abstract class BaseEdit : BaseControl
    {
        private readonly RepositoryItem m_props;

        protected BaseEdit(RepositoryItem props, Control inner)
        {
            m_props = props;
            Inner = inner;
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            inner.GotFocus += delegate { OnGotFocus(EventArgs.Empty); };
            inner.LostFocus += delegate { OnLostFocus(EventArgs.Empty); };
            inner.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
            inner.KeyPress += delegate(object s, KeyPressEventArgs e) { OnKeyPress(e); };
            inner.KeyUp += delegate(object s, KeyEventArgs e) { OnKeyUp(e); };
            inner.Click += delegate { OnClick(EventArgs.Empty); };
            inner.DoubleClick += delegate { OnDoubleClick(EventArgs.Empty); };
            inner.MouseDown += delegate(object s, MouseEventArgs e) { OnMouseDown(e); };
            inner.MouseUp += delegate(object s, MouseEventArgs e) { OnMouseUp(e); };
            props.PropertiesChanged += delegate { ApplyProperties(); };
            Size = new Size(100, 20);
        }

        protected Control Inner { get; private set; }
        protected override Control InnerControl { get { return Inner; } }
        internal RepositoryItem Properties { get { return m_props; } }
        public abstract object EditValue { get; set; }
        public event EventHandler EditValueChanged;

        protected virtual void OnEditValueChanged()
        {
            if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
            m_props.RaiseEditValueChanged(this);
        }

        protected virtual void ApplyProperties()
        {
            m_props.Appearance.ApplyTo(Inner);
            TabStop = Inner.TabStop = m_props.AllowFocused;
        }

        protected override void OnLeave(EventArgs e) { base.OnLeave(e); m_props.RaiseLeave(this); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); ApplyProperties(); }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Inner.Enabled = Enabled; }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); Inner.Font = Font; }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (!Inner.Focused) Inner.Focus(); }
    }

    public class TextEdit : BaseEdit
    {
        private string m_lastGood = string.Empty;
        private bool m_setting;

        public TextEdit() : this(new RepositoryItemTextEdit(), new TextBox()) { }
        internal TextEdit(RepositoryItemTextEdit props) : this(props, new TextBox()) { }
        protected TextEdit(RepositoryItemTextEdit props, TextBox box) : base(props, box)
        {
            box.TextChanged += delegate { OnBoxTextChanged(); };
            box.Validating += delegate(object s, CancelEventArgs e) { OnBoxValidating(); };
            ApplyProperties();
        }

        protected TextBox MaskBox { get { return (TextBox)Inner; } }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }
        public override string Text { get { return MaskBox.Text; } set { MaskBox.Text = value ?? string.Empty; } }
        /// <summary>
        /// EditValue here is always the box's text, so a number assigned to it comes back as a
        /// string; DevExpress keeps the object that was assigned.
        /// </summary>
        public override object EditValue { get { return MaskBox.Text; } set { MaskBox.Text = value == null ? string.Empty : value.ToString(); } }

        private void OnBoxTextChanged()
        {
            if (m_setting) return;
            string text = MaskBox.Text;
            bool numeric = Properties.Mask.MaskType == Mask.MaskType.Numeric;
            if (numeric && !Properties.Mask.Accepts(text))
            {
                m_setting = true; MaskBox.Text = m_lastGood; MaskBox.SelectionStart = m_lastGood.Length; m_setting = false;
                return;
            }
            m_lastGood = text;
            OnTextChanged(EventArgs.Empty);
            OnEditValueChanged();
        }

        private void OnBoxValidating()
        {
            // A text the regular-expression mask refuses is taken back when the editor is left.
            if (!Properties.Mask.Accepts(MaskBox.Text)) MaskBox.Text = string.Empty;
        }


        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            MaskBox.ReadOnly = Properties.ReadOnly;
            // A MaxLength of 0 becomes the TextBox default of 32767 characters here, whereas in
            // DevExpress 0 means no limit.
            MaskBox.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            if (Properties.Appearance.Options.UseTextOptions)
                MaskBox.TextAlign = Properties.Appearance.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : Properties.Appearance.TextOptions.HAlignment == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() : this(new RepositoryItemMemoEdit()) { }
        internal MemoEdit(RepositoryItemMemoEdit props) : base(props, new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical }) { }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
        public bool UseOptimizedRendering { get; set; }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var p = base.Properties as RepositoryItemMemoEdit;
            if (p == null) return;
            MaskBox.ScrollBars = p.ScrollBars; MaskBox.WordWrap = p.WordWrap;
        }
    }

    /// <summary>A text box with buttons at its side; a press raises ButtonClick.</summary>
    public class ButtonEdit : TextEdit
    {
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Padding = Padding.Empty, Margin = Padding.Empty };

        public ButtonEdit() : this(new RepositoryItemButtonEdit()) { }
        protected internal ButtonEdit(RepositoryItemButtonEdit props) : base(props, new TextBox())
        {
            Controls.Add(m_buttons);
            m_buttons.SendToBack();
            ApplyProperties();
        }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Raises ButtonClick as a press of the given button.</summary>
        private void PerformClick(EditorButton button)
        {
            if (ButtonClick != null) ButtonClick(this, new ButtonPressedEventArgs(button));
            Properties.RaiseButtonClick(this, button);
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var p = base.Properties as RepositoryItemButtonEdit;
            if (p == null || m_buttons == null) return;
            MaskBox.ReadOnly = p.ReadOnly || p.TextEditStyle != TextEditStyles.Standard;
            MaskBox.Visible = p.TextEditStyle != TextEditStyles.HideTextEditor;
            m_buttons.Controls.Clear();
            foreach (EditorButton eb in p.Buttons)
            {
                if (!eb.Visible) continue;
                EditorButton pressed = eb;
                var b = new Button { Text = eb.Caption ?? (eb.Kind == ButtonPredefines.Combo ? "v" : "..."), Image = eb.Image, Enabled = eb.Enabled, Width = eb.Width > 0 ? eb.Width : 24, Height = 20, Margin = Padding.Empty, Tag = eb };
                b.Click += delegate { PerformClick(pressed); };
                m_buttons.Controls.Add(b);
            }
        }
    }

    public class ComboBoxEdit : BaseEdit
    {
        private bool m_filling;
        private bool m_itemsDirty = true;
        public ComboBoxEdit() : this(new RepositoryItemComboBox()) { }
        protected internal ComboBoxEdit(RepositoryItemComboBox props) : base(props, new ComboBox())
        {
            // The items are copied into the list box when they are next needed, not on every single change.
            props.Items.CollectionChanged += delegate { m_itemsDirty = true; };
            Box.DropDown += delegate { SyncItems(); };
            Box.DrawMode = DrawMode.Normal;
            Box.SelectedIndexChanged += delegate
            {
                if (m_filling) return;
                OnSelectedIndexChanged(EventArgs.Empty);
                OnEditValueChanged();
            };
            Box.TextChanged += delegate { if (!m_filling) OnTextChanged(EventArgs.Empty); };
            ApplyProperties();
        }

        protected ComboBox Box { get { return (ComboBox)Inner; } }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        public int SelectedIndex { get { SyncItems(); return Box.SelectedIndex; } set { SyncItems(); Box.SelectedIndex = value; } }
        public object SelectedItem { get { SyncItems(); return Box.SelectedItem; } set { SyncItems(); Box.SelectedItem = value; } }
        public override string Text { get { return Box.Text; } set { Box.Text = value; } }
        public override object EditValue
        {
            get { SyncItems(); return Box.SelectedItem ?? (Box.Text.Length > 0 ? Box.Text : null); }
            set
            {
                SyncItems();
                int i = value == null ? -1 : Box.Items.IndexOf(value);
                if (i >= 0 || value == null) Box.SelectedIndex = i;
                else { Box.SelectedIndex = -1; Box.Text = value.ToString(); OnEditValueChanged(); }
            }
        }
        public event EventHandler SelectedIndexChanged;
        public event ListBoxDrawItemEventHandler DrawItem;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var p = base.Properties as RepositoryItemComboBox;
            if (p == null) return;
            Box.DropDownStyle = p.TextEditStyle == TextEditStyles.Standard && !p.ReadOnly ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            Box.MaxDropDownItems = Math.Max(1, p.DropDownRows);
        }

        /// <summary>Copies Properties.Items into the list box if they changed, keeping the selected item when it is still there.</summary>
        private void SyncItems()
        {
            if (!m_itemsDirty) return;
            m_itemsDirty = false;
            var p = Properties;
            object selected = Box.SelectedItem;
            string text = Box.Text;
            m_filling = true;
            Box.BeginUpdate();
            Box.Items.Clear();
            foreach (object o in p.Items) Box.Items.Add(o);
            Box.EndUpdate();
            int i = selected == null ? -1 : Box.Items.IndexOf(selected);
            if (i >= 0) Box.SelectedIndex = i;
            else if (Box.DropDownStyle == ComboBoxStyle.DropDown) Box.Text = text;
            m_filling = false;
            if (i < 0 && selected != null) { OnSelectedIndexChanged(EventArgs.Empty); OnEditValueChanged(); }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SyncItems();
            if (DrawItem != null)
            {
                Box.DrawMode = DrawMode.OwnerDrawFixed;
                Box.DrawItem += delegate(object s, DrawItemEventArgs de)
                {
                    if (de.Index < 0) return;
                    var le = new ListBoxDrawItemEventArgs(de.Graphics, de.Font, de.Bounds, de.Index, Box.Items[de.Index], de.State);
                    DrawItem(this, le);
                    // The item is drawn with the appearance the handler chose.
                    le.DrawBackground();
                    TextRenderer.DrawText(de.Graphics, Box.GetItemText(Box.Items[de.Index]), le.Appearance.Font ?? de.Font, de.Bounds, le.Appearance.Options.UseForeColor ? le.Appearance.ForeColor : de.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                };
            }
        }
    }

    /// <summary>A drop-down whose items carry check boxes; the text lists the checked items.</summary>
    public class CheckedComboBoxEdit : BaseEdit
    {
        private readonly CheckedListBox m_list = new CheckedListBox { CheckOnClick = true, IntegralHeight = false };
        private readonly ToolStripDropDown m_drop = new ToolStripDropDown();

        public CheckedComboBoxEdit() : base(new RepositoryItemCheckedComboBoxEdit(), new TextBox { ReadOnly = true })
        {
            var host = new ToolStripControlHost(m_list) { AutoSize = false, Size = new Size(200, 150) };
            m_drop.Items.Add(host);
            Inner.Click += delegate { ShowPopup(); };
            m_list.ItemCheck += delegate(object s, ItemCheckEventArgs e)
            {
                ((CheckedListBoxItem)m_list.Items[e.Index]).CheckState = e.NewValue;
                BeginInvokeIfPossible(UpdateText);
            };
        }
        public new RepositoryItemCheckedComboBoxEdit Properties { get { return (RepositoryItemCheckedComboBoxEdit)base.Properties; } }
        public override object EditValue
        {
            get { return Inner.Text; }
            set
            {
                var wanted = new HashSet<string>((value == null ? string.Empty : value.ToString()).Split(Properties.SeparatorChar));
                foreach (CheckedListBoxItem it in Properties.Items)
                    it.CheckState = wanted.Contains(it.Value == null ? string.Empty : it.Value.ToString().Trim()) ? CheckState.Checked : CheckState.Unchecked;
                UpdateText();
            }
        }
        private void ShowPopup()
        {
            m_list.Items.Clear();
            foreach (CheckedListBoxItem it in Properties.Items) m_list.Items.Add(it, it.CheckState == CheckState.Checked);
            m_drop.Show(this, new Point(0, Height));
        }
        private void UpdateText()
        {
            var parts = new List<string>();
            foreach (CheckedListBoxItem it in Properties.Items) if (it.CheckState == CheckState.Checked) parts.Add(it.ToString());
            Inner.Text = string.Join(Properties.SeparatorChar + " ", parts.ToArray());
            OnEditValueChanged();
        }
        private void BeginInvokeIfPossible(Action a) { if (IsHandleCreated) BeginInvoke(a); else a(); }
    }

    public class CheckEdit : BaseEdit
    {
        private bool m_setting;
        public CheckEdit() : this(new RepositoryItemCheckEdit()) { Properties.Caption = "Check"; }
        internal CheckEdit(RepositoryItemCheckEdit props) : base(props, new CheckBox())
        {
            Box.CheckedChanged += delegate
            {
                if (m_setting) return;
                OnCheckedChanged();
            };
            ApplyProperties();
        }
        protected CheckBox Box { get { return (CheckBox)Inner; } }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        public bool Checked { get { return Box.Checked; } set { Box.Checked = value; } }
        /// <summary>Sets the state without raising the change events.</summary>
        internal void SetCheckedQuietly(bool value) { m_setting = true; Box.Checked = value; m_setting = false; }
        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }
        public override object EditValue
        {
            get { return Box.Checked; }
            set { Box.Checked = value is bool && (bool)value; }
        }
        public event EventHandler CheckedChanged;
        private void OnCheckedChanged()
        {
            if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            Properties.RaiseCheckedChanged(this);
            OnEditValueChanged();
        }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var p = base.Properties as RepositoryItemCheckEdit;
            if (p == null) return;
            Box.Text = p.Caption;
            Box.AutoCheck = !p.ReadOnly;
            Box.CheckAlign = p.GlyphAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
        }
    }

    public class PictureEdit : BaseEdit
    {
        private object m_value;
        public PictureEdit() : this(new RepositoryItemPictureEdit()) { }
        internal PictureEdit(RepositoryItemPictureEdit props) : base(props, new PictureBox()) { ApplyProperties(); }
        protected PictureBox Box { get { return (PictureBox)Inner; } }
        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }
        public Image Image { get { return Box.Image; } set { m_value = value; Box.Image = value; OnEditValueChanged(); } }
        /// <summary>The picture as an Image, or as its bytes when Properties.PictureStoreMode is ByteArray.</summary>
        public override object EditValue
        {
            get
            {
                if (Properties.PictureStoreMode == PictureStoreMode.ByteArray && m_value is Image)
                    using (var ms = new MemoryStream()) { ((Image)m_value).Save(ms, System.Drawing.Imaging.ImageFormat.Png); return ms.ToArray(); }
                return m_value;
            }
            set
            {
                m_value = value;
                var bytes = value as byte[];
                Box.Image = bytes != null && bytes.Length > 0 ? Image.FromStream(new MemoryStream(bytes)) : value as Image;
                OnEditValueChanged();
            }
        }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var p = base.Properties as RepositoryItemPictureEdit;
            if (p == null) return;
            switch (p.SizeMode)
            {
                case PictureSizeMode.Stretch: Box.SizeMode = PictureBoxSizeMode.StretchImage; break;
                default: Box.SizeMode = PictureBoxSizeMode.Zoom; break;
            }
        }
    }

    /// <summary>A progress bar; with ShowTitle a caption beside it shows the percentage, the value or the CustomDisplayText.</summary>
    public class ProgressBarControl : BaseEdit
    {
        private readonly Label m_title = new Label { Dock = DockStyle.Right, AutoSize = true, TextAlign = ContentAlignment.MiddleCenter, Visible = false };
        public ProgressBarControl() : this(new RepositoryItemProgressBar()) { }
        protected internal ProgressBarControl(RepositoryItemProgressBar props) : base(props, new ProgressBar())
        {
            Controls.Add(m_title);
            m_title.SendToBack();
            ApplyProperties();
        }
        protected ProgressBar Bar { get { return (ProgressBar)Inner; } }
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }
        public int Position
        {
            get { return Bar.Value; }
            set
            {
                int v = Math.Max(Bar.Minimum, Math.Min(Bar.Maximum, value));
                if (v == Bar.Value) return;
                Bar.Value = v;
                m_title.Text = Properties.DisplayTextFor(this, v);
                if (PositionChanged != null) PositionChanged(this, EventArgs.Empty);
                OnEditValueChanged();
            }
        }
        public override object EditValue { get { return Position; } set { Position = value == null ? 0 : Convert.ToInt32(value); } }
        public event EventHandler PositionChanged;
        public event CustomDisplayTextEventHandler CustomDisplayText { add { Properties.CustomDisplayText += value; } remove { Properties.CustomDisplayText -= value; } }
        public void PerformStep() { Position = Position + Properties.Step; }
        public void Increment(int value) { Position = Position + value; }
        public void Decrement(int value) { Position = Position - value; }
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var p = base.Properties as RepositoryItemProgressBar;
            if (p == null) return;
            Bar.Minimum = Math.Min(p.Minimum, p.Maximum); Bar.Maximum = p.Maximum; Bar.Step = p.Step;
            Bar.Style = p.ProgressViewStyle == ProgressViewStyle.Broken ? ProgressBarStyle.Blocks : ProgressBarStyle.Continuous;
            if (m_title != null) { m_title.Visible = p.ShowTitle; m_title.Text = p.DisplayTextFor(this, Bar.Value); }
        }
    }

    public class ZoomTrackBarControl : BaseEdit
    {
        public ZoomTrackBarControl() : this(new RepositoryItemZoomTrackBar()) { }
        internal ZoomTrackBarControl(RepositoryItemZoomTrackBar props) : base(props, new TrackBar { TickStyle = TickStyle.None, AutoSize = false })
        {
            Bar.ValueChanged += delegate { if (ValueChanged != null) ValueChanged(this, EventArgs.Empty); OnEditValueChanged(); };
            ApplyProperties();
        }
        protected TrackBar Bar { get { return (TrackBar)Inner; } }
        public new RepositoryItemZoomTrackBar Properties { get { return (RepositoryItemZoomTrackBar)base.Properties; } }
        public int Value { get { return Bar.Value; } set { Bar.Value = Math.Max(Bar.Minimum, Math.Min(Bar.Maximum, value)); } }
        public override object EditValue { get { return Value; } set { Value = value == null ? 0 : Convert.ToInt32(value); } }
        public event EventHandler ValueChanged;
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var p = base.Properties as RepositoryItemZoomTrackBar;
            if (p == null) return;
            Bar.Minimum = Math.Min(p.Minimum, p.Maximum); Bar.Maximum = p.Maximum;
            Bar.Orientation = p.Orientation;
        }
    }

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        private readonly DrawItemState m_state;
        internal ListBoxDrawItemEventArgs(Graphics g, Font font, Rectangle bounds, int index, object item, DrawItemState state)
        { Graphics = g; Bounds = bounds; Item = item; m_state = state; Appearance = new AppearanceObject(); Appearance.Font = font; }
        internal Graphics Graphics { get; private set; }
        internal Rectangle Bounds { get; private set; }
        public object Item { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        internal void DrawBackground()
        {
            Color c = (m_state & DrawItemState.Selected) != 0 ? SystemColors.Highlight : Appearance.Options.UseBackColor ? Appearance.BackColor : SystemColors.Window;
            using (var b = new SolidBrush(c)) Graphics.FillRectangle(b, Bounds);
        }
    }
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    /// <summary>A list of items: a WinForms ListBox.</summary>
    public class ListBoxControl : ListBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A number editor with spin buttons, on NumericUpDown; no limits unless set.</summary>
    public class SpinEdit : BaseEdit
    {
        public SpinEdit() : this(new RepositoryItemSpinEdit()) { }
        internal SpinEdit(RepositoryItemSpinEdit props) : base(props, new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue })
        {
            Box.ValueChanged += delegate { OnEditValueChanged(); };
            ApplyProperties();
        }
        protected NumericUpDown Box { get { return (NumericUpDown)Inner; } }
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
        public decimal Value { get { return Box.Value; } set { Box.Value = value; } }
        public override object EditValue { get { return Box.Value; } set { Box.Value = value == null ? 0m : Convert.ToDecimal(value); } }
    }
}
