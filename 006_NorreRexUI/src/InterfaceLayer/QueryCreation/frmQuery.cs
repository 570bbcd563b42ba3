/*
 * A WinForms dialog for building a query: a parameter list sits on the left, sort and filter
 * panels on the right, and buttons execute, save, cancel or convert it. Each constructor stores
 * its flags, builds the controls, optionally switches to a mode, then calls SetControls to fill
 * the labels, initialize the panels and hook their change events. Every sort or filter change
 * marks the form dirty and restarts a background thread that rebuilds the query through BuildQuery
 * and counts its results. The thread posts the count back to the UI thread with BeginInvoke.
 * BuildQuery copies the panels' non-inherited rows and the checkbox settings into the Query
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using NorreRex.Handlers;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Query;
using NorreRex.UI;
using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.Queries;
using NorreRex.UI.Enums;
using NorreRex.UI.PresentationLayer.Queries;
using NorreRex.Enums;
using NorreRex.Managers;
using NorreRex.Controllers;
namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    using Query = NorreRex.Objects.Query;

    /// <summary>
    /// Query editor form; the query object itself is held by the base class, which receives it in
    /// every constructor.
    /// </summary>
    public class frmQuery : frmAbstractQuery
    {
        public NorreRex.Objects.Query ParentQuery { get; set; }
        public bool ShowDynamicProps { get; set; }
        public bool ShowPosition { get; set; }

        /// <summary>
        /// Reports true unless the sort layout item is hidden with Never; setting true forces
        /// Always rather than restoring any earlier visibility.
        /// </summary>
        public bool ShowSorts
        {
            get
            {
                if (m_lciSorts.Visibility != DevExpress.XtraLayout.Utils.LayoutVisibility.Never)
                    return true;
                else
                    return false;
            }
            set
            {
                if (!value)
                    m_lciSorts.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                else
                    m_lciSorts.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
        }

        public bool ShowExecute
        {
            get { return this.btnExecute.Visible; }
            set { this.btnExecute.Visible = value; }
        }

        public bool ShowSave
        {
            get { return this.btnSave.Visible; }
            set { this.btnSave.Visible = value; }
        }

        #region A2E Details
        /// <summary>
        /// Set by SetQueryType only when the query covers exactly one object type; it stays null
        /// for zero or several types.
        /// </summary>
        AbstractDocumentType m_itDocumentType = null;
        #endregion

        /// <summary>
        /// Guards the restart of the row-count thread so that two quick changes cannot each start a
        /// thread without stopping the other.
        /// </summary>
        private object m_lock = new object();
        private Thread m_updateThread;
        /// <summary>
        /// Holds -1 while a count is being calculated; the worker thread writes it and
        /// SetRowCountText reads it on the UI thread.
        /// </summary>
        private int m_rowCount;

        /// <summary>
        /// Set by both A2E mode and Bon selection mode; SetQueryType reads it to hide the aggregate
        /// checkbox and passes it to the parameter list.
        /// </summary>
        private bool m_a2EMode = false;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton btnExecute;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.Label lblRecords;
        private DevExpress.XtraEditors.MemoEdit txtPath;
        private DevExpress.XtraEditors.SplitContainerControl splitCC;
        private System.Windows.Forms.Label lblHelp;
        private System.Windows.Forms.Label lblProperties;
        private System.Windows.Forms.Label lblName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private ctrlQueryFilterPanel m_ctrlFilterPanel;
        private ctrlQuerySortPanel m_ctrlSortPanel;
        private DevExpress.XtraLayout.LayoutControlItem m_lciFilters;
        private DevExpress.XtraLayout.LayoutControlItem m_lciSorts;
        private System.Windows.Forms.PictureBox m_ivCustomGridLayout;
        private System.Windows.Forms.Label m_lblGridLayout;
        private DevExpress.XtraEditors.SimpleButton m_btnClearGridLayout;
        private System.Windows.Forms.Panel m_pnlCustomGridLayout;
        private System.Windows.Forms.CheckBox m_chkUseAggregate;
        private System.Windows.Forms.CheckBox m_chkApplyToInstance;
        private DevExpress.XtraEditors.SimpleButton m_btnConvertQuery;

        #region Construction
        public frmQuery(NorreRex.Objects.Query _query, bool _bShowDynamicProps):base(_query)
        {
            // The flag is stored before InitializeComponent because SetControls, which runs
            // afterwards, passes it to the parameter list.
            ShowDynamicProps = _bShowDynamicProps;

            InitializeComponent();
            SetControls();
        }

        public frmQuery(NorreRex.Objects.Query _query, bool _bShowDynamicProps, bool _bShowPosition)
            : base(_query)
        {
            ShowPosition = _bShowPosition;
            ShowDynamicProps = _bShowDynamicProps;

            InitializeComponent();
            SetControls();
        }

        public frmQuery(NorreRex.Objects.Query _query, NorreRex.Objects.Query _parentQuery, bool _bShowDynamicProps)
            : base(_query)
        {
            ShowDynamicProps = _bShowDynamicProps;

            ParentQuery = _parentQuery;

            InitializeComponent();
            SetControls();
        }

        public frmQuery(NorreRex.Objects.Query _query, NorreRex.Objects.Query _parentQuery, bool _bShowDynamicProps, QueryMode _queryMode)
            : base(_query)
        {
            ShowDynamicProps = _bShowDynamicProps;

            ParentQuery = _parentQuery;

            InitializeComponent();

            // SetMode must follow InitializeComponent because it changes controls, and it must
            // precede SetControls because SetQueryType reads m_a2EMode.
            SetMode(_queryMode);
            SetControls();
        }

        public frmQuery(NorreRex.Objects.Query _query, bool _bShowDynamicProps, bool _bShowPosition, QueryMode _queryMode)
            : base(_query)
        {
            ShowPosition = _bShowPosition;
            ShowDynamicProps = _bShowDynamicProps;

            InitializeComponent();
            SetMode(_queryMode);
            SetControls();
        }

        /// <summary>
        /// Any mode other than A2E or Bon selection keeps the designer defaults.
        /// </summary>
        private void SetMode(QueryMode _queryMode)
        {
            switch (_queryMode)
            {
                case QueryMode.A2EMode:
                    ShowA2EMode();
                    break;
                case QueryMode.BonSelection:
                    ShowBonSelectionMode();
                    break;
                default:
                    //do nothing for now
                    break;
            }
        }

        private void ShowA2EMode()
        {
            // Turns off the base class check against existing queries, hides sorting and Execute,
            // and shows the instance-data checkbox.
            this.CheckAgainstExistingQueries = false;

            this.ShowSorts = false;
            this.ShowExecute = false;
            this.lblHelp.Text = "Select a property from the left and Add it to the filter area.";
            this.lblName.Text = "Asset Type Name:";

            m_a2EMode = true;
            m_ctrlFilterPanel.A2EMode = true;
            m_chkApplyToInstance.Visible = true;
        }

        private void ShowBonSelectionMode()
        {
            // Same as A2E mode except that Execute stays visible and Save is hidden, so the query
            // can be run but not stored.
            this.CheckAgainstExistingQueries = false;

            this.ShowSorts = false;
            this.ShowExecute = true;
            this.ShowSave = false;
            this.lblHelp.Text = "Select a property from the left and Add it to the filter area.";
            this.lblName.Text = "Asset Type Name:";

            m_a2EMode = true;
            m_ctrlFilterPanel.A2EMode = true;
            m_chkApplyToInstance.Visible = true;
        }
        #endregion

        #region Methods
        private ctrlQueryParameters m_qpParams;

        private void SetControls()
        {
            // The conversion button appears only when the cached server-indexing flag is on.
            m_btnConvertQuery.Visible = MobileCoreController.GetInstance().MemoryCachedObjects.ServerIndexingEnabled;

            // The custom-layout panel shows only when the query carries a non-empty stored grid
            // layout.
            if (m_currentQuery != null && !string.IsNullOrEmpty(m_currentQuery.GridLayout))
            {
                m_pnlCustomGridLayout.Visible = true;
            }
            else
            {
                m_pnlCustomGridLayout.Visible = false;
            }

            // SetQueryType runs before the panels are initialized, so the parameter list already
            // knows the document type.
            SetQueryType();

            m_ctrlFilterPanel.Initialize(this.Query, this.ParentQuery, this);
            m_ctrlSortPanel.Initialize(this.Query, this);

            // Starts the first background count at once, before the change handlers are attached
            // below.
            SetRowCount();

            m_ctrlFilterPanel.FilterChanged += m_ctrlFilterPanel_FilterChanged;
            m_ctrlSortPanel.Changed += m_ctrlSortPanel_Changed;

            if (m_currentQuery != null)
            {
                // The checkbox starts from the stored flag; BuildQuery writes it back only while
                // the checkbox is visible.
                m_chkApplyToInstance.Checked = m_currentQuery.AffectInstanceData;
            }
        }

        private void m_ctrlSortPanel_Changed()
        {
            m_bIsDirty = true;
            SetRowCount();
        }

        /// <summary>
        /// Builds the read-only path text from the group names of the query's object types; only
        /// item, inspection and form queries add names. For two types whose groups are named A and
        /// B, the loop yields "A || B || ", which the trim below turns into "A || B". A type whose
        /// group lookup returns null is skipped.
        /// </summary>
        private void SetQueryType()
        {
            string text = "";
            DocTypeManager dtManager = MobileCoreController.GetInstance().DocTypeManager;

            //set the group name vs. the actual name
            foreach (Guid current in Query.ObjectTypeGuids)
            {
                switch (Query.QueryType)
                {
                    case QueryTypes.Item:
                    case QueryTypes.Inspection:
                    case QueryTypes.Form:
                        NorreRex.Objects.DataObject inspType = dtManager.GetDocTypeGroupUltraLite(current);
                        if (inspType != null)
                        {
                            text = text + inspType.Name;
                            text += " || ";
                        }
                        break;
                    default:
                        break;
                }
            }

            if (text.EndsWith(" || "))
            {
                // Removes the four characters of the last separator.
                text = text.Substring(0, text.Length - 4);
            }

            m_itDocumentType = null;

            if (Query.ObjectTypeGuids.Count == 1)
            {
                m_itDocumentType = dtManager.GetDocTypeGroup<AbstractDocumentType>(this.Query.ObjectTypeGuids[0]);
            }

            // With several types this passes a null document type to the parameter list.
            m_qpParams.InitializeDocument(m_itDocumentType, ShowDynamicProps, ShowPosition, m_a2EMode);

            if (m_a2EMode)
            {
                m_chkUseAggregate.Visible = false;
                m_chkUseAggregate.Checked = false;
            }
            else
            {
                // Inspection queries default to calculated columns, form queries hide the option,
                // and all other types clear it.
                if (Query.QueryType == QueryTypes.Inspection)
                {
                    m_chkUseAggregate.Checked = true;
                }
                else if (Query.QueryType == QueryTypes.Form)
                {
                    m_chkUseAggregate.Visible = false;
                }
                else
                {
                    m_chkUseAggregate.Checked = false;                
                }
            }

            

            txtPath.Text = text;

            //overwrite with settings on query
            if (this.Query.UseAggregateColumns)
            {
                // This runs after the mode rules, so a stored aggregate flag re-checks the box
                // even where the rules hid it. The CheckedChanged handler then turns on aggregates
                // in the parameter list.
                m_chkUseAggregate.Checked = true;
            }
        }
        #endregion

        #region Event Handling
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing the form also raises FormClosing, which calls HandleClosing.
            Cancel();

            this.Close();
        }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            Execute();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Save();
            // The form closes only when Save reports SaveQuery; otherwise it stays open so the
            // user can correct the query.
            if (Result == CreateQueryDialogResult.SaveQuery)
            {
                this.Close();
            }
        }
        #endregion

        #region GetSelectedPropertyRow
        /// <summary>
        /// Assumes the parameter list's first child control is a GridControl whose main view is a
        /// GridView. It focuses the grid and returns the focused row's data. A negative handle,
        /// meaning no focused data row, gives null.
        /// </summary>
        public DataRow GetSelectedPropertyRow()
        {
            GridControl gc = (GridControl)(m_qpParams.Controls[0]);
            DevExpress.XtraGrid.Views.Grid.GridView gv = (DevExpress.XtraGrid.Views.Grid.GridView)gc.MainView;
            gv.GridControl.Focus();
            int handle = gv.FocusedRowHandle;
            if (handle >= 0)
            {
                System.Data.DataRow dr = gv.GetDataRow(handle);

                return dr;
            }

            return null;
        }
        #endregion

        #region BuildQuery
        protected override NorreRex.Objects.Query BuildQuery()
        {
            // Both criteria lists are cleared and refilled from the panels' tables, so calling
            // this repeatedly never duplicates entries. Each row's TAG column holds the Filter or
            // Sort object.
            Query.FilterCriteria.Clear();
            foreach (DataRow row in m_ctrlFilterPanel.DataTable.Rows)
            {
                if (row["INHERITED"] == null || ((Boolean)row["INHERITED"]) == false)//only add non-inherited filters
                {
                    Query.FilterCriteria.Add((Filter)row["TAG"]);
                }
            }

            Query.SortCriteria.Clear();
            foreach (DataRow row in m_ctrlSortPanel.DataTable.Rows)
            {
                if (row["INHERITED"] == null || ((Boolean)row["INHERITED"]) == false)//only add non-inherited sorts
                {
                    Query.SortCriteria.Add((Sort)row["TAG"]);
                }
            }

            this.Query.UseAggregateColumns = m_chkUseAggregate.Checked;
            // Instance-data inclusion is only written in the modes that show its checkbox; other
            // modes keep the stored value.
            if (m_chkApplyToInstance.Visible)
            {
                Query.AffectInstanceData = m_chkApplyToInstance.Checked;
            }
            // Every build attaches a new BONHandler backed by the local client data provider.
            Query.QueryBonHandler = new BONHandler(new LocalClientDataProvider(MobileCoreController.GetInstance()));

            return this.Query;
        }
        #endregion

        #region SetRowCount
        private void m_ctrlFilterPanel_FilterChanged()
        {
            m_bIsDirty = true;

            SetRowCount();
        }

        /// <summary>
        /// Under the lock, it resets the count, shows the calculating text, aborts and joins any
        /// running count thread, then starts a new one. After a burst of three filter edits, only
        /// the third thread is left to update the label.
        /// </summary>
        private void SetRowCount()
        {
            lock (m_lock)
            {
                m_rowCount = -1;
                lblRecords.Text = "Calculating query result count...";
                if (m_updateThread != null)
                {
                    m_updateThread.Abort();
                    m_updateThread.Join();
                }

                m_updateThread = new System.Threading.Thread(new ThreadStart(SetRowCount_proc));
                m_updateThread.Start();
            }
        }

        /// <summary>
        /// Runs on the worker thread. It wraps the freshly built query in a custom runner and takes
        /// its Test result as the count. It then posts SetRowCountText to the UI thread.
        /// </summary>
        private void SetRowCount_proc()
        {
            QueryManager qm = null;
            try
            {
                qm = new QueryManager(null, null, null, null, null, plQueryRunnerCreator.GenerateCustom(BuildQuery()), null);
                m_rowCount = qm.Test();
                this.BeginInvoke(new MethodInvoker(SetRowCountText));
            }
            catch (Exception ex)
            {
                // On failure, the exception is traced and the label keeps its calculating text.
                TraceFileHelper.Exception(ex);
            }
            finally
            {
                if (qm != null)
                {
                    qm.Dispose();
                }

                // Clearing the field lets the next SetRowCount start a thread without aborting one
                // that has already finished.
                m_updateThread = null;
            }
        }

        /// <summary>
        /// Counts of zero and -1 both read as no results; a count of 12 reads "This query will
        /// return 12 results." The disposal check covers a post that arrives after the form has
        /// closed.
        /// </summary>
        private void SetRowCountText()
        {
            if (lblRecords != null && !lblRecords.IsDisposed)
            {
                if (m_rowCount <= 0)
                {
                    lblRecords.Text = "This query will return no results.";
                }
                else
                {
                    lblRecords.Text = "This query will return " + m_rowCount + " results.";
                }

                lblRecords.Invalidate();
            }
        }
        #endregion

        private void frmQuery_FormClosing(object sender, FormClosingEventArgs e)
		{
            HandleClosing();
        }

        private void m_btnClearGridLayout_Click(object sender, EventArgs e)
        {
            // The stored layout is dropped only after the user confirms with OK.
            if (MessageBox.Show(this, "Are you sure you want to clear the custom grid layout for this query?", "Clear Layout", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                m_pnlCustomGridLayout.Visible = false;
                m_currentQuery.GridLayout = null;
            }
        }

        private void m_chkUseAggregate_CheckedChanged(object sender, EventArgs e)
        {
            // Shows or hides the calculated columns in the parameter list.
            this.m_qpParams.ShowAggregate = m_chkUseAggregate.Checked;
        }

        private void m_btnConvertQuery_Click(object sender, EventArgs e)
        {
            // The query is rebuilt first so the conversion dialog sees the current criteria, and
            // any earlier server query is cleared.
            BuildQuery();
            m_currentQuery.ServerIndexQuery = null;
            frmServerIndexQuery frmSIQ = new frmServerIndexQuery(m_currentQuery);
            if (frmSIQ.ShowDialog() == DialogResult.OK)
            {
                // On OK, this form adopts the conversion dialog's DialogResult and Result and then
                // closes. Any other answer calls Cancel but, unlike btnCancel_Click, does not call
                // Close.
                this.DialogResult = frmSIQ.DialogResult;
                this.Result = frmSIQ.Result;
                this.Close();
            }
            else
            {
                this.Cancel();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout: Save is the AcceptButton and Cancel the CancelButton. The instance-data
        /// checkbox starts hidden until a mode shows it, and the result label starts in its
        /// calculating state.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmQuery));
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnExecute = new DevExpress.XtraEditors.SimpleButton();
            this.lblRecords = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblProperties = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.Label();
            this.splitCC = new DevExpress.XtraEditors.SplitContainerControl();
            this.m_qpParams = new ctrlQueryParameters();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.m_ctrlSortPanel = new ctrlQuerySortPanel();
            this.m_ctrlFilterPanel = new ctrlQueryFilterPanel();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_lciSorts = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_lciFilters = new DevExpress.XtraLayout.LayoutControlItem();
            this.txtPath = new DevExpress.XtraEditors.MemoEdit();
            this.m_ivCustomGridLayout = new System.Windows.Forms.PictureBox();
            this.m_lblGridLayout = new System.Windows.Forms.Label();
            this.m_btnClearGridLayout = new DevExpress.XtraEditors.SimpleButton();
            this.m_pnlCustomGridLayout = new System.Windows.Forms.Panel();
            this.m_chkUseAggregate = new System.Windows.Forms.CheckBox();
            this.m_chkApplyToInstance = new System.Windows.Forms.CheckBox();
            this.m_btnConvertQuery = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitCC)).BeginInit();
            this.splitCC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciSorts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciFilters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ivCustomGridLayout)).BeginInit();
            this.m_pnlCustomGridLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.Location = new System.Drawing.Point(1323, 773);
            this.btnSave.Margin = new System.Windows.Forms.Padding(4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(168, 34);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save Query";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(18, 773);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Location = new System.Drawing.Point(210, 783);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(198, 21);
            this.labelControl1.TabIndex = 12;
            this.labelControl1.Text = "Query Results Preview:";
            // 
            // btnExecute
            // 
            this.btnExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExecute.Image = ((System.Drawing.Image)(resources.GetObject("btnExecute.Image")));
            this.btnExecute.Location = new System.Drawing.Point(1106, 773);
            this.btnExecute.Margin = new System.Windows.Forms.Padding(4);
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Size = new System.Drawing.Size(152, 34);
            this.btnExecute.TabIndex = 2;
            this.btnExecute.Text = "Execute Query";
            this.btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
            // 
            // lblRecords
            // 
            this.lblRecords.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRecords.AutoSize = true;
            this.lblRecords.Location = new System.Drawing.Point(414, 783);
            this.lblRecords.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblRecords.Name = "lblRecords";
            this.lblRecords.Size = new System.Drawing.Size(234, 19);
            this.lblRecords.TabIndex = 11;
            this.lblRecords.Text = "Calculating query result count...";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(18, 3);
            this.lblName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(173, 19);
            this.lblName.TabIndex = 17;
            this.lblName.Text = "Document Type Name:";
            // 
            // lblProperties
            // 
            this.lblProperties.AutoSize = true;
            this.lblProperties.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblProperties.Location = new System.Drawing.Point(18, 95);
            this.lblProperties.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblProperties.Name = "lblProperties";
            this.lblProperties.Size = new System.Drawing.Size(109, 24);
            this.lblProperties.TabIndex = 16;
            this.lblProperties.Text = "Questions";
            // 
            // lblHelp
            // 
            this.lblHelp.AutoSize = true;
            this.lblHelp.Location = new System.Drawing.Point(16, 61);
            this.lblHelp.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new System.Drawing.Size(851, 19);
            this.lblHelp.TabIndex = 15;
            this.lblHelp.Text = "Select a question type from the left and Add it to the sort area or the filter area on the right by using the arrow buttons";
            // 
            // splitCC
            // 
            this.splitCC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitCC.Location = new System.Drawing.Point(18, 124);
            this.splitCC.Margin = new System.Windows.Forms.Padding(4);
            this.splitCC.Name = "splitCC";
            this.splitCC.Panel1.Controls.Add(this.m_qpParams);
            this.splitCC.Panel1.MinSize = 200;
            this.splitCC.Panel1.Text = "Panel1";
            this.splitCC.Panel2.Controls.Add(this.layoutControl1);
            this.splitCC.Panel2.MinSize = 400;
            this.splitCC.Panel2.Text = "Panel2";
            this.splitCC.Size = new System.Drawing.Size(1473, 640);
            this.splitCC.SplitterPosition = 416;
            this.splitCC.TabIndex = 13;
            this.splitCC.Text = "splitContainerControl1";
            // 
            // m_qpParams
            // 
            this.m_qpParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_qpParams.Location = new System.Drawing.Point(0, 0);
            this.m_qpParams.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.m_qpParams.Name = "m_qpParams";
            this.m_qpParams.ShowAggregate = false;
            this.m_qpParams.Size = new System.Drawing.Size(416, 640);
            this.m_qpParams.TabIndex = 0;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomizationMenu = false;
            this.layoutControl1.Controls.Add(this.m_ctrlSortPanel);
            this.layoutControl1.Controls.Add(this.m_ctrlFilterPanel);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(4);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(1052, 640);
            this.layoutControl1.TabIndex = 13;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // m_ctrlSortPanel
            // 
            this.m_ctrlSortPanel.Location = new System.Drawing.Point(12, 12);
            this.m_ctrlSortPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_ctrlSortPanel.Name = "m_ctrlSortPanel";
            this.m_ctrlSortPanel.Size = new System.Drawing.Size(1028, 285);
            this.m_ctrlSortPanel.TabIndex = 0;
            // 
            // m_ctrlFilterPanel
            // 
            this.m_ctrlFilterPanel.A2EMode = false;
            this.m_ctrlFilterPanel.Location = new System.Drawing.Point(12, 301);
            this.m_ctrlFilterPanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_ctrlFilterPanel.Name = "m_ctrlFilterPanel";
            this.m_ctrlFilterPanel.Size = new System.Drawing.Size(1028, 327);
            this.m_ctrlFilterPanel.TabIndex = 1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_lciSorts,
            this.m_lciFilters});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1052, 640);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // m_lciSorts
            // 
            this.m_lciSorts.Control = this.m_ctrlSortPanel;
            this.m_lciSorts.CustomizationFormText = "m_lciSorts";
            this.m_lciSorts.Location = new System.Drawing.Point(0, 0);
            this.m_lciSorts.Name = "m_lciSorts";
            this.m_lciSorts.Size = new System.Drawing.Size(1032, 289);
            this.m_lciSorts.Text = "m_lciSorts";
            this.m_lciSorts.TextSize = new System.Drawing.Size(0, 0);
            this.m_lciSorts.TextVisible = false;
            // 
            // m_lciFilters
            // 
            this.m_lciFilters.Control = this.m_ctrlFilterPanel;
            this.m_lciFilters.CustomizationFormText = "m_lciFilters";
            this.m_lciFilters.Location = new System.Drawing.Point(0, 289);
            this.m_lciFilters.Name = "m_lciFilters";
            this.m_lciFilters.Size = new System.Drawing.Size(1032, 331);
            this.m_lciFilters.Text = "m_lciFilters";
            this.m_lciFilters.TextSize = new System.Drawing.Size(0, 0);
            this.m_lciFilters.TextVisible = false;
            // 
            // txtPath
            // 
            this.txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPath.Enabled = false;
            this.txtPath.Location = new System.Drawing.Point(18, 26);
            this.txtPath.Margin = new System.Windows.Forms.Padding(4);
            this.txtPath.Name = "txtPath";
            this.txtPath.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtPath.Size = new System.Drawing.Size(1473, 31);
            this.txtPath.TabIndex = 0;
            // 
            // m_ivCustomGridLayout
            // 
            this.m_ivCustomGridLayout.Image = ((System.Drawing.Image)(resources.GetObject("m_ivCustomGridLayout.Image")));
            this.m_ivCustomGridLayout.Location = new System.Drawing.Point(164, 10);
            this.m_ivCustomGridLayout.Margin = new System.Windows.Forms.Padding(4);
            this.m_ivCustomGridLayout.Name = "m_ivCustomGridLayout";
            this.m_ivCustomGridLayout.Size = new System.Drawing.Size(24, 23);
            this.m_ivCustomGridLayout.TabIndex = 22;
            this.m_ivCustomGridLayout.TabStop = false;
            // 
            // m_lblGridLayout
            // 
            this.m_lblGridLayout.AutoSize = true;
            this.m_lblGridLayout.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.m_lblGridLayout.Location = new System.Drawing.Point(4, 12);
            this.m_lblGridLayout.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lblGridLayout.Name = "m_lblGridLayout";
            this.m_lblGridLayout.Size = new System.Drawing.Size(155, 21);
            this.m_lblGridLayout.TabIndex = 23;
            this.m_lblGridLayout.Text = "Custom Grid Layout";
            this.m_lblGridLayout.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // m_btnClearGridLayout
            // 
            this.m_btnClearGridLayout.Location = new System.Drawing.Point(196, 4);
            this.m_btnClearGridLayout.Margin = new System.Windows.Forms.Padding(4);
            this.m_btnClearGridLayout.Name = "m_btnClearGridLayout";
            this.m_btnClearGridLayout.Size = new System.Drawing.Size(62, 34);
            this.m_btnClearGridLayout.TabIndex = 24;
            this.m_btnClearGridLayout.Text = "Clear";
            this.m_btnClearGridLayout.Click += new System.EventHandler(this.m_btnClearGridLayout_Click);
            // 
            // m_pnlCustomGridLayout
            // 
            this.m_pnlCustomGridLayout.Controls.Add(this.m_btnClearGridLayout);
            this.m_pnlCustomGridLayout.Controls.Add(this.m_lblGridLayout);
            this.m_pnlCustomGridLayout.Controls.Add(this.m_ivCustomGridLayout);
            this.m_pnlCustomGridLayout.Location = new System.Drawing.Point(1203, 722);
            this.m_pnlCustomGridLayout.Margin = new System.Windows.Forms.Padding(4);
            this.m_pnlCustomGridLayout.Name = "m_pnlCustomGridLayout";
            this.m_pnlCustomGridLayout.Size = new System.Drawing.Size(262, 42);
            this.m_pnlCustomGridLayout.TabIndex = 25;
            // 
            // m_chkUseAggregate
            // 
            this.m_chkUseAggregate.AutoSize = true;
            this.m_chkUseAggregate.Location = new System.Drawing.Point(430, 99);
            this.m_chkUseAggregate.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkUseAggregate.Name = "m_chkUseAggregate";
            this.m_chkUseAggregate.Size = new System.Drawing.Size(205, 23);
            this.m_chkUseAggregate.TabIndex = 26;
            this.m_chkUseAggregate.Text = "Use Calculated Columns";
            this.m_chkUseAggregate.UseVisualStyleBackColor = true;
            this.m_chkUseAggregate.CheckedChanged += new System.EventHandler(this.m_chkUseAggregate_CheckedChanged);
            // 
            // m_chkApplyToInstance
            // 
            this.m_chkApplyToInstance.AutoSize = true;
            this.m_chkApplyToInstance.Location = new System.Drawing.Point(1300, 96);
            this.m_chkApplyToInstance.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkApplyToInstance.Name = "m_chkApplyToInstance";
            this.m_chkApplyToInstance.Size = new System.Drawing.Size(188, 23);
            this.m_chkApplyToInstance.TabIndex = 27;
            this.m_chkApplyToInstance.Text = "Include Instance Data";
            this.m_chkApplyToInstance.UseVisualStyleBackColor = true;
            this.m_chkApplyToInstance.Visible = false;
            // 
            // m_btnConvertQuery
            // 
            this.m_btnConvertQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnConvertQuery.Location = new System.Drawing.Point(886, 775);
            this.m_btnConvertQuery.Margin = new System.Windows.Forms.Padding(4);
            this.m_btnConvertQuery.Name = "m_btnConvertQuery";
            this.m_btnConvertQuery.Size = new System.Drawing.Size(210, 34);
            this.m_btnConvertQuery.TabIndex = 28;
            this.m_btnConvertQuery.Text = "Convert to Server Query";
            this.m_btnConvertQuery.Click += new System.EventHandler(this.m_btnConvertQuery_Click);
            // 
            // frmQuery
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1512, 824);
            this.Controls.Add(this.m_btnConvertQuery);
            this.Controls.Add(this.m_chkApplyToInstance);
            this.Controls.Add(this.m_chkUseAggregate);
            this.Controls.Add(this.m_pnlCustomGridLayout);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnExecute);
            this.Controls.Add(this.lblRecords);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblProperties);
            this.Controls.Add(this.lblHelp);
            this.Controls.Add(this.splitCC);
            this.Controls.Add(this.txtPath);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MinimumSize = new System.Drawing.Size(1016, 591);
            this.Name = "frmQuery";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Query";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmQuery_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.splitCC)).EndInit();
            this.splitCC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciSorts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciFilters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ivCustomGridLayout)).EndInit();
            this.m_pnlCustomGridLayout.ResumeLayout(false);
            this.m_pnlCustomGridLayout.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
