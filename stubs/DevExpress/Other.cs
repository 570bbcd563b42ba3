// Stand-in for DevExpress.XtraTab, DevExpress.XtraVerticalGrid and DevExpress.XtraWaitForm: tab pages, a vertical (caption | editor) grid and a wait panel.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }
    }
}

namespace DevExpress.XtraVerticalGrid
{
    public enum LayoutViewStyle { BandsView, SingleRecordView }

    /// <summary>Rows of caption and editor, one above the other.</summary>
    public class VGridControl : Panel, ISupportInitialize
    {
        private readonly TableLayoutPanel m_table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
        private int m_init;

        public VGridControl()
        {
            Rows = new VGridRows(this);
            RepositoryItems = new RepositoryItemCollection();
            AutoScroll = true;
            m_table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40));
            m_table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60));
            Controls.Add(m_table);
        }

        public VGridRows Rows { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        /// <summary>
        /// Stored but never read: Build always lays rows out as caption and editor pairs. The real
        /// VGridControl changes its layout by this style.
        /// </summary>
        public LayoutViewStyle LayoutStyle { get; set; }
        public event Events.CellValueChangedEventHandler CellValueChanged;
        internal event Events.CellValueChangedEventHandler CellValueChanging;

        public void BeginInit() { m_init++; }
        public void EndInit() { if (m_init > 0) m_init--; Build(); }

        internal void RaiseChanging(BaseRow row, object value) { if (CellValueChanging != null) CellValueChanging(this, new Events.CellValueChangedEventArgs(row, value)); }
        internal void RaiseChanged(BaseRow row, object value) { if (CellValueChanged != null) CellValueChanged(this, new Events.CellValueChangedEventArgs(row, value)); }

        /// <summary>Lays the rows out again: a category as a header, an editor row as its caption and editor.</summary>
        internal void Build()
        {
            if (m_init > 0) return;
            m_table.SuspendLayout();
            m_table.Controls.Clear();
            m_table.RowStyles.Clear();
            m_table.RowCount = 0;
            foreach (BaseRow r in Rows) Add(r, 0);
            m_table.ResumeLayout();
        }

        private void Add(BaseRow row, int depth)
        {
            if (!row.Visible) return;
            int i = m_table.RowCount++;
            m_table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            var caption = new Label { Text = row.Properties.Caption, AutoSize = true, Margin = new System.Windows.Forms.Padding(3 + depth * 12, 6, 3, 3) };
            if (row is CategoryRow)
            {
                caption.Font = new Font(Font, FontStyle.Bold);
                m_table.Controls.Add(caption, 0, i);
                m_table.SetColumnSpan(caption, 2);
            }
            else
            {
                m_table.Controls.Add(caption, 0, i);
                // This stub creates a live editor control for every editor row on every Build. The
                // real grid paints its cells and opens an in-place editor only for the cell being
                // edited.
                BaseEdit editor = row.CreateEditor();
                editor.Dock = DockStyle.Fill;
                if (editor is PictureEdit) editor.Height = 80;
                m_table.Controls.Add(editor, 1, i);
            }
            // Child rows are always laid out, whatever their Expanded value. In the real grid, a
            // collapsed row hides its children.
            foreach (BaseRow child in row.ChildRows) Add(child, depth + 1);
        }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        private object m_value;
        internal BaseRow Row { get; set; }
        public string Caption { get; set; }
        public RepositoryItem RowEdit { get; set; }
        internal bool ReadOnly { get; set; }
        /// <summary>The row's value; setting it shows it in the row's editor.</summary>
        public object Value
        {
            get { return m_value; }
            set { m_value = value; if (Row != null) Row.ShowValue(); }
        }
        internal void SetFromEditor(object value) { m_value = value; }
    }

    public abstract class BaseRow : Component
    {
        private BaseEdit m_editor;
        private bool m_showing;

        protected BaseRow() { Properties = new RowProperties { Row = this }; ChildRows = new VGridRows(null); Visible = true; Expanded = true; }
        public string Name { get; set; }
        public RowProperties Properties { get; private set; }
        public VGridRows ChildRows { get; private set; }
        internal bool Visible { get; set; }
        internal bool Expanded { get; set; }
        internal VGridControl Grid { get; set; }

        internal BaseEdit CreateEditor()
        {
            m_editor = Properties.RowEdit != null ? Properties.RowEdit.CreateEditor() : new TextEdit();
            m_editor.Enabled = !Properties.ReadOnly;
            ShowValue();
            m_editor.EditValueChanged += delegate
            {
                if (m_showing) return;
                object v = m_editor.EditValue;
                if (Grid != null) Grid.RaiseChanging(this, v);
                Properties.SetFromEditor(v);
                if (Grid != null) Grid.RaiseChanged(this, v);
            };
            return m_editor;
        }

        internal void ShowValue()
        {
            if (m_editor == null) return;
            m_showing = true;
            try { m_editor.EditValue = Properties.Value; }
            finally { m_showing = false; }
        }
    }

    public class EditorRow : BaseRow
    {
        public EditorRow() { }
    }

    public class CategoryRow : BaseRow
    {
        public CategoryRow() { }
    }

    public class VGridRows : List<BaseRow>
    {
        private readonly VGridControl m_grid;
        internal VGridRows(VGridControl grid) { m_grid = grid; }

        /// <summary>The row of that name, searched through the child rows too.</summary>
        public BaseRow this[string name] { get { return Find(this, name); } }

        private static BaseRow Find(IEnumerable<BaseRow> rows, string name)
        {
            foreach (BaseRow r in rows)
            {
                if (r.Name == name) return r;
                BaseRow c = Find(r.ChildRows, name);
                if (c != null) return c;
            }
            return null;
        }

        public void AddRange(BaseRow[] rows) { foreach (BaseRow r in rows) { base.Add(r); Attach(r); } if (m_grid != null) m_grid.Build(); }
        private void Attach(BaseRow row)
        {
            if (m_grid == null) return;
            row.Grid = m_grid;
            foreach (BaseRow c in row.ChildRows) Attach(c);
        }
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public class CellValueChangedEventArgs : EventArgs
    {
        internal CellValueChangedEventArgs(BaseRow row, object value) { Row = row; Value = value; }
        public BaseRow Row { get; private set; }
        internal object Value { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}

namespace DevExpress.XtraWaitForm
{
    /// <summary>A turning-wait panel: a marquee bar with a caption and a description.</summary>
    public class ProgressPanel : Control
    {
        private readonly ProgressBar m_bar = new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Left, Width = 40 };
        private readonly Label m_caption = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly Label m_description = new Label { Dock = DockStyle.Top, AutoSize = true };

        public ProgressPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Appearance = new AppearanceObject(); AppearanceCaption = new AppearanceObject(); AppearanceDescription = new AppearanceObject();
            Controls.Add(m_description); Controls.Add(m_caption); Controls.Add(m_bar);
            Appearance.Changed += delegate { Appearance.ApplyTo(this); };
            AppearanceCaption.Changed += delegate { AppearanceCaption.ApplyTo(m_caption); };
            AppearanceDescription.Changed += delegate { AppearanceDescription.ApplyTo(m_description); };
            Caption = "Please Wait"; Description = "Loading ...";
        }
        public AppearanceObject Appearance { get; private set; }
        public AppearanceObject AppearanceCaption { get; private set; }
        public AppearanceObject AppearanceDescription { get; private set; }
        public string Caption { get { return m_caption.Text; } set { m_caption.Text = value; m_caption.Visible = ShowCaption && !string.IsNullOrEmpty(value); } }
        public string Description { get { return m_description.Text; } set { m_description.Text = value; m_description.Visible = ShowDescription && !string.IsNullOrEmpty(value); } }
        /// <summary>
        /// Read only when Caption is set, so changing it afterwards does not hide or show the
        /// caption label in this stub, unlike the real ProgressPanel. ShowDescription behaves the
        /// same way with Description.
        /// </summary>
        public bool ShowCaption { get; set; } = true;
        public bool ShowDescription { get; set; } = true;
        /// <summary>
        /// Stored only; the caption and description are docked without any horizontal offset.
        /// </summary>
        public int TextHorzOffset { get; set; }
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
    }
}
