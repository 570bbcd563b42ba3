// Stand-in for DevExpress.Utils, DevExpress.LookAndFeel and DevExpress.Data: appearance settings, tool tips and shared enums.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Holds shared enums, appearance and format settings, and a hint controller built on a
    /// WinForms ToolTip. An AppearanceObject records each colour or font that is set and marks it
    /// in Options, and ApplyTo copies only the marked values onto a control. The controller raises
    /// GetActiveObjectInfo when the mouse hovers and BeforeShow before each hint. Several enums
    /// carry fewer members than the DevExpress ones; for example, VertAlignment in DevExpress also
    /// has Center and Bottom.
    /// </summary>
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top }
    public enum WordWrap { Default, NoWrap }
    public enum Locations { Default, Top, Bottom, Left }
    public enum FormatType { None, Numeric, Custom }
    public enum ToolTipLocation { Default, BottomCenter }
    public enum ToolTipIconType { None, Information }

    /// <summary>Which of an appearance's settings are in force.</summary>
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }

        internal ContentAlignment ToContentAlignment()
        {
            int col = HAlignment == HorzAlignment.Center ? 1 : HAlignment == HorzAlignment.Far ? 2 : 0;
            int row = VAlignment == VertAlignment.Top ? 0 : 1;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }

    /// <summary>Colours, font and text layout of one visual element.</summary>
    public class AppearanceObject
    {
        private Color m_back = Color.Empty, m_fore = Color.Empty;
        private Font m_font;
        internal event EventHandler Changed;

        internal AppearanceObject() { Options = new AppearanceOptions(); TextOptions = new TextOptions(); }

        public Color BackColor { get { return m_back; } set { m_back = value; Options.UseBackColor = true; OnChanged(); } }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get { return m_fore; } set { m_fore = value; Options.UseForeColor = true; OnChanged(); } }
        public Color BorderColor { get; set; }
        public Color ForeColor2 { get; set; }
        public Font Font { get { return m_font; } set { m_font = value; Options.UseFont = true; OnChanged(); } }
        public LinearGradientMode GradientMode { get; set; }
        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }

        protected void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }

        /// <summary>Copies the settings in force onto a WinForms control.</summary>
        internal void ApplyTo(Control c)
        {
            if (c == null) return;
            if (Options.UseBackColor && !m_back.IsEmpty)
            {
                // A control that cannot show a see-through back colour keeps its own.
                try { c.BackColor = m_back; } catch (ArgumentException) { }
            }
            if (Options.UseForeColor && !m_fore.IsEmpty) c.ForeColor = m_fore;
            if (Options.UseFont && m_font != null) c.Font = m_font;
        }

    }

    /// <summary>Display or edit format of a value.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }

        internal string GetDisplayText(object value)
        {
            if (value == null) return string.Empty;
            if (!string.IsNullOrEmpty(FormatString) && value is IFormattable)
                return ((IFormattable)value).ToString(FormatString.Contains("{") ? null : FormatString, null);
            return value.ToString();
        }
    }

    public class ToolTipControlInfo
    {
        /// <summary>
        /// The object argument is dropped in this stub, whereas DevExpress keeps it as the info's
        /// Object.
        /// </summary>
        public ToolTipControlInfo(object obj, string text) { Text = text; }
        internal string Text { get; set; }
        internal string Title { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        internal ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point point)
        { SelectedControl = control; Info = info; ControlMousePosition = point; }
        public Control SelectedControl { get; private set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; private set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        internal ToolTipControllerShowEventArgs() { Show = true; }
        internal string ToolTip { get; set; }
        internal string Title { get; set; }
        internal Control SelectedControl { get; set; }
        internal ToolTipLocation ToolTipLocation { get; set; }
        internal bool Show { get; set; }
    }
    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

    /// <summary>Shows hints over controls through a WinForms ToolTip.</summary>
    public class ToolTipController : Component
    {
        private readonly ToolTip m_tip = new ToolTip();
        private Control m_shownOn;

        public ToolTipController() { Appearance = new AppearanceObject(); AutoPopDelay = 5000; }
        public ToolTipController(IContainer container) : this() { if (container != null) container.Add(this); }

        public AppearanceObject Appearance { get; private set; }
        public int AutoPopDelay { get { return m_tip.AutoPopDelay; } set { m_tip.AutoPopDelay = value; } }
        /// <summary>
        /// CloseOnClick and Rounded are only stored in this stub and change nothing that is shown,
        /// unlike DevExpress, which acts on both.
        /// </summary>
        public DefaultBoolean CloseOnClick { get; set; }
        public bool Rounded { get; set; }
        public bool ShowBeak { get { return m_tip.IsBalloon; } set { m_tip.IsBalloon = value; } }
        public ToolTipLocation ToolTipLocation { get; set; }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public event ToolTipControllerBeforeShowEventHandler BeforeShow;

        public void SetToolTip(Control control, string text) { m_tip.SetToolTip(control, text); }

        /// <summary>Attaches the controller to a control so that hovering asks GetActiveObjectInfo for the hint.</summary>
        internal void AddClientControl(Control control)
        {
            control.MouseHover += delegate
            {
                if (GetActiveObjectInfo == null) return;
                Point p = control.PointToClient(Cursor.Position);
                var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, null, p);
                GetActiveObjectInfo(this, e);
                if (e.Info != null) ShowHint(e.Info.Text, e.Info.Title, control, ToolTipLocation);
            };
            control.MouseLeave += delegate { if (m_shownOn == control) HideHint(); };
        }

        public void ShowHint(string text, Control control, ToolTipLocation location) { ShowHint(text, null, control, location); }
        public void ShowHint(string text, Control control) { ShowHint(text, null, control, ToolTipLocation); }
        public void ShowHint(string text) { ShowHint(text, null, null, ToolTipLocation); }
        /// <summary>
        /// The location argument is ignored in this stub: the hint always opens below the control's
        /// left edge, and with no control nothing shows. DevExpress places the hint by location,
        /// and without a control it shows the hint at the cursor.
        /// </summary>
        public void ShowHint(string text, string title, Control control, ToolTipLocation location)
        {
            var e = new ToolTipControllerShowEventArgs { ToolTip = text, Title = title, SelectedControl = control, ToolTipLocation = location };
            if (BeforeShow != null) BeforeShow(this, e);
            if (!e.Show || control == null) return;
            m_tip.ToolTipTitle = e.Title ?? string.Empty;
            HideHint();
            m_shownOn = control;
            Point at = new Point(0, control.Height);
            m_tip.Show(e.ToolTip ?? string.Empty, control, at, AutoPopDelay);
        }

        public void HideHint() { if (m_shownOn != null) { m_tip.Hide(m_shownOn); m_shownOn = null; } }

        protected override void Dispose(bool disposing) { if (disposing) m_tip.Dispose(); base.Dispose(disposing); }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum TextOrientation { Default, Horizontal }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, Style3D }

    /// <summary>Skin choice of a control; kept as plain settings.</summary>
    public class UserLookAndFeel
    {
        internal UserLookAndFeel() { UseDefaultLookAndFeel = true; }
        public LookAndFeelStyle Style { get; set; }
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }
}

namespace DevExpress.Data
{
    public class SelectionChangedEventArgs : EventArgs
    {
        internal SelectionChangedEventArgs() { }
        internal SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        internal CollectionChangeAction Action { get; private set; }
        public int ControllerRow { get; private set; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
    public enum ColumnSortOrder { None, Ascending }
}
