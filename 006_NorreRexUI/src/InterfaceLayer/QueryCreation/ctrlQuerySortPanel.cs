/*
 * Lets the user build up to three sort criteria for a query, held in a DataTable that is bound to
 * a grid inside the embedded sort control. Initialize must run first: it fills the grid from the
 * query and keeps the grid's data source as the table, which every button handler then edits in
 * place. Add takes the property row selected on the parent query form. Move, remove and reverse
 * change rows or their Sort objects and then renumber the sequences through plQueryInfo. Every
 * handler raises Changed before it checks whether the action can go ahead, so listeners are told
 * even when the action is refused.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Runtime.InteropServices; 
using Telerik.WinControls.UI;
using DevExpress.XtraGrid.Views.Grid;
using Biome.meDataManager.PresentationLayer;
using NorreRex.Enums;
using NorreRex;
using NorreRex.Objects;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTab;
using NorreRex.UI.InterfaceLayer.Trees;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using SortOrder = NorreRex.Enums.SortOrder;



namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    /// <summary>
    /// Panel for editing the sort criteria of a query.
    /// </summary>
    public class ctrlQuerySortPanel : DevExpress.XtraEditors.XtraUserControl
    {
        #region events
        /// <summary>
        /// Signature for the Changed notification, which passes no arguments.
        /// </summary>
        public delegate void ChangedEventHandler();
        private ChangedEventHandler m_changed = null;
        /// <summary>
        /// Tracks when the data source protected by this panel (sort order data source)
        /// has been changed.
        /// </summary>
        ///
        public event ChangedEventHandler Changed
        {
            // Adds the handler without a lock: it builds the combined delegate from the value it
            // read and swaps it in only if m_changed still holds that value, retrying if another
            // thread replaced it in between.
            add
            {
                ChangedEventHandler stupidAddBlock = null;
                ChangedEventHandler testBlockForAdd = m_changed;
                do
                {
                    stupidAddBlock = testBlockForAdd;
                    testBlockForAdd = System.Threading.Interlocked.CompareExchange<ChangedEventHandler>(ref m_changed, stupidAddBlock + value, testBlockForAdd);
                } while (testBlockForAdd != stupidAddBlock);
            }
            // Removes the handler with the same compare-and-retry loop as add, so a subscription
            // made at the same moment on another thread is not lost.
            remove
            {
                ChangedEventHandler stupidAddBlock = null;
                ChangedEventHandler testBlockForAdd = m_changed;
                do
                {
                    stupidAddBlock = testBlockForAdd;
                    testBlockForAdd = System.Threading.Interlocked.CompareExchange<ChangedEventHandler>(ref m_changed, stupidAddBlock - value, testBlockForAdd);
                } while (testBlockForAdd != stupidAddBlock);
            }
        }
        #endregion
        
        #region member variables
        /// <summary>
        /// Taken from the embedded sort control in the constructor; its MainView is cast to a
        /// GridView wherever the focused row is read.
        /// </summary>
        private DevExpress.XtraGrid.GridControl m_gcSort = null; // the grid control wherein an item that needs to be at the top of a sort will be
        private DataTable m_dtSort; // contains the sorts. The gc is the ui representation of this dt
        private frmQuery m_frmParentQuery = null;  // supplies the selected property row for new sorts.
        #endregion
        
        #region public properties
        /// <summary>
        /// returns the in-memory representation of the datatable for the sorts. 
        /// </summary>
        public DataTable DataTable
        {
            get { return m_dtSort; }
        }
        #endregion
        
        #region constructors

        /// <summary>
        /// creates the panel and takes the grid from the sort control. 
        /// </summary>
        public ctrlQuerySortPanel()
        {
            InitializeComponent();
            
            // Assumes the grid is the first child of m_ctrlSorts; the cast throws if any other
            // control comes first.
            m_gcSort = (GridControl)this.m_ctrlSorts.Controls[0];
        }
        #endregion
        
        #region initialization and interface functions
        /// <summary>
        /// Must be called before any button is used, because m_dtSort and m_frmParentQuery stay
        /// null until it runs.
        /// </summary>
        public void Initialize(NorreRex.Objects.Query _query, frmQuery _frmParentQuery)
        {
             plQueryInfo.PopulateSortGrid(this.m_gcSort, _query, null);                      
            // Keeps the table the grid is bound to, so edits to m_dtSort show in the grid and the
            // reverse.
            this.m_dtSort = (DataTable)this.m_gcSort.DataSource;
            this.m_frmParentQuery = _frmParentQuery;
        }
        #endregion


        #region ui events
        /// <summary>
        /// Moves the focused sort one place up by swapping the cell values of two rows instead of
        /// moving DataRow objects. Any exception is swallowed.
        /// </summary>
        private void m_btnMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                #region changed event
                if (m_changed != null)
                {
                    m_changed();
                }
                #endregion
                DevExpress.XtraGrid.Views.Grid.GridView gvSort = (DevExpress.XtraGrid.Views.Grid.GridView)this.m_gcSort.MainView;
                gvSort.GridControl.Focus();
                int iRow = gvSort.FocusedRowHandle;
                // Only focused rows 1 and 2 can move up; row 0 is already at the top, and at most
                // three rows exist.
                if (iRow > 0 && iRow <= 2 && m_dtSort.Rows.Count > 1)
                {
                    // move it up:
                    object[] newCells = m_dtSort.Rows[iRow].ItemArray;
                    // The swap goes through a saved copy of the focused row's ItemArray, since
                    // this line overwrites that row.
                    m_dtSort.Rows[iRow].ItemArray = m_dtSort.Rows[iRow - 1].ItemArray;
                    m_dtSort.Rows[iRow - 1].ItemArray = newCells;
                    // Focus follows the moved values. For example, with rows A,B,C and row 2
                    // focused, the result is A,C,B with row 1 focused.
                    gvSort.FocusedRowHandle = iRow - 1;
                    // Rewrites the sequence numbers so they match the new row order.
                    plQueryInfo.SetSortSequences(m_dtSort);
                }


            }
            catch
            {
            }
        }

        /// <summary>
        /// Moves the focused sort one place down by swapping cell values with the next row. Any
        /// exception is swallowed.
        /// </summary>
        private void m_btnMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                #region changed event
                if (m_changed != null)
                {
                    m_changed();
                }
                #endregion
                DevExpress.XtraGrid.Views.Grid.GridView gvSort = (DevExpress.XtraGrid.Views.Grid.GridView)this.m_gcSort.MainView;
                gvSort.GridControl.Focus();
                int iRow = gvSort.FocusedRowHandle;
                // Only focused rows 0 and 1 move down. For example, with A,B,C and row 0 focused,
                // the result is B,A,C with focus on row 1.
                if (iRow >= 0 && iRow < 2 && m_dtSort.Rows.Count > 1)
                {
                    // move it down:
                    object[] newCells = m_dtSort.Rows[iRow].ItemArray;
                    m_dtSort.Rows[iRow].ItemArray = m_dtSort.Rows[iRow + 1].ItemArray;
                    m_dtSort.Rows[iRow + 1].ItemArray = newCells;
                    gvSort.FocusedRowHandle = iRow + 1;
                    plQueryInfo.SetSortSequences(m_dtSort);
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Flips the sort direction of the focused criterion. Unlike the move handlers, exceptions
        /// are not caught here.
        /// </summary>
        private void m_btnSortReverse_Click(object sender, EventArgs e)
        {
            #region changed event
            if (m_changed != null)
            {
                m_changed();
            }
            #endregion
            DevExpress.XtraGrid.Views.Grid.GridView gvSort = (DevExpress.XtraGrid.Views.Grid.GridView)this.m_gcSort.MainView;
            gvSort.GridControl.Focus();
            int iRow = gvSort.FocusedRowHandle;
            if (iRow > -1)
            {
                DataRow dr = m_dtSort.Rows[iRow];
                // The TAG column holds the Sort object itself, so the toggle changes that object
                // and then rewrites the Order column text to match.
                Sort sClicked = (Sort)dr["TAG"];
                // Descending becomes Ascending, and any other order becomes Descending.
                if (sClicked.SortOrder == SortOrder.Decending)
                {
                    sClicked.SortOrder = SortOrder.Ascending;
                }
                else
                {
                    sClicked.SortOrder = SortOrder.Decending;
                }
                dr["Order"] = plQueryInfo.SortOrderToString(sClicked.SortOrder);
            }
        }

        /// <summary>
        /// Adds the property selected on the parent form as a new ascending sort, after checking
        /// the three-row limit, that a row is selected, that the answer type is not GPS, and that
        /// the property is not already used.
        /// </summary>
        private void m_btnAddSort_Click(object sender, EventArgs e)
        {
            #region changed event
            if (m_changed != null)
            {
                m_changed();
            }
            #endregion
            // is it too many?
            if (m_dtSort.Rows.Count == 3)
            {
                MessageBox.Show("A maximum of 3 sort criteria are allowed.", "Too Many Criteria", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;

            }
            DataRow dr = m_frmParentQuery.GetSelectedPropertyRow();

            if (dr == null)
            {
                MessageBox.Show("Please select a sort value on the left.", "No Sort Value", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The TAG column of the parent form's property row holds a QuestionType.
            QuestionType qtProp = (QuestionType)dr["TAG"];
            // don't allow the GPS answer type
            if (qtProp.BiomeDataType.InputMethod.AnswerType == "GPS Location")
            {
                MessageBox.Show("Sorting by this question is currently unsupported.", "Unable to Sort", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;


            }
            // is it already sorting on that?
            if (this.CheckForExistingSort(qtProp))
            {
                MessageBox.Show("Already sorting by that property. Please select a different Question.", "Question Sort", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Sort s = new Sort();
            // The new sort goes last. For example, with two rows present, it gets sequence 3.
            s.SequenceNumber = m_dtSort.Rows.Count + 1;
            s.SortOn = qtProp;
            s.SortOrder = SortOrder.Ascending;
            // insert the row
            plQueryInfo.AddSortRow(s, m_dtSort, false);

        }

        /// <summary>
        /// Deletes the focused sort and renumbers the rows that remain; it does nothing when no row
        /// is focused.
        /// </summary>
        private void m_btnRemoveSort_Click(object sender, EventArgs e)
        {
            #region changed event
            if (m_changed != null)
            {
                m_changed();
            }
            #endregion
            DevExpress.XtraGrid.Views.Grid.GridView gvSort = (DevExpress.XtraGrid.Views.Grid.GridView)this.m_gcSort.MainView;
            gvSort.GridControl.Focus();
            int iRow = gvSort.FocusedRowHandle;
            if (iRow < 0)
            {
                return;
            }
            m_dtSort.Rows.RemoveAt(iRow);
            plQueryInfo.SetSortSequences(m_dtSort);
        }
        #endregion
        
        #region private helpers

        /// <summary>
        /// Reports whether any row's Sort already targets a question with the same Guid. It returns
        /// false if the table is empty or if reading a row throws.
        /// </summary>
        private bool CheckForExistingSort(QuestionType _aqtQuestionType)
        {
            try
            {
                foreach (DataRow dr in m_dtSort.Rows)
                {
                    // Reads the Sort object by column position 3, not by name.
                    Sort sSort = (Sort)dr[3];
                    if (sSort.SortOn.Guid == _aqtQuestionType.Guid)
                    {
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        #endregion
        
        #region windows stuff
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlQuerySortPanel));
            this.lblSort = new System.Windows.Forms.Label();
            this.m_btnSortReverse = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnRemoveSort = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnAddSort = new DevExpress.XtraEditors.SimpleButton();
            this.m_ctrlSorts = new NorreRex.UI.InterfaceLayer.QueryCreation.ctrlQuerySort();
            this.m_lblIndication = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblSort
            // 
            this.lblSort.AutoSize = true;
            this.lblSort.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblSort.Location = new System.Drawing.Point(83, 4);
            this.lblSort.Name = "lblSort";
            this.lblSort.Size = new System.Drawing.Size(82, 17);
            this.lblSort.TabIndex = 15;
            this.lblSort.Text = "Sort Order";
            // 
            // m_btnSortReverse
            // 
            this.m_btnSortReverse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSortReverse.Image = ((System.Drawing.Image)(resources.GetObject("m_btnSortReverse.Image")));
            this.m_btnSortReverse.Location = new System.Drawing.Point(434, 4);
            this.m_btnSortReverse.Name = "m_btnSortReverse";
            this.m_btnSortReverse.Size = new System.Drawing.Size(104, 23);
            this.m_btnSortReverse.TabIndex = 2;
            this.m_btnSortReverse.Text = "Sort Reverse";
            this.m_btnSortReverse.Click += new System.EventHandler(this.m_btnSortReverse_Click);
            // 
            // m_btnRemoveSort
            // 
            this.m_btnRemoveSort.Image = ((System.Drawing.Image)(resources.GetObject("m_btnRemoveSort.Image")));
            this.m_btnRemoveSort.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.m_btnRemoveSort.Location = new System.Drawing.Point(6, 107);
            this.m_btnRemoveSort.Name = "m_btnRemoveSort";
            this.m_btnRemoveSort.Size = new System.Drawing.Size(55, 23);
            this.m_btnRemoveSort.TabIndex = 4;
            this.m_btnRemoveSort.Click += new System.EventHandler(this.m_btnRemoveSort_Click);
            // 
            // m_btnMoveDown
            // 
            this.m_btnMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("m_btnMoveDown.Image")));
            this.m_btnMoveDown.Location = new System.Drawing.Point(342, 4);
            this.m_btnMoveDown.Name = "m_btnMoveDown";
            this.m_btnMoveDown.Size = new System.Drawing.Size(86, 23);
            this.m_btnMoveDown.TabIndex = 1;
            this.m_btnMoveDown.Text = "Move Down";
            this.m_btnMoveDown.Click += new System.EventHandler(this.m_btnMoveDown_Click);
            // 
            // m_btnMoveUp
            // 
            this.m_btnMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("m_btnMoveUp.Image")));
            this.m_btnMoveUp.Location = new System.Drawing.Point(250, 4);
            this.m_btnMoveUp.Name = "m_btnMoveUp";
            this.m_btnMoveUp.Size = new System.Drawing.Size(86, 23);
            this.m_btnMoveUp.TabIndex = 0;
            this.m_btnMoveUp.Text = "Move Up";
            this.m_btnMoveUp.Click += new System.EventHandler(this.m_btnMoveUp_Click);
            // 
            // m_btnAddSort
            // 
            this.m_btnAddSort.Image = ((System.Drawing.Image)(resources.GetObject("m_btnAddSort.Image")));
            this.m_btnAddSort.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.m_btnAddSort.Location = new System.Drawing.Point(6, 51);
            this.m_btnAddSort.Name = "m_btnAddSort";
            this.m_btnAddSort.Size = new System.Drawing.Size(55, 23);
            this.m_btnAddSort.TabIndex = 3;
            this.m_btnAddSort.Click += new System.EventHandler(this.m_btnAddSort_Click);
            // 
            // m_ctrlSorts
            // 
            this.m_ctrlSorts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ctrlSorts.Location = new System.Drawing.Point(86, 31);
            this.m_ctrlSorts.Name = "m_ctrlSorts";
            this.m_ctrlSorts.Size = new System.Drawing.Size(453, 129);
            this.m_ctrlSorts.TabIndex = 5;
            // 
            // m_lblIndication
            // 
            this.m_lblIndication.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblIndication.AutoSize = true;
            this.m_lblIndication.Location = new System.Drawing.Point(214, 163);
            this.m_lblIndication.Name = "m_lblIndication";
            this.m_lblIndication.Size = new System.Drawing.Size(325, 13);
            this.m_lblIndication.TabIndex = 17;
            this.m_lblIndication.Text = "Grayed out rows indicate they were inherited from another query.";
            this.m_lblIndication.Visible = false;
            // 
            // ctrlQuerySortPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lblIndication);
            this.Controls.Add(this.m_ctrlSorts);
            this.Controls.Add(this.lblSort);
            this.Controls.Add(this.m_btnSortReverse);
            this.Controls.Add(this.m_btnRemoveSort);
            this.Controls.Add(this.m_btnMoveDown);
            this.Controls.Add(this.m_btnMoveUp);
            this.Controls.Add(this.m_btnAddSort);
            this.Name = "ctrlQuerySortPanel";
            this.Size = new System.Drawing.Size(542, 176);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblSort;
        private DevExpress.XtraEditors.SimpleButton m_btnSortReverse;
        private DevExpress.XtraEditors.SimpleButton m_btnRemoveSort;
        private DevExpress.XtraEditors.SimpleButton m_btnMoveDown;
        private DevExpress.XtraEditors.SimpleButton m_btnMoveUp;
        private DevExpress.XtraEditors.SimpleButton m_btnAddSort;
        /// <summary>
        /// Hosts the grid that m_gcSort is taken from in the constructor.
        /// </summary>
        private NorreRex.UI.InterfaceLayer.QueryCreation.ctrlQuerySort m_ctrlSorts;
        private System.Windows.Forms.Label m_lblIndication;
        #endregion
        
    }
}
