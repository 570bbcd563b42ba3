// Stand-in for DevExpress.XtraLayout: a layout control that places each item's control (and its caption) at the item's location and size.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization }

    public struct Padding
    {
        internal Padding(int all) : this(all, all, all, all) { }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        /// <summary>
        /// The sides are internal in this stub, so outside code can set them only through the
        /// constructor, while DevExpress exposes them as public properties.
        /// </summary>
        internal int Left { get; set; }
        internal int Right { get; set; }
        internal int Top { get; set; }
        internal int Bottom { get; set; }
        internal int Width { get { return Left + Right; } }
        internal int Height { get { return Top + Bottom; } }
        internal static Padding Empty { get { return new Padding(0); } }
    }
}

namespace DevExpress.Utils
{
    public enum GroupElementLocation { Default, BeforeText, AfterText }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, Custom }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    public class OptionsItemText
    {
        public int TextToControlDistance { get; set; } = 5;
    }

    /// <summary>A part of a layout: a rectangle (Location, Size) inside its group.</summary>
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        private LayoutVisibility m_visibility;
        private string m_text;

        protected BaseLayoutItem()
        {
            AppearanceItemCaption = new AppearanceObject();
            Padding = new Utils.Padding(5);
            Spacing = Utils.Padding.Empty;
            TextVisible = true;
            TextToControlDistance = 5;
        }

        public string Name { get; set; }
        public string Text { get { return m_text; } set { m_text = value; Changed(); } }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; }
        public Locations TextLocation { get; set; }
        public int TextToControlDistance { get; set; }
        public Utils.Padding Padding { get; set; }
        public Utils.Padding Spacing { get; set; }
        public AppearanceObject AppearanceItemCaption { get; private set; }
        public Image Image { get; set; }
        public bool AllowHotTrack { get; set; }
        internal LayoutControlGroup Parent { get; set; }
        internal bool Visible { get { return m_visibility != LayoutVisibility.Never && m_visibility != LayoutVisibility.OnlyInCustomization && (Parent == null || Parent.Visible); } }
        public LayoutVisibility Visibility { get { return m_visibility; } set { m_visibility = value; Changed(); } }

        public virtual LayoutControl Owner { get { return Parent == null ? null : Parent.Owner; } }
        protected void Changed() { var o = Owner; if (o != null) o.UpdateLayout(); }
        public virtual void BeginInit() { }
        public virtual void EndInit() { Changed(); }

        /// <summary>Places this item (and what it holds) in the given rectangle of the layout control.</summary>
        internal abstract void Arrange(Rectangle bounds, bool visible);
    }

    /// <summary>One control of the layout with its caption.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        private Control m_control;
        private Label m_caption;

        public LayoutControlItem() { FillControlToClientArea = true; ControlAlignment = ContentAlignment.TopLeft; }

        public Control Control
        {
            get { return m_control; }
            set { m_control = value; Changed(); }
        }
        /// <summary>
        /// MinSize and MaxSize are kept but Arrange never reads them, so this stub sizes the
        /// control only from its stretched place; DevExpress applies them when SizeConstraintsType
        /// is Custom.
        /// </summary>
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public bool FillControlToClientArea { get; set; }
        private bool m_contentVisible = true;
        /// <summary>False hides the item's control and caption while the item keeps its room.</summary>
        public bool ContentVisible { get { return m_contentVisible; } set { m_contentVisible = value; Changed(); } }
        public void HideToCustomization() { Visibility = LayoutVisibility.Never; var o = Owner; if (o != null && !o.HiddenItems.Contains(this)) o.HiddenItems.Add(this); }
        public ContentAlignment ControlAlignment { get; set; }

        internal override void Arrange(Rectangle r, bool visible)
        {
            visible = visible && Visible && m_contentVisible;
            var owner = Owner;
            r = new Rectangle(r.X + Padding.Left, r.Y + Padding.Top, Math.Max(0, r.Width - Padding.Width), Math.Max(0, r.Height - Padding.Height));
            bool showText = TextVisible && !string.IsNullOrEmpty(Text) && visible;
            Rectangle controlArea = r;
            if (showText)
            {
                if (m_caption == null && owner != null) { m_caption = new Label { AutoSize = false, AutoEllipsis = true, BackColor = Color.Transparent }; owner.Controls.Add(m_caption); }
                m_caption.Text = Text;
                AppearanceItemCaption.ApplyTo(m_caption);
                Size ts = TextSize.Width > 0 || TextSize.Height > 0 ? TextSize : TextRenderer.MeasureText(Text, m_caption.Font);
                int gap = TextToControlDistance;
                switch (TextLocation)
                {
                    case Locations.Top:
                        m_caption.Bounds = new Rectangle(r.X, r.Y, r.Width, ts.Height);
                        controlArea = new Rectangle(r.X, r.Y + ts.Height + gap, r.Width, Math.Max(0, r.Height - ts.Height - gap)); break;
                    case Locations.Bottom:
                        m_caption.Bounds = new Rectangle(r.X, r.Bottom - ts.Height, r.Width, ts.Height);
                        controlArea = new Rectangle(r.X, r.Y, r.Width, Math.Max(0, r.Height - ts.Height - gap)); break;
                    default:
                        m_caption.Bounds = new Rectangle(r.X, r.Y, ts.Width, Math.Min(r.Height, Math.Max(ts.Height, 20)));
                        controlArea = new Rectangle(r.X + ts.Width + gap, r.Y, Math.Max(0, r.Width - ts.Width - gap), r.Height); break;
                }
                m_caption.TextAlign = AppearanceItemCaption.Options.UseTextOptions ? AppearanceItemCaption.TextOptions.ToContentAlignment() : ContentAlignment.MiddleLeft;
                m_caption.Visible = true;
            }
            else if (m_caption != null) m_caption.Visible = false;

            if (m_control == null) return;
            if (owner != null && m_control.Parent != owner) owner.Controls.Add(m_control);
            if (!FillControlToClientArea)
            {
                Size s = m_control.Size;
                int x = controlArea.X, y = controlArea.Y;
                string a = ControlAlignment.ToString();
                if (a.EndsWith("Center")) x += (controlArea.Width - s.Width) / 2; else if (a.EndsWith("Right")) x += controlArea.Width - s.Width;
                if (a.StartsWith("Middle")) y += (controlArea.Height - s.Height) / 2; else if (a.StartsWith("Bottom")) y += controlArea.Height - s.Height;
                m_control.Location = new Point(x, y);
            }
            else m_control.Bounds = controlArea;
            m_control.Visible = visible;
        }
    }

    /// <summary>Blank room in the layout.</summary>
    public class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem() { TextVisible = false; }
        internal override void Arrange(Rectangle bounds, bool visible) { }
    }

    /// <summary>A bar between items; kept in place.</summary>
    public class SplitterItem : BaseLayoutItem
    {
        /// <summary>
        /// The empty body leaves this stub's splitter inert and undrawn, while in DevExpress a
        /// SplitterItem is a bar users drag to resize the items beside it.
        /// </summary>
        internal override void Arrange(Rectangle bounds, bool visible) { }
    }

    public class LayoutGroupItemCollection : List<BaseLayoutItem>
    {
        private readonly LayoutControlGroup m_group;
        internal LayoutGroupItemCollection(LayoutControlGroup group) { m_group = group; }
        public void AddRange(BaseLayoutItem[] items) { foreach (BaseLayoutItem i in items) { i.Parent = m_group; base.Add(i); } m_group.ItemsChanged(); }
    }

    /// <summary>A group of items, its items placed relative to its own area.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        internal LayoutControl m_owner;
        private GroupBox m_border;

        public LayoutControlGroup()
        {
            Items = new LayoutGroupItemCollection(this);
            GroupBordersVisible = true;
            Padding = new Utils.Padding(0);
            OptionsItemText = new OptionsItemText();
            Expanded = true;
        }

        public LayoutGroupItemCollection Items { get; private set; }
        public bool GroupBordersVisible { get; set; }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        /// <summary>Takes an item out of the layout (to the customization list); RestoreFromCustomization puts it back.</summary>
        public void HideToCustomization() { Visibility = LayoutVisibility.Never; var o = Owner; if (o != null && !o.HiddenItems.Contains(this)) o.HiddenItems.Add(this); }
        public void RestoreFromCustomization() { Visibility = LayoutVisibility.Always; var o = Owner; if (o != null) o.HiddenItems.Remove(this); }
        /// <summary>
        /// When false, this stub only hides the group's items and keeps the group's full room,
        /// whereas DevExpress shrinks a collapsed group down to its caption.
        /// </summary>
        public bool Expanded { get; set; }
        public bool ExpandButtonVisible { get; set; }
        public GroupElementLocation ExpandButtonLocation { get; set; }
        public OptionsItemText OptionsItemText { get; private set; }
        public override LayoutControl Owner { get { return m_owner ?? (Parent == null ? null : Parent.Owner); } }

        internal void ItemsChanged() { Changed(); }

        internal override void Arrange(Rectangle bounds, bool visible)
        {
            visible = visible && Visible;
            Rectangle client = bounds;
            bool border = GroupBordersVisible && Parent != null;
            if (border)
            {
                if (m_border == null && Owner != null) { m_border = new GroupBox(); Owner.Controls.Add(m_border); m_border.SendToBack(); }
                m_border.Text = Text; m_border.Bounds = bounds; m_border.Visible = visible;
                client = new Rectangle(bounds.X + 4, bounds.Y + 20, Math.Max(0, bounds.Width - 8), Math.Max(0, bounds.Height - 24));
            }
            client = new Rectangle(client.X + Padding.Left, client.Y + Padding.Top, Math.Max(0, client.Width - Padding.Width), Math.Max(0, client.Height - Padding.Height));
            ArrangeItems(client, visible && Expanded);
        }

        /// <summary>Places the items inside the client rectangle, stretching their designed places to its size.</summary>
        internal void ArrangeItems(Rectangle client, bool visible)
        {
            // This stub stretches every item by the ratio of the client size to the items'
            // designed extent, unlike DevExpress, which sizes items from their own size rules; for
            // example, if the items reach x = 200 and the client is 400 wide, sx = 2, so an item
            // at X 50 with width 100 spans 100 to 300.
            int designW = 0, designH = 0;
            foreach (BaseLayoutItem i in Items) { designW = Math.Max(designW, i.Location.X + i.Size.Width); designH = Math.Max(designH, i.Location.Y + i.Size.Height); }
            double sx = designW > 0 && client.Width > 0 ? (double)client.Width / designW : 1;
            double sy = designH > 0 && client.Height > 0 ? (double)client.Height / designH : 1;
            foreach (BaseLayoutItem i in Items)
            {
                int x = (int)Math.Round(i.Location.X * sx), y = (int)Math.Round(i.Location.Y * sy);
                int r = (int)Math.Round((i.Location.X + i.Size.Width) * sx), b = (int)Math.Round((i.Location.Y + i.Size.Height) * sy);
                i.Arrange(new Rectangle(client.X + x, client.Y + y, r - x, b - y), visible);
            }
        }
    }


    /// <summary>A panel whose Root group places every item's control at the item's place, scaled to the panel's size.</summary>
    public class LayoutControlOptionsView
    {
        public bool UseDefaultDragAndDropRendering { get; set; } = true;
    }

    public class LayoutControl : Panel, ISupportInitialize, XtraEditors.IStyleController
    {
        private LayoutControlGroup m_root;
        private int m_suspend;
        private bool m_arranging;

        public LayoutControl()
        {
            Root = new LayoutControlGroup { Name = "Root", GroupBordersVisible = false };
            OptionsCustomizationForm = new OptionsCustomizationForm();
            OptionsItemText = new OptionsItemText();
            AllowCustomizationMenu = true;
        }

        public LayoutControlGroup Root
        {
            get { return m_root; }
            set { if (m_root != null) m_root.m_owner = null; m_root = value; if (value != null) value.m_owner = this; UpdateLayout(); }
        }
        public bool AllowCustomizationMenu { get; set; }
        public OptionsCustomizationForm OptionsCustomizationForm { get; private set; }
        internal OptionsItemText OptionsItemText { get; private set; }
        public LayoutControlOptionsView OptionsView { get; } = new LayoutControlOptionsView();
        internal List<BaseLayoutItem> HiddenItems { get; } = new List<BaseLayoutItem>();

        public void BeginInit() { m_suspend++; }
        public void EndInit() { m_suspend = Math.Max(0, m_suspend - 1); UpdateLayout(); }
        /// <summary>
        /// BestFit here only re-runs the layout, while DevExpress also resizes items to fit their
        /// contents.
        /// </summary>
        public void BestFit() { UpdateLayout(); }

        /// <summary>Places every item again.</summary>
        internal void UpdateLayout()
        {
            if (m_suspend > 0 || m_root == null || m_arranging) return;
            m_arranging = true;
            try
            {
                SuspendLayout();
                Rectangle client = new Rectangle(m_root.Location, ClientSize.Width > 0 ? ClientSize : m_root.Size);
                client = new Rectangle(client.X + m_root.Padding.Left, client.Y + m_root.Padding.Top, Math.Max(0, client.Width - m_root.Padding.Width - m_root.Location.X), Math.Max(0, client.Height - m_root.Padding.Height - m_root.Location.Y));
                m_root.ArrangeItems(client, true);
                ResumeLayout(false);
            }
            finally { m_arranging = false; }
        }

        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); UpdateLayout(); }
        protected override void OnResize(EventArgs e) { base.OnResize(e); UpdateLayout(); }
    }
}
