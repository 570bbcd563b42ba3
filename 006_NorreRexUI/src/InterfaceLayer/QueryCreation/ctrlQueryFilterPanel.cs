/*
 * Edits a query's filter rules in a grid taken from the embedded filter control. Initialize fills
 * the grid and keeps its DataTable and the parent query form, so it must run before any button is
 * used. The add button builds a Filter from the property selected on the parent form, and the edit
 * button opens the focused row. Both send the row to frmFilterRule and change the table only when
 * the dialog returns OK. FilterChanged fires after every add, edit or remove.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;

using NorreRex.Objects;
using Biome.meDataManager.PresentationLayer;


namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    public partial class ctrlQueryFilterPanel : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Raised with no arguments after a rule is added, edited or removed, and not after a
        /// cancelled dialog.
        /// </summary>
        public event MethodInvoker FilterChanged;
        public bool A2EMode { get; set; }

        private DevExpress.XtraGrid.GridControl m_gcFilter;
        private DataTable m_dtFilter;

        private frmQuery m_frmParentQuery;

        public DataTable DataTable
        {
            get { return m_dtFilter; }
        }

        public ctrlQueryFilterPanel()
        {
            InitializeComponent();

            // Assumes the first child control of m_ctrlFilters is its GridControl; any other type
            // there makes this cast throw.
            m_gcFilter = (DevExpress.XtraGrid.GridControl)m_ctrlFilters.Controls[0];

            DevExpress.XtraGrid.Views.Grid.GridView gv = m_gcFilter.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            gv.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(ctrlQueryFilterPanel_FocusedRowChanged);
        }

        void ctrlQueryFilterPanel_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Inherited rows lock Remove and Edit; any other row or no row unlocks them.
            DataRow dr = ((DevExpress.XtraGrid.Views.Grid.GridView)sender).GetDataRow(e.FocusedRowHandle);

            //Disable remove and edit if filter is inherited
            if (dr != null && (bool)dr["INHERITED"] == true)
            {
                m_btnRemoveFilter.Enabled = false;
                m_btnEditFilter.Enabled = false;
            }
            else
            {
                m_btnRemoveFilter.Enabled = true;
                m_btnEditFilter.Enabled = true;
            }
        }

        /// <summary>
        /// Hides the buttons rather than disabling them, so the Enabled toggling in the focus
        /// handler does not bring them back.
        /// </summary>
        public void SetInheritedMode()
        {
            m_btnAddFilter.Visible = false;
            m_btnRemoveFilter.Visible = false;
            m_btnEditFilter.Visible = false;
            m_lblFilter.Text = "Inherited Filters";
        }

        public void Initialize(NorreRex.Objects.Query _query, NorreRex.Objects.Query _parentQuery, frmQuery _frmParentQuery)
        {
            plQueryInfo.PopulateFilterGrid(m_gcFilter, _query, _parentQuery);
            // The populate call sets the grid's DataSource, and that table becomes the one every
            // button reads and changes.
            m_dtFilter = (DataTable)m_gcFilter.DataSource;

            m_frmParentQuery = _frmParentQuery;

            // The grey-row hint is shown only when a parent query is passed in.
            if (_parentQuery != null)
                m_lblIndication.Visible = true;
        }

        private void m_btnEditFilter_Click(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gv = ((DevExpress.XtraGrid.Views.Grid.GridView)m_gcFilter.MainView);
            gv.GridControl.Focus();
            int iRow = gv.FocusedRowHandle;

            // A negative handle means no data row is focused, so nothing is edited.
            if (iRow < 0)
                return;

            // The focused row handle is used directly as an index into the table's rows.
            DataRow dr = m_dtFilter.Rows[iRow];

            frmFilterRule frm = new frmFilterRule(dr, this.A2EMode);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                if (this.FilterChanged != null)
                    this.FilterChanged();
            }
        }

        private void m_btnAddFilter_Click(object sender, EventArgs e)
        {
            // Counts every row in the table. With A2EMode false and 3 rows, the warning shows and
            // nothing is added. In A2EMode no limit is checked here.
            if (!this.A2EMode && m_dtFilter.Rows.Count == 3)
            {
                MessageBox.Show("A maximum of 3 filter criteria are allowed.", "Too Many Criteria", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Get focused property from parent query
            DataRow focusedProperty = m_frmParentQuery.GetSelectedPropertyRow();

            if (focusedProperty == null)
            {
                MessageBox.Show("Please select a filter value on the left.", "No Filter Value", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Filter fltr = new Filter();

            // TAG on the selected property row is cast to QuestionType, and a value of any other
            // type throws.
            fltr.FilterOn = (QuestionType)focusedProperty["TAG"];

            // NewRow creates a detached row, so cancelling the dialog leaves the table unchanged.
            DataRow dr = m_dtFilter.NewRow();
            dr["TAG"] = fltr;

            frmFilterRule frm = new frmFilterRule(dr, this.A2EMode);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                m_dtFilter.Rows.Add(dr);

                if (this.FilterChanged != null)
                    this.FilterChanged();
            }
        }

        private void m_btnRemoveFilter_Click(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gv = ((DevExpress.XtraGrid.Views.Grid.GridView)m_gcFilter.MainView);
            gv.GridControl.Focus();
            int iRow = gv.FocusedRowHandle;

            // Returns without removing anything or raising FilterChanged when no data row is
            // focused.
            if (iRow < 0)
                return;

            m_dtFilter.Rows.RemoveAt(iRow);

            if (this.FilterChanged != null)
                this.FilterChanged();
        }
    }
}
