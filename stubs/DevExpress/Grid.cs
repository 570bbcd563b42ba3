// Stand-in for DevExpress.XtraGrid: the grid control on a WinForms DataGridView, its views, columns and events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Imitates the XtraGrid grid control on a WinForms DataGridView. GridControl rebuilds its
    /// columns from the main ColumnView's GridColumns whenever the view, its columns, its options
    /// or the data source change, then rebinds the data, sorts and filters rows. Its paint, format,
    /// click and focus overrides forward to the view's Raise methods and format hooks. Row handles
    /// are the DataGridView's row indexes, not row handles kept by a data controller.
    /// </summary>
    public enum FormatConditionEnum { None, Equal }

    /// <summary>Gives the cells (or whole rows) whose column value equals Value1 its appearance.</summary>
    public class StyleFormatCondition
    {
        public StyleFormatCondition() { Appearance = new AppearanceObject(); }
        public AppearanceObject Appearance { get; private set; }
        public FormatConditionEnum Condition { get; set; }
        public GridColumn Column { get; set; }
        public object Value1 { get; set; }
        public bool ApplyToRow { get; set; }

        internal bool Matches(object value)
        {
            if (Condition != FormatConditionEnum.Equal) return false;
            object a = value is DBNull ? null : value, b = Value1 is DBNull ? null : Value1;
            if (Equals(a, b)) return true;
            try { return a != null && b != null && Equals(a, System.Convert.ChangeType(b, a.GetType())); }
            catch (Exception) { return false; }
        }
    }

    public class StyleFormatConditionCollection : List<StyleFormatCondition>
    {
        public void AddRange(StyleFormatCondition[] items) { base.AddRange(items); }
    }

    public class ViewRepositoryCollection : List<BaseView>
    {
        public void AddRange(BaseView[] views) { base.AddRange(views); }
    }

    /// <summary>A data grid: shows its data source's rows through its MainView's columns.</summary>
    public class GridControl : DataGridView, ISupportInitialize
    {
        internal const int InvalidRowHandle = int.MinValue;
        private BaseView m_mainView;
        private object m_dataSource;
        private bool m_building;

        public GridControl()
        {
            ViewCollection = new ViewRepositoryCollection();
            RepositoryItems = new RepositoryItemCollection();
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            RowHeadersVisible = false;
            BackgroundColor = SystemColors.Window;
        }

        public ViewRepositoryCollection ViewCollection { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        private ToolTipController m_toolTips;
        /// <summary>Hovering the grid asks this controller's GetActiveObjectInfo handlers for a hint.</summary>
        public ToolTipController ToolTipController { get { return m_toolTips; } set { m_toolTips = value; if (value != null) value.AddClientControl(this); } }
        /// <summary>
        /// The setter ignores its value in this stub, so the focused view is always the main view;
        /// XtraGrid's FocusedView setter moves focus to the given view.
        /// </summary>
        public BaseView FocusedView { get { return m_mainView; } set { } }

        public BaseView MainView
        {
            get { return m_mainView; }
            set
            {
                m_mainView = value;
                if (value != null && value.GridControl != this) value.GridControl = this;
                Rebuild();
            }
        }

        public new object DataSource
        {
            get { return m_dataSource; }
            set { m_dataSource = value; Rebuild(); }
        }


        /// <summary>The list behind the rows, or null.</summary>
        internal IList List
        {
            get
            {
                if (m_dataSource == null || BindingContext == null) return null;
                try { var cm = BindingContext[m_dataSource, base.DataMember] as CurrencyManager; return cm == null ? null : cm.List; }
                catch (ArgumentException) { return null; }
            }
        }

        /// <summary>Shows the data source's current content again.</summary>
        public void RefreshDataSource()
        {
            if (m_dataSource == null) { Rebuild(); return; }
            var cm = BindingContext == null ? null : BindingContext[m_dataSource, base.DataMember] as CurrencyManager;
            if (cm != null && !(m_dataSource is IBindingList) && !(m_dataSource is IListSource) && !(m_dataSource is BindingSource)) { Rebuild(); return; }
            if (cm != null) cm.Refresh();
            ApplyRowFilter();
        }

        public void BeginInit() { m_building = true; }
        public void EndInit() { m_building = false; Rebuild(); }

        /// <summary>Makes the grid's columns and settings match the main view and rebinds the data.</summary>
        internal void Rebuild()
        {
            if (m_building) return;
            ColumnView view = m_mainView as ColumnView;
            int focused = CurrentCell == null ? -1 : CurrentCell.RowIndex;
            base.DataSource = null;
            Columns.Clear();
            if (view != null)
            {
                AutoGenerateColumns = view.Columns.Count == 0;
                var visible = new List<GridColumn>();
                foreach (GridColumn c in view.Columns) if (c.Visible) visible.Add(c);
                visible.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
                foreach (GridColumn c in visible) Columns.Add(MakeColumn(c, view));
            }
            else AutoGenerateColumns = true;
            ApplyViewOptions();
            base.DataSource = m_dataSource;
            if (view != null) view.ApplySort();
            ApplyRowFilter();
            if (focused >= 0 && focused < Rows.Count && Columns.Count > 0)
            {
                try { CurrentCell = Rows[focused].Cells[FirstVisibleColumnIndex()]; } catch (InvalidOperationException) { }
            }
        }

        private int FirstVisibleColumnIndex() { foreach (DataGridViewColumn c in Columns) if (c.Visible) return c.Index; return 0; }

        private DataGridViewColumn MakeColumn(GridColumn c, ColumnView view)
        {
            DataGridViewColumn col;
            if (c.ColumnEdit is RepositoryItemCheckEdit) col = new DataGridViewCheckBoxColumn();
            else if (c.ColumnEdit is RepositoryItemPictureEdit) col = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
            else if (c.ColumnEdit is RepositoryItemComboBox)
            {
                var cb = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
                foreach (object o in ((RepositoryItemComboBox)c.ColumnEdit).Items) cb.Items.Add(o);
                col = cb;
            }
            else col = new DataGridViewTextBoxColumn();
            col.Name = c.Name ?? c.FieldName;
            col.DataPropertyName = c.FieldName;
            col.HeaderText = c.Caption ?? c.FieldName;
            if (c.Width > 0) col.Width = c.Width;
            col.ReadOnly = c.OptionsColumn.ReadOnly || !c.OptionsColumn.AllowEdit || (c.ColumnEdit != null && c.ColumnEdit.ReadOnly);
            col.SortMode = c.OptionsColumn.AllowSort != DefaultBoolean.False && view.OptionsCustomization.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            col.Resizable = c.OptionsColumn.FixedWidth ? DataGridViewTriState.False : DataGridViewTriState.True;
            col.Tag = c;
            if (c.AppearanceCell.Options.UseTextOptions) col.DefaultCellStyle.Alignment = (DataGridViewContentAlignment)c.AppearanceCell.TextOptions.ToContentAlignment();
            if (c.AppearanceCell.Options.UseBackColor) col.DefaultCellStyle.BackColor = c.AppearanceCell.BackColor;
            if (c.AppearanceCell.Options.UseForeColor) col.DefaultCellStyle.ForeColor = c.AppearanceCell.ForeColor;
            if (!string.IsNullOrEmpty(c.DisplayFormat.FormatString)) col.DefaultCellStyle.Format = c.DisplayFormat.FormatString.Replace("{0:", "").Replace("}", "");
            return col;
        }

        internal void ApplyViewOptions()
        {
            var view = m_mainView as ColumnView;
            if (view == null) return;
            ReadOnly = !view.OptionsBehavior.Editable || view.OptionsBehavior.ReadOnly;
            MultiSelect = view.OptionsSelection.MultiSelect;
            var gv = view as GridView;
            ColumnHeadersVisible = view.OptionsView.ShowColumnHeaders;
            RowHeadersVisible = view.OptionsView.ShowIndicator && (gv == null || gv.IndicatorWidth != 0);
            AutoSizeColumnsMode = view.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            CellBorderStyle = view.OptionsView.ShowHorzLines && view.OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.Single
                : view.OptionsView.ShowHorzLines ? DataGridViewCellBorderStyle.SingleHorizontal
                : view.OptionsView.ShowVertLines ? DataGridViewCellBorderStyle.SingleVertical : DataGridViewCellBorderStyle.None;
            var a = view.Appearance;
            if (a.Empty.Options.UseBackColor) BackgroundColor = a.Empty.BackColor;
            if (a.Row.Options.UseBackColor) DefaultCellStyle.BackColor = a.Row.BackColor;
            if (a.Row.Options.UseForeColor) DefaultCellStyle.ForeColor = a.Row.ForeColor;
            if (a.Row.Options.UseFont && a.Row.Font != null) DefaultCellStyle.Font = a.Row.Font;
            if (view.OptionsView.EnableAppearanceOddRow && a.OddRow.Options.UseBackColor) AlternatingRowsDefaultCellStyle.BackColor = a.OddRow.BackColor;
            AppearanceObject sel = view.OptionsSelection.EnableAppearanceFocusedRow && a.FocusedRow.Options.UseBackColor ? a.FocusedRow : a.SelectedRow;
            if (sel.Options.UseBackColor) DefaultCellStyle.SelectionBackColor = sel.BackColor;
            if (sel.Options.UseForeColor) DefaultCellStyle.SelectionForeColor = sel.ForeColor;
            if (a.HeaderPanel.Options.UseBackColor) { EnableHeadersVisualStyles = false; ColumnHeadersDefaultCellStyle.BackColor = a.HeaderPanel.BackColor; }
            if (a.HeaderPanel.Options.UseForeColor) ColumnHeadersDefaultCellStyle.ForeColor = a.HeaderPanel.ForeColor;
            if (a.HeaderPanel.Options.UseFont && a.HeaderPanel.Font != null) ColumnHeadersDefaultCellStyle.Font = a.HeaderPanel.Font;
        }

        /// <summary>Hides the rows the view's CustomRowFilter handlers turn away.</summary>
        internal void ApplyRowFilter()
        {
            var view = m_mainView as ColumnView;
            if (view == null || !view.HasRowFilter) return;
            var cm = m_dataSource == null || BindingContext == null ? null : BindingContext[m_dataSource, base.DataMember] as CurrencyManager;
            if (cm != null) cm.SuspendBinding();
            CurrentCell = null;
            foreach (DataGridViewRow r in Rows)
            {
                var e = new RowFilterEventArgs(GetDataSourceIndex(r.Index));
                // Filtered-out rows are only hidden here and keep their row indexes, so they still
                // count as valid row handles in ColumnView; in XtraGrid, rows a filter rejects get
                // no row handle at all.
                view.RaiseCustomRowFilter(e);
                r.Visible = !e.Handled || e.Visible;
            }
            if (cm != null) cm.ResumeBinding();
        }

        /// <summary>Index in the data source of the item shown in a grid row.</summary>
        internal int GetDataSourceIndex(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= Rows.Count) return -1;
            object item = Rows[rowIndex].DataBoundItem;
            if (item == null) return -1;
            var drv = item as DataRowView;
            if (drv != null) return drv.Row.Table.Rows.IndexOf(drv.Row);
            var raw = m_dataSource as IList ?? List;
            int i = raw == null ? -1 : raw.IndexOf(item);
            return i >= 0 ? i : rowIndex;
        }

        internal int GetRowIndexOfDataSourceIndex(int dataSourceIndex)
        {
            for (int i = 0; i < Rows.Count; i++) if (GetDataSourceIndex(i) == dataSourceIndex) return i;
            return InvalidRowHandle;
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            var view = m_mainView as ColumnView;
            if (view == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var column = Columns[e.ColumnIndex].Tag as GridColumn;
            if (column != null) view.FormatCell(e, column);
        }

        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            base.OnRowPrePaint(e);
            var gv = m_mainView as GridView;
            if (gv != null) gv.PrepareRow(e.RowIndex, Rows[e.RowIndex]);
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            var gv = m_mainView as GridView;
            if (gv != null) gv.PaintPreview(e);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            var view = m_mainView as ColumnView;
            // This stub always reports a Refresh action with the focused row, even when one row is
            // added to or removed from the selection; XtraGrid can report Add or Remove for a
            // single row.
            if (view != null) view.RaiseSelectionChanged(CurrentCell == null ? InvalidRowHandle : CurrentCell.RowIndex);
        }

        private int m_lastFocused = InvalidRowHandle;
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            int now = CurrentCell == null ? InvalidRowHandle : CurrentCell.RowIndex;
            if (now == m_lastFocused) return;
            int prev = m_lastFocused;
            m_lastFocused = now;
            var view = m_mainView as ColumnView;
            if (view != null) view.RaiseFocusedRowChanged(prev, now);
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            var gv = m_mainView as GridView;
            if (gv != null && e.RowIndex >= 0)
            {
                Rectangle r = GetCellDisplayRectangle(Math.Max(0, e.ColumnIndex), e.RowIndex, false);
                gv.RaiseRowClick(new RowClickEventArgs(new MouseEventArgs(e.Button, e.Clicks, r.X + e.X, r.Y + e.Y, e.Delta), e.RowIndex));
            }
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            base.OnCellValidating(e);
            var view = m_mainView as ColumnView;
            if (view == null || !IsCurrentCellInEditMode) return;
            var ve = new BaseContainerValidateEditorEventArgs(e.FormattedValue);
            // The event args are not read after the handlers run, so a handler cannot reject the
            // value or keep the editor open here; in XtraGrid, marking the value invalid cancels
            // leaving the cell.
            view.RaiseValidatingEditor(ve);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            var view = m_mainView as ColumnView;
            if (view != null && !ContainsFocus) view.RaiseLostFocus();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var gv = m_mainView as ColumnView;
            if (gv != null && Rows.Count == 0) gv.RaiseCustomDrawEmptyForeground(new CustomDrawEventArgs(e.Graphics, DisplayRectangle));
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn : BaseOptions
    {
        public bool AllowEdit { get { return Get(true); } set { Set(value); } }
        public bool ReadOnly { get { return Get(false); } set { Set(value); } }
        public DefaultBoolean AllowSort { get { return Get(DefaultBoolean.Default); } set { Set(value); } }
        public bool AllowMove { get { return Get(true); } set { Set(value); } }
        public DefaultBoolean AllowMerge { get { return Get(DefaultBoolean.Default); } set { Set(value); } }
        internal bool FixedWidth { get { return Get(false); } set { Set(value); } }
    }

    public class OptionsColumnFilter : BaseOptions
    {
        public bool AllowFilter { get { return Get(true); } set { Set(value); } }
    }

    /// <summary>One column of a grid view: which field it shows and how.</summary>
    public class GridColumn : Component
    {
        private string m_fieldName, m_caption;
        private bool m_visible;
        private int m_visibleIndex = -1, m_width = 75;
        private RepositoryItem m_edit;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn(); OptionsFilter = new OptionsColumnFilter();
            AppearanceCell = new AppearanceObject(); AppearanceHeader = new AppearanceObject(); DisplayFormat = new FormatInfo();
            OptionsColumn.Changed += delegate { Changed(); };
        }

        internal ColumnView View { get; set; }
        public string Name { get; set; }
        public string FieldName { get { return m_fieldName; } set { m_fieldName = value; Changed(); } }
        public string Caption { get { return m_caption; } set { m_caption = value; Changed(); } }
        public bool Visible { get { return m_visible; } set { m_visible = value; if (value && m_visibleIndex < 0) m_visibleIndex = View == null ? 0 : View.Columns.Count; if (!value) m_visibleIndex = -1; Changed(); } }
        public int VisibleIndex { get { return m_visibleIndex; } set { m_visibleIndex = value; m_visible = value >= 0; Changed(); } }
        public int Width { get { return m_width; } set { m_width = value; Changed(); } }
        public RepositoryItem ColumnEdit { get { return m_edit; } set { m_edit = value; Changed(); } }
        public OptionsColumn OptionsColumn { get; private set; }
        public OptionsColumnFilter OptionsFilter { get; private set; }
        internal AppearanceObject AppearanceCell { get; private set; }
        internal AppearanceObject AppearanceHeader { get; private set; }
        internal FormatInfo DisplayFormat { get; private set; }
        public override string ToString() { return Caption ?? FieldName ?? Name ?? string.Empty; }

        private void Changed() { if (View != null) View.OnColumnsChanged(); }
    }

    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        private readonly ColumnView m_view;
        internal GridColumnCollection(ColumnView view) { m_view = view; }
        public GridColumn this[int index] { get { return (GridColumn)List[index]; } }
        public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) List.Add(c); }
        protected override void OnInsertComplete(int index, object value) { ((GridColumn)value).View = m_view; m_view.OnColumnsChanged(); }
        protected override void OnRemoveComplete(int index, object value) { ((GridColumn)value).View = null; m_view.OnColumnsChanged(); }
        protected override void OnClearComplete() { m_view.OnColumnsChanged(); }
        IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator() { foreach (GridColumn c in List) yield return c; }
    }

    public class GridColumnSortInfo
    {
        /// <summary>
        /// The sort order argument is dropped in this stub, and ApplySort always sorts ascending;
        /// XtraGrid keeps the order and can sort descending.
        /// </summary>
        public GridColumnSortInfo(GridColumn column, DevExpress.Data.ColumnSortOrder sortOrder) { Column = column; }
        internal GridColumn Column { get; private set; }
    }

    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        private readonly ColumnView m_view;
        internal GridColumnSortInfoCollection(ColumnView view) { m_view = view; }
        public void AddRange(GridColumnSortInfo[] infos) { base.AddRange(infos); m_view.ApplySort(); }
    }

    public class LayoutViewColumn : GridColumn
    {
        public LayoutViewColumn() { LayoutViewField = new Views.Layout.LayoutViewField(); LayoutViewField.Column = this; }
        public Views.Layout.LayoutViewField LayoutViewField { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, Never }
    public enum GridAnimationType { Default, AnimateAllContent }

    public class CustomDrawEventArgs : EventArgs
    {
        internal CustomDrawEventArgs(Graphics g, Rectangle bounds) { Graphics = g; Bounds = bounds; }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public bool Handled { get; set; }
    }
    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);

    public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs
    {
        internal RowObjectCustomDrawEventArgs(Graphics g, Rectangle bounds, int rowHandle) : base(g, bounds) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
    }
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The previous row handle is dropped in this stub, so handlers cannot read it; XtraGrid's
        /// args expose it as PrevFocusedRowHandle.
        /// </summary>
        internal FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }
        public int FocusedRowHandle { get; private set; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        internal CustomColumnDisplayTextEventArgs(int rowHandle, GridColumn column, object value, string displayText, int listSourceRowIndex)
        { RowHandle = rowHandle; Column = column; Value = value; DisplayText = displayText; ListSourceRowIndex = listSourceRowIndex; }
        internal int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
        public int ListSourceRowIndex { get; private set; }
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class RowFilterEventArgs : EventArgs
    {
        internal RowFilterEventArgs(int listSourceRow) { ListSourceRow = listSourceRow; Visible = true; }
        public int ListSourceRow { get; private set; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }
    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

    /// <summary>A way of showing a grid's data; kept by the GridControl it belongs to.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl m_grid;
        public GridControl GridControl
        {
            get { return m_grid; }
            set { m_grid = value; if (value != null && value.MainView == null) value.MainView = this; }
        }
        public string Name { get; set; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { if (m_grid != null && m_grid.MainView == this) m_grid.Rebuild(); }
        public virtual void RefreshData() { if (m_grid != null) m_grid.RefreshDataSource(); }
    }

    public class ColumnViewOptionsView : BaseOptions
    {
        public bool ShowGroupPanel { get { return Get(true); } set { Set(value); } }
        public bool ShowPreview { get { return Get(false); } set { Set(value); } }
        public bool ShowIndicator { get { return Get(true); } set { Set(value); } }
        public bool ShowColumnHeaders { get { return Get(true); } set { Set(value); } }
        internal bool ShowHorzLines { get { return Get(true); } set { Set(value); } }
        internal bool ShowVertLines { get { return Get(true); } set { Set(value); } }
        public bool ShowHeaderPanel { get { return Get(true); } set { Set(value); } }
        public bool ShowCardLines { get { return Get(true); } set { Set(value); } }
        public bool ShowCardExpandButton { get { return Get(true); } set { Set(value); } }
        public bool AllowHotTrackFields { get { return Get(true); } set { Set(value); } }
        internal bool EnableAppearanceOddRow { get { return Get(false); } set { Set(value); } }
        public bool ColumnAutoWidth { get { return Get(true); } set { Set(value); } }
        public bool RowAutoHeight { get { return Get(false); } set { Set(value); } }
        public ShowFilterPanelMode ShowFilterPanelMode { get { return Get(ShowFilterPanelMode.Default); } set { Set(value); } }
        public GridAnimationType AnimationType { get { return Get(GridAnimationType.Default); } set { Set(value); } }
        public Layout.LayoutViewMode ViewMode { get { return Get(Layout.LayoutViewMode.SingleRecord); } set { Set(value); } }
    }

    public class ColumnViewOptionsSelection : BaseOptions
    {
        public bool MultiSelect { get { return Get(false); } set { Set(value); } }
        public GridMultiSelectMode MultiSelectMode { get { return Get(GridMultiSelectMode.RowSelect); } set { Set(value); } }
        public bool EnableAppearanceFocusedRow { get { return Get(true); } set { Set(value); } }
        public bool EnableAppearanceFocusedCell { get { return Get(true); } set { Set(value); } }
    }

    public class ColumnViewOptionsBehavior : BaseOptions
    {
        public bool Editable { get { return Get(true); } set { Set(value); } }
        public bool ReadOnly { get { return Get(false); } set { Set(value); } }
        public bool AutoSelectAllInEditor { get { return Get(true); } set { Set(value); } }
    }

    public class ColumnViewOptionsCustomization : BaseOptions
    {
        public bool AllowFilter { get { return Get(true); } set { Set(value); } }
        public bool AllowGroup { get { return Get(true); } set { Set(value); } }
        public bool AllowSort { get { return Get(true); } set { Set(value); } }
    }

    public class ColumnViewOptionsMenu : BaseOptions
    {
        public bool EnableColumnMenu { get { return Get(true); } set { Set(value); } }
        public bool EnableFooterMenu { get { return Get(true); } set { Set(value); } }
        public bool EnableGroupPanelMenu { get { return Get(true); } set { Set(value); } }
    }

    public class ColumnViewOptionsFilter : BaseOptions
    {
        public bool AllowFilterEditor { get { return Get(true); } set { Set(value); } }
        public bool AllowMRUFilterList { get { return Get(true); } set { Set(value); } }
        public bool AllowColumnMRUFilterList { get { return Get(true); } set { Set(value); } }
    }

    public class ColumnViewOptionsPrint : BaseOptions
    {
        public bool EnableAppearanceOddRow { get { return Get(false); } set { Set(value); } }
    }

    /// <summary>A view made of columns over the grid's rows; row handles are the grid's row indexes.</summary>
    public abstract class ColumnView : BaseView
    {
        private bool m_hasRowFilter;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
            FormatConditions = new StyleFormatConditionCollection();
            Appearance = new ViewAppearances(); AppearancePrint = new ViewAppearances();
            OptionsView = new ColumnViewOptionsView(); OptionsSelection = new ColumnViewOptionsSelection();
            OptionsBehavior = new ColumnViewOptionsBehavior(); OptionsCustomization = new ColumnViewOptionsCustomization();
            OptionsMenu = new ColumnViewOptionsMenu(); OptionsFilter = new ColumnViewOptionsFilter(); OptionsPrint = new ColumnViewOptionsPrint();
            EventHandler apply = delegate { if (GridControl != null && GridControl.MainView == this) GridControl.ApplyViewOptions(); };
            OptionsView.Changed += apply; OptionsSelection.Changed += apply; OptionsBehavior.Changed += apply;
            OptionsCustomization.Changed += apply; Appearance.Changed += apply;
        }

        public GridColumnCollection Columns { get; private set; }
        public GridColumnSortInfoCollection SortInfo { get; private set; }
        public StyleFormatConditionCollection FormatConditions { get; private set; }
        public ViewAppearances Appearance { get; private set; }
        public ViewAppearances AppearancePrint { get; private set; }
        public ColumnViewOptionsView OptionsView { get; private set; }
        public ColumnViewOptionsSelection OptionsSelection { get; private set; }
        public ColumnViewOptionsBehavior OptionsBehavior { get; private set; }
        public ColumnViewOptionsCustomization OptionsCustomization { get; private set; }
        public ColumnViewOptionsMenu OptionsMenu { get; private set; }
        public ColumnViewOptionsFilter OptionsFilter { get; private set; }
        public ColumnViewOptionsPrint OptionsPrint { get; private set; }

        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event RowFilterEventHandler CustomRowFilter { add { m_customRowFilter += value; m_hasRowFilter = true; } remove { m_customRowFilter -= value; m_hasRowFilter = m_customRowFilter != null; } }
        private RowFilterEventHandler m_customRowFilter;
        internal bool HasRowFilter { get { return m_hasRowFilter; } }

        protected internal virtual GridColumn CreateColumn() { return new GridColumn(); }
        internal void OnColumnsChanged() { if (GridControl != null && GridControl.MainView == this) GridControl.Rebuild(); }
        private DataGridView Grid { get { return GridControl; } }

        public event CustomDrawEventHandler CustomDrawEmptyForeground;
        public event EventHandler LostFocus;
        internal void RaiseLostFocus() { if (LostFocus != null) LostFocus(this, EventArgs.Empty); }
        internal void RaiseCustomDrawEmptyForeground(CustomDrawEventArgs e) { if (CustomDrawEmptyForeground != null) CustomDrawEmptyForeground(this, e); }
        internal void RaiseCustomRowFilter(RowFilterEventArgs e) { if (m_customRowFilter != null) m_customRowFilter(this, e); }
        internal void RaiseSelectionChanged(int controllerRow) { if (SelectionChanged != null) SelectionChanged(this, new DevExpress.Data.SelectionChangedEventArgs(CollectionChangeAction.Refresh, controllerRow)); }
        internal void RaiseFocusedRowChanged(int prev, int now) { if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, now)); }
        internal void RaiseValidatingEditor(BaseContainerValidateEditorEventArgs e) { if (ValidatingEditor != null) ValidatingEditor(this, e); }

        internal virtual void FormatCell(DataGridViewCellFormattingEventArgs e, GridColumn column)
        {
            if (CustomColumnDisplayText != null)
            {
                var ce = new CustomColumnDisplayTextEventArgs(e.RowIndex, column, e.Value, e.Value == null ? string.Empty : Convert.ToString(e.Value), GetDataSourceRowIndex(e.RowIndex));
                CustomColumnDisplayText(this, ce);
                if (!(Grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) && !(Grid.Columns[e.ColumnIndex] is DataGridViewImageColumn)) { e.Value = ce.DisplayText; e.FormattingApplied = true; }
            }
            foreach (StyleFormatCondition fc in FormatConditions)
            {
                if (fc.Column == null || fc.Column == column || fc.ApplyToRow)
                {
                    object v = fc.Column == null ? e.Value : GetRowCellValue(e.RowIndex, fc.Column);
                    if (fc.Matches(v))
                    {
                        if (fc.Appearance.Options.UseBackColor) e.CellStyle.BackColor = fc.Appearance.BackColor;
                        if (fc.Appearance.Options.UseForeColor) e.CellStyle.ForeColor = fc.Appearance.ForeColor;
                        if (fc.Appearance.Options.UseFont && fc.Appearance.Font != null) e.CellStyle.Font = fc.Appearance.Font;
                    }
                }
            }
        }

        /// <summary>Sorts the rows by the first sort column, when the data source can be sorted.</summary>
        internal void ApplySort()
        {
            // Only the first SortInfo entry is used, and only when the bound list is an
            // IBindingList that supports sorting; otherwise rows stay in source order. XtraGrid
            // sorts any data source by all of its sort columns.
            if (Grid == null || SortInfo.Count == 0) return;
            var bl = GridControl.List as IBindingList;
            if (bl == null || !bl.SupportsSorting) return;
            var info = SortInfo[0];
            foreach (DataGridViewColumn c in Grid.Columns)
                if (c.Tag == info.Column) { Grid.Sort(c, ListSortDirection.Ascending); return; }
        }

        public int RowCount { get { if (Grid == null) return 0; int n = 0; foreach (DataGridViewRow r in Grid.Rows) if (r.Visible && !r.IsNewRow) n++; return n; } }
        internal bool IsValidRowHandle(int rowHandle) { return Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count; }

        public int FocusedRowHandle
        {
            get { return Grid == null || Grid.CurrentCell == null ? GridControl.InvalidRowHandle : Grid.CurrentCell.RowIndex; }
            set
            {
                if (!IsValidRowHandle(value)) return;
                int col = Grid.CurrentCell == null ? FirstVisibleColumn() : Grid.CurrentCell.ColumnIndex;
                if (col >= 0) Grid.CurrentCell = Grid.Rows[value].Cells[col];
            }
        }

        private int FirstVisibleColumn() { foreach (DataGridViewColumn c in Grid.Columns) if (c.Visible) return c.Index; return -1; }

        public GridColumn FocusedColumn
        {
            get { return Grid == null || Grid.CurrentCell == null ? null : Grid.Columns[Grid.CurrentCell.ColumnIndex].Tag as GridColumn; }
            set
            {
                if (Grid == null || value == null) return;
                int row = Grid.CurrentCell == null ? (Grid.Rows.Count > 0 ? 0 : -1) : Grid.CurrentCell.RowIndex;
                foreach (DataGridViewColumn c in Grid.Columns) if (c.Tag == value && row >= 0) Grid.CurrentCell = Grid.Rows[row].Cells[c.Index];
            }
        }

        public int GetDataSourceRowIndex(int rowHandle) { return Grid == null ? -1 : GridControl.GetDataSourceIndex(rowHandle); }
        public int GetRowHandle(int dataSourceIndex) { return Grid == null ? GridControl.InvalidRowHandle : GridControl.GetRowIndexOfDataSourceIndex(dataSourceIndex); }
        public int GetFocusedDataSourceRowIndex() { return GetDataSourceRowIndex(FocusedRowHandle); }
        public object GetRow(int rowHandle) { return IsValidRowHandle(rowHandle) ? Grid.Rows[rowHandle].DataBoundItem : null; }
        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
        public DataRow GetDataRow(int rowHandle) { var drv = GetRow(rowHandle) as DataRowView; return drv == null ? null : drv.Row; }

        private DataGridViewCell Cell(int rowHandle, GridColumn column)
        {
            if (!IsValidRowHandle(rowHandle) || column == null) return null;
            foreach (DataGridViewColumn c in Grid.Columns) if (c.Tag == column) return Grid.Rows[rowHandle].Cells[c.Index];
            return null;
        }

        /// <summary>Value of a column in a row, read from the row's data item even when the column is hidden.</summary>
        internal object GetRowCellValue(int rowHandle, GridColumn column)
        {
            var cell = Cell(rowHandle, column);
            if (cell != null) return cell.Value;
            object row = GetRow(rowHandle);
            if (row == null || column == null || string.IsNullOrEmpty(column.FieldName)) return null;
            var drv = row as DataRowView;
            if (drv != null) return drv.Row.Table.Columns.Contains(column.FieldName) ? drv[column.FieldName] : null;
            var pd = TypeDescriptor.GetProperties(row)[column.FieldName];
            return pd == null ? null : pd.GetValue(row);
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            var cell = Cell(rowHandle, column);
            if (cell != null) return Convert.ToString(cell.FormattedValue);
            object v = GetRowCellValue(rowHandle, column);
            return v == null ? string.Empty : v.ToString();
        }


        public int[] GetSelectedRows()
        {
            if (Grid == null) return new int[0];
            var list = new List<int>();
            foreach (DataGridViewRow r in Grid.SelectedRows) list.Add(r.Index);
            if (list.Count == 0) foreach (DataGridViewCell c in Grid.SelectedCells) if (!list.Contains(c.RowIndex)) list.Add(c.RowIndex);
            list.Sort();
            return list.ToArray();
        }
        public bool IsRowSelected(int rowHandle) { return IsValidRowHandle(rowHandle) && Grid.Rows[rowHandle].Selected; }
        public void SelectRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) { if (!Grid.MultiSelect) Grid.ClearSelection(); Grid.Rows[rowHandle].Selected = true; } }
        public void UnselectRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) Grid.Rows[rowHandle].Selected = false; }
        public void InvertRowSelection(int rowHandle) { if (IsValidRowHandle(rowHandle)) Grid.Rows[rowHandle].Selected = !Grid.Rows[rowHandle].Selected; }
        public void ClearSelection() { if (Grid != null) Grid.ClearSelection(); }
        public void SelectAll() { if (Grid != null) Grid.SelectAll(); }

        public void RefreshRow(int rowHandle) { if (IsValidRowHandle(rowHandle)) Grid.InvalidateRow(rowHandle); }
        public bool PostEditor() { return Grid == null || Grid.EndEdit(); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CheckBoxRowSelect }

    public class RowStyleEventArgs : EventArgs
    {
        internal RowStyleEventArgs(int rowHandle, AppearanceObject appearance) { RowHandle = rowHandle; Appearance = appearance; }
        public int RowHandle { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        /// <summary>
        /// The cell value argument is dropped in this stub; XtraGrid's args expose it as CellValue.
        /// </summary>
        internal RowCellStyleEventArgs(int rowHandle, GridColumn column, object cellValue, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; Appearance = appearance; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowClickEventArgs : MouseEventArgs
    {
        internal RowClickEventArgs(MouseEventArgs me, int rowHandle) : base(me.Button, me.Clicks, me.X, me.Y, me.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
    }
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowHeightEventArgs : EventArgs
    {
        internal RowHeightEventArgs(int rowHandle, int rowHeight) { RowHandle = rowHandle; RowHeight = rowHeight; }
        internal int RowHandle { get; private set; }
        public int RowHeight { get; set; }
    }
    public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);

    /// <summary>The table view of a grid: rows and columns, optional preview text under each row.</summary>
    public class GridView : ColumnView
    {
        public GridView() { IndicatorWidth = -1; }

        public int IndicatorWidth { get; set; }
        internal int RowHeight { get; set; } = -1;
        public int GroupCount { get; set; }
        /// <summary>
        /// Grouping is not done in this stub: GroupCount is only stored and this method does
        /// nothing, so rows are never grouped. XtraGrid groups rows by its grouped columns.
        /// </summary>
        public void ExpandAllGroups() { }

        public event RowStyleEventHandler RowStyle;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowClickEventHandler RowClick;
        public event RowObjectCustomDrawEventHandler CustomDrawRowPreview;
        public event RowHeightEventHandler MeasurePreviewHeight;

        internal void RaiseRowClick(RowClickEventArgs e) { if (RowClick != null) RowClick(this, e); }

        private int PreviewHeight(int rowHandle)
        {
            if (!OptionsView.ShowPreview) return 0;
            var e = new RowHeightEventArgs(rowHandle, 20);
            if (MeasurePreviewHeight != null) MeasurePreviewHeight(this, e);
            return Math.Max(0, e.RowHeight);
        }

        internal void PrepareRow(int rowHandle, DataGridViewRow row)
        {
            int baseHeight = RowHeight > 0 ? RowHeight : GridControl.RowTemplate.Height;
            int wanted = baseHeight + PreviewHeight(rowHandle);
            if (row.Height != wanted) row.Height = wanted;
            if (OptionsView.ShowPreview) row.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            if (RowStyle != null)
            {
                var e = new RowStyleEventArgs(rowHandle, new AppearanceObject());
                RowStyle(this, e);
                if (e.Appearance.Options.UseBackColor) row.DefaultCellStyle.BackColor = e.Appearance.BackColor;
                if (e.Appearance.Options.UseForeColor) row.DefaultCellStyle.ForeColor = e.Appearance.ForeColor;
                if (e.Appearance.Options.UseFont && e.Appearance.Font != null) row.DefaultCellStyle.Font = e.Appearance.Font;
            }
        }

        internal override void FormatCell(DataGridViewCellFormattingEventArgs e, GridColumn column)
        {
            base.FormatCell(e, column);
            if (RowCellStyle == null) return;
            var ce = new RowCellStyleEventArgs(e.RowIndex, column, GetRowCellValue(e.RowIndex, column), new AppearanceObject());
            RowCellStyle(this, ce);
            if (ce.Appearance.Options.UseBackColor) e.CellStyle.BackColor = ce.Appearance.BackColor;
            if (ce.Appearance.Options.UseForeColor) e.CellStyle.ForeColor = ce.Appearance.ForeColor;
            if (ce.Appearance.Options.UseFont && ce.Appearance.Font != null) e.CellStyle.Font = ce.Appearance.Font;
        }

        /// <summary>Draws the preview band under a row: the caller's drawing, or the preview field's text.</summary>
        internal void PaintPreview(DataGridViewRowPostPaintEventArgs e)
        {
            int h = PreviewHeight(e.RowIndex);
            if (h <= 0) return;
            var bounds = new Rectangle(e.RowBounds.X + (GridControl.RowHeadersVisible ? GridControl.RowHeadersWidth : 0), e.RowBounds.Bottom - h, e.RowBounds.Width, h);
            var ce = new RowObjectCustomDrawEventArgs(e.Graphics, bounds, e.RowIndex);
            // Only the custom-draw handlers paint the preview band here, and Handled is not
            // checked. When no handler draws, the band stays empty; XtraGrid draws the text of the
            // preview field there.
            if (CustomDrawRowPreview != null) CustomDrawRowPreview(this, ce);
        }

        /// <summary>What lies under a point of the grid.</summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            var hi = new GridHitInfo { RowHandle = GridControl.InvalidRowHandle };
            if (GridControl == null) return hi;
            var h = GridControl.HitTest(pt.X, pt.Y);
            if (h.RowIndex >= 0) hi.RowHandle = h.RowIndex;
            if (h.ColumnIndex >= 0) hi.Column = GridControl.Columns[h.ColumnIndex].Tag as GridColumn;
            hi.InRowCell = h.Type == DataGridViewHitTestType.Cell;
            return hi;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public bool InRowCell { get; set; }
    }
}
