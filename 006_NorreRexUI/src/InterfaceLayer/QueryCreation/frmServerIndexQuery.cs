/*
 * Hosts a condition-builder control for editing a query's server index query text as a dialog. The
 * constructor seeds the editor from the stored text, or builds a default or filter-sort query when
 * none is stored. Execute and Save first copy the builder's Equation into m_currentQuery and then
 * call the inherited Execute or Save. Test Query runs the current text without changing the stored
 * query, and Format rewrites the text as indented JSON. The dialog reports OK only after a save
 * that sets Result to SaveQuery; closing any other way reports Cancel.
 */
namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
	#region Using directives

	using NorreRex.Controllers;
	using NorreRex.Query;
	using System;
	using System.Collections.Generic;

	using System.ComponentModel;
	using System.Windows.Forms;
	using NorreRex.Interfaces;
	using DevExpress.XtraEditors;
	using NorreRex.Objects;
	using NorreRex.Constants;
	using NorreRex.Helpers;
	using NorreRex.LocalStorage.Query;
	using NorreRex.UI.InterfaceLayer.ConditionControls;

	#endregion

	public class frmServerIndexQuery : frmAbstractQuery
	{
		#region Data Members

		/// <summary>
		/// Created in the constructor rather than in InitializeComponent, so it is null until the
		/// constructor has run.
		/// </summary>
		public NorreRex.UI.InterfaceLayer.ConditionControls.ctrlBONBuilder BONBuilder;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraEditors.SimpleButton m_cmdSaveQuery;
		private DevExpress.XtraEditors.SimpleButton m_cmdExecuteQuery;
		private DevExpress.XtraEditors.SimpleButton m_cmdCancel;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem lciCancelButton;
		private DevExpress.XtraLayout.LayoutControlItem lciExecuteButton;
		private DevExpress.XtraLayout.LayoutControlItem lciSaveButton;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private System.Windows.Forms.Panel m_pnlQueryHolder;
		private DevExpress.XtraLayout.LayoutControlItem lciQueryPanel;
		private DevExpress.XtraEditors.SimpleButton m_btnTestQuery;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraEditors.SimpleButton m_btnFormat;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;

		#endregion

		#region Constructors

		public frmServerIndexQuery(NorreRex.Objects.Query _query) : base(_query) 
		{
			InitializeComponent();

			BONBuilder = new NorreRex.UI.InterfaceLayer.ConditionControls.ctrlBONBuilder( true );
			BONBuilder.Dock = DockStyle.Fill;
            BONBuilder.OnValueChanged += BONBuilderOnOnValueChanged;

		    string applyFilterSortQuery = null;

			//If user query is blank then use the default
            if (String.IsNullOrEmpty(m_currentQuery.ServerIndexQuery))
            {
                // The setting is unboxed with a direct cast, so it must be stored as a boxed int
                // or this line throws.
                var maxResults = (int) MobileCoreController.GetInstance().SettingManager["SI_MAX_QUERY_RESULTS"];
                var docTypes = MobileCoreController.GetInstance().MemoryCachedObjects.DocTypeGuids;
                
                //Use a filter sort query
                if (_query == null || (_query.FilterCriteria.Count == 0 && _query.SortCriteria.Count == 0))
                {
                    applyFilterSortQuery = ServerIndexQueryHelper.GetDefaultFilterSortQuery(m_currentQuery, maxResults, docTypes);
                }
                else
                {
                    //This is a normal filter sort query
                    applyFilterSortQuery = ServerIndexQueryHelper.GetQuery(_query, docTypes, maxResults);
                }
            }
            else
            {
                applyFilterSortQuery = m_currentQuery.ServerIndexQuery;
            }

			//Make it into an expression
            var expression = new BonExpression {Expression = applyFilterSortQuery };

            //Set the control to an expression
            BONBuilder.SetExpression(expression, false, "Server Query");

			//Add the query to the holder
            m_pnlQueryHolder.Controls.Clear();
			// The panel is cleared first so that only this one builder fills it.
			m_pnlQueryHolder.Controls.Add(BONBuilder);

			// This is the default result, so every close path except a successful save reports
			// Cancel.
			this.DialogResult = DialogResult.Cancel;
		}
		#endregion

		private void BONBuilderOnOnValueChanged(object sender, ctrlBONBuilder.ValueChangedEventArgs eventArgs)
		{
            // Dirty means the text differs from the stored text, so editing the text back to its
            // original value clears the flag again.
            m_bIsDirty = m_currentQuery.ServerIndexQuery != eventArgs.ExpressionText;
		}

		private void m_cmdCancel_Click(object sender, System.EventArgs e)
		{
			Cancel();
			Close();
		}

		private void m_cmdExecuteQuery_Click(object sender, System.EventArgs e)
		{
            try
            {
                // The editor text is written into the query before Execute is called, so the
                // current edit is the one that runs.
                m_currentQuery.ServerIndexQuery = BONBuilder.Equation;
				Execute();
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown, so the caller still sees the failure.
                NorreRex.Helpers.TraceFileHelper.Exception(ex);
                throw;
            }
		}

		private void m_cmdSaveQuery_Click(object sender, System.EventArgs e)
		{
			m_currentQuery.ServerIndexQuery = BONBuilder.Equation;
			Save();
			// Save can leave Result at another value, in which case the form stays open so the
			// user can keep editing.
			if (Result == CreateQueryDialogResult.SaveQuery)
			{
				this.DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void frmServerIndexQuery_FormClosing(object sender, FormClosingEventArgs e)
		{
			HandleClosing();
		}
        
        private void m_btnTestQuery_Click(object sender, EventArgs e)
        {
            try
            {
                var controller = MobileCoreController.GetInstance();
                var handler = new Handlers.BONHandler(new NorreRex.Query.LocalClientDataProvider(controller));
                // The runner gets a new Query that holds only the current equation, so testing
                // never touches m_currentQuery.
                var lsq = new FilterSortServerIndexQueryRunner(controller.DataCacheManager,
                                                               controller.AppCommAgent,
                                                               controller.MemoryCachedObjects.DocTypeGuids,
                                                               new NorreRex.Objects.Query {ServerIndexQuery = BONBuilder.Equation},
                                                               0, handler);
                
                var rows = lsq.TestRun();
                MessageBox.Show(String.Format("The current query would return {0} results", rows), "Test Query Results", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                NorreRex.Helpers.TraceFileHelper.Exception(ex);
                MessageBox.Show(String.Format("Failed to test the query, {0}", ex.Message), "Test Query Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void m_btnFormat_Click(object sender, EventArgs e)
        {
            try
            {
                // If prettifying throws, the assignment is skipped and the text stays as it was.
                // SetExpression then shows the reformatted text in the builder.
                BONBuilder.Expression.Expression = ServerIndexQueryHelper.JsonPrettify(BONBuilder.Expression.Expression);
                BONBuilder.SetExpression(BONBuilder.Expression, false, "Server Query");
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Unable to Format Query", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
           
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base form
		/// release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a single layout control: the query panel fills the top, and the Cancel, Format,
		/// Test, Execute and Save buttons sit in one row at the bottom.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmServerIndexQuery));
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.m_btnFormat = new DevExpress.XtraEditors.SimpleButton();
			this.m_btnTestQuery = new DevExpress.XtraEditors.SimpleButton();
			this.m_pnlQueryHolder = new System.Windows.Forms.Panel();
			this.m_cmdSaveQuery = new DevExpress.XtraEditors.SimpleButton();
			this.m_cmdExecuteQuery = new DevExpress.XtraEditors.SimpleButton();
			this.m_cmdCancel = new DevExpress.XtraEditors.SimpleButton();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciCancelButton = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lciExecuteButton = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciSaveButton = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciQueryPanel = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciCancelButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciExecuteButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciSaveButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciQueryPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.m_btnFormat);
			this.layoutControl1.Controls.Add(this.m_btnTestQuery);
			this.layoutControl1.Controls.Add(this.m_pnlQueryHolder);
			this.layoutControl1.Controls.Add(this.m_cmdSaveQuery);
			this.layoutControl1.Controls.Add(this.m_cmdExecuteQuery);
			this.layoutControl1.Controls.Add(this.m_cmdCancel);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1041, 296, 250, 350);
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(662, 504);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// m_btnFormat
			// 
			this.m_btnFormat.Location = new System.Drawing.Point(273, 470);
			this.m_btnFormat.Name = "m_btnFormat";
			this.m_btnFormat.Size = new System.Drawing.Size(78, 22);
			this.m_btnFormat.StyleController = this.layoutControl1;
			this.m_btnFormat.TabIndex = 10;
			this.m_btnFormat.Text = "Format";
			this.m_btnFormat.Click += new System.EventHandler(this.m_btnFormat_Click);
			// 
			// m_btnTestQuery
			// 
			this.m_btnTestQuery.Image = ((System.Drawing.Image)(resources.GetObject("m_btnTestQuery.Image")));
			this.m_btnTestQuery.Location = new System.Drawing.Point(355, 470);
			this.m_btnTestQuery.Name = "m_btnTestQuery";
			this.m_btnTestQuery.Size = new System.Drawing.Size(84, 22);
			this.m_btnTestQuery.StyleController = this.layoutControl1;
			this.m_btnTestQuery.TabIndex = 9;
			this.m_btnTestQuery.Text = "Test Query";
			this.m_btnTestQuery.Click += new System.EventHandler(this.m_btnTestQuery_Click);
			// 
			// m_pnlQueryHolder
			// 
			this.m_pnlQueryHolder.Location = new System.Drawing.Point(12, 12);
			this.m_pnlQueryHolder.Name = "m_pnlQueryHolder";
			this.m_pnlQueryHolder.Size = new System.Drawing.Size(638, 454);
			this.m_pnlQueryHolder.TabIndex = 8;
			// 
			// m_cmdSaveQuery
			// 
			this.m_cmdSaveQuery.Image = ((System.Drawing.Image)(resources.GetObject("m_cmdSaveQuery.Image")));
			this.m_cmdSaveQuery.Location = new System.Drawing.Point(556, 470);
			this.m_cmdSaveQuery.Name = "m_cmdSaveQuery";
			this.m_cmdSaveQuery.Size = new System.Drawing.Size(94, 22);
			this.m_cmdSaveQuery.StyleController = this.layoutControl1;
			this.m_cmdSaveQuery.TabIndex = 7;
			this.m_cmdSaveQuery.Text = "&Save Query";
			this.m_cmdSaveQuery.Click += new System.EventHandler(this.m_cmdSaveQuery_Click);
			// 
			// m_cmdExecuteQuery
			// 
			this.m_cmdExecuteQuery.Image = ((System.Drawing.Image)(resources.GetObject("m_cmdExecuteQuery.Image")));
			this.m_cmdExecuteQuery.Location = new System.Drawing.Point(443, 470);
			this.m_cmdExecuteQuery.Name = "m_cmdExecuteQuery";
			this.m_cmdExecuteQuery.Size = new System.Drawing.Size(109, 22);
			this.m_cmdExecuteQuery.StyleController = this.layoutControl1;
			this.m_cmdExecuteQuery.TabIndex = 6;
			this.m_cmdExecuteQuery.Text = "&Execute Query";
			this.m_cmdExecuteQuery.Click += new System.EventHandler(this.m_cmdExecuteQuery_Click);
			// 
			// m_cmdCancel
			// 
			this.m_cmdCancel.Image = ((System.Drawing.Image)(resources.GetObject("m_cmdCancel.Image")));
			this.m_cmdCancel.Location = new System.Drawing.Point(12, 470);
			this.m_cmdCancel.Name = "m_cmdCancel";
			this.m_cmdCancel.Size = new System.Drawing.Size(99, 22);
			this.m_cmdCancel.StyleController = this.layoutControl1;
			this.m_cmdCancel.TabIndex = 5;
			this.m_cmdCancel.Text = "&Cancel";
			this.m_cmdCancel.Click += new System.EventHandler(this.m_cmdCancel_Click);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.CustomizationFormText = "Root";
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.lciCancelButton,
			this.emptySpaceItem1,
			this.lciExecuteButton,
			this.lciSaveButton,
			this.lciQueryPanel,
			this.layoutControlItem1,
			this.layoutControlItem2});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Size = new System.Drawing.Size(662, 504);
			this.layoutControlGroup1.Text = "Root";
			this.layoutControlGroup1.TextVisible = false;
			// 
			// lciCancelButton
			// 
			this.lciCancelButton.Control = this.m_cmdCancel;
			this.lciCancelButton.CustomizationFormText = "Cancel Button";
			this.lciCancelButton.Location = new System.Drawing.Point(0, 458);
			this.lciCancelButton.Name = "lciCancelButton";
			this.lciCancelButton.Size = new System.Drawing.Size(103, 26);
			this.lciCancelButton.Text = "Cancel Button";
			this.lciCancelButton.TextSize = new System.Drawing.Size(0, 0);
			this.lciCancelButton.TextToControlDistance = 0;
			this.lciCancelButton.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
			this.emptySpaceItem1.Location = new System.Drawing.Point(103, 458);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(158, 26);
			this.emptySpaceItem1.Text = "emptySpaceItem1";
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciExecuteButton
			// 
			this.lciExecuteButton.Control = this.m_cmdExecuteQuery;
			this.lciExecuteButton.CustomizationFormText = "Execute Button";
			this.lciExecuteButton.Location = new System.Drawing.Point(431, 458);
			this.lciExecuteButton.Name = "lciExecuteButton";
			this.lciExecuteButton.Size = new System.Drawing.Size(113, 26);
			this.lciExecuteButton.Text = "Execute Button";
			this.lciExecuteButton.TextSize = new System.Drawing.Size(0, 0);
			this.lciExecuteButton.TextToControlDistance = 0;
			this.lciExecuteButton.TextVisible = false;
			// 
			// lciSaveButton
			// 
			this.lciSaveButton.Control = this.m_cmdSaveQuery;
			this.lciSaveButton.CustomizationFormText = "Save Button";
			this.lciSaveButton.Location = new System.Drawing.Point(544, 458);
			this.lciSaveButton.Name = "lciSaveButton";
			this.lciSaveButton.Size = new System.Drawing.Size(98, 26);
			this.lciSaveButton.Text = "Save Button";
			this.lciSaveButton.TextSize = new System.Drawing.Size(0, 0);
			this.lciSaveButton.TextToControlDistance = 0;
			this.lciSaveButton.TextVisible = false;
			// 
			// lciQueryPanel
			// 
			this.lciQueryPanel.Control = this.m_pnlQueryHolder;
			this.lciQueryPanel.CustomizationFormText = "Query Panel";
			this.lciQueryPanel.Location = new System.Drawing.Point(0, 0);
			this.lciQueryPanel.Name = "lciQueryPanel";
			this.lciQueryPanel.Size = new System.Drawing.Size(642, 458);
			this.lciQueryPanel.Text = "Query Panel";
			this.lciQueryPanel.TextSize = new System.Drawing.Size(0, 0);
			this.lciQueryPanel.TextToControlDistance = 0;
			this.lciQueryPanel.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.m_btnTestQuery;
			this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
			this.layoutControlItem1.Location = new System.Drawing.Point(343, 458);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(88, 26);
			this.layoutControlItem1.Text = "layoutControlItem1";
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextToControlDistance = 0;
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.m_btnFormat;
			this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
			this.layoutControlItem2.Location = new System.Drawing.Point(261, 458);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(82, 26);
			this.layoutControlItem2.Text = "layoutControlItem2";
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextToControlDistance = 0;
			this.layoutControlItem2.TextVisible = false;
			// 
			// frmServerIndexQuery
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(662, 504);
			this.Controls.Add(this.layoutControl1);
			this.Name = "frmServerIndexQuery";
			this.Text = "Server Index Query";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmServerIndexQuery_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciCancelButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciExecuteButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciSaveButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciQueryPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
