namespace NorreRex.UI.InterfaceLayer.HeirarchicalList
{
    partial class ctrlHListValuesTree
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_treListValues = new DevExpress.XtraTreeList.TreeList();
            this.m_colValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_colSelection = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_reposCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.m_colColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_colExtended = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_colReportInfo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_colIdentifier = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_btnExpand = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnContract = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.m_gridSelectedValues = new DevExpress.XtraGrid.GridControl();
            this.listValueWrapperBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridViewSelectedValues = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colColumName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExtended = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReportInfo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIdentifier = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBonId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_btnRemove = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_treListValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_reposCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSelectedValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listValueWrapperBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewSelectedValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.SuspendLayout();
            // 
            // m_treListValues
            // 
            this.m_treListValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_treListValues.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.m_treListValues.Appearance.Empty.BackColor2 = System.Drawing.Color.White;
            this.m_treListValues.Appearance.Empty.Options.UseBackColor = true;
            this.m_treListValues.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(221, 231, 234);
            this.m_treListValues.Appearance.EvenRow.BorderColor = System.Drawing.Color.FromArgb(221, 231, 234);
            this.m_treListValues.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.m_treListValues.Appearance.EvenRow.Options.UseBackColor = true;
            this.m_treListValues.Appearance.EvenRow.Options.UseBorderColor = true;
            this.m_treListValues.Appearance.EvenRow.Options.UseForeColor = true;
            this.m_treListValues.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
            this.m_treListValues.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.m_treListValues.Appearance.FocusedCell.Options.UseBackColor = true;
            this.m_treListValues.Appearance.FocusedCell.Options.UseForeColor = true;
            this.m_treListValues.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(200, 192, 157);
            this.m_treListValues.Appearance.FocusedRow.BorderColor = System.Drawing.Color.FromArgb(226, 219, 188);
            this.m_treListValues.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.m_treListValues.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_treListValues.Appearance.FocusedRow.Options.UseBorderColor = true;
            this.m_treListValues.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_treListValues.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.m_treListValues.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.m_treListValues.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.m_treListValues.Appearance.FooterPanel.Options.UseBackColor = true;
            this.m_treListValues.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.m_treListValues.Appearance.FooterPanel.Options.UseForeColor = true;
            this.m_treListValues.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(216, 209, 179);
            this.m_treListValues.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(216, 209, 179);
            this.m_treListValues.Appearance.GroupButton.Options.UseBackColor = true;
            this.m_treListValues.Appearance.GroupButton.Options.UseBorderColor = true;
            this.m_treListValues.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.m_treListValues.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(236, 232, 201);
            this.m_treListValues.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.m_treListValues.Appearance.GroupFooter.Options.UseBackColor = true;
            this.m_treListValues.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.m_treListValues.Appearance.GroupFooter.Options.UseForeColor = true;
            this.m_treListValues.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.m_treListValues.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.m_treListValues.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.m_treListValues.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.m_treListValues.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.m_treListValues.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.m_treListValues.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(237, 230, 203);
            this.m_treListValues.Appearance.HideSelectionRow.BorderColor = System.Drawing.Color.FromArgb(237, 230, 203);
            this.m_treListValues.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this.m_treListValues.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_treListValues.Appearance.HideSelectionRow.Options.UseBorderColor = true;
            this.m_treListValues.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.m_treListValues.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.m_treListValues.Appearance.HorzLine.Options.UseBackColor = true;
            this.m_treListValues.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(242, 244, 236);
            this.m_treListValues.Appearance.OddRow.BorderColor = System.Drawing.Color.FromArgb(242, 244, 236);
            this.m_treListValues.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.m_treListValues.Appearance.OddRow.Options.UseBackColor = true;
            this.m_treListValues.Appearance.OddRow.Options.UseBorderColor = true;
            this.m_treListValues.Appearance.OddRow.Options.UseForeColor = true;
            this.m_treListValues.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(251, 252, 247);
            this.m_treListValues.Appearance.Preview.Font = new System.Drawing.Font("Verdana", 7.5F);
            this.m_treListValues.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(148, 148, 148);
            this.m_treListValues.Appearance.Preview.Options.UseBackColor = true;
            this.m_treListValues.Appearance.Preview.Options.UseFont = true;
            this.m_treListValues.Appearance.Preview.Options.UseForeColor = true;
            this.m_treListValues.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(242, 244, 236);
            this.m_treListValues.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.m_treListValues.Appearance.Row.Options.UseBackColor = true;
            this.m_treListValues.Appearance.Row.Options.UseForeColor = true;
            this.m_treListValues.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(221, 215, 188);
            this.m_treListValues.Appearance.SelectedRow.BorderColor = System.Drawing.Color.FromArgb(237, 230, 203);
            this.m_treListValues.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.m_treListValues.Appearance.SelectedRow.Options.UseBackColor = true;
            this.m_treListValues.Appearance.SelectedRow.Options.UseBorderColor = true;
            this.m_treListValues.Appearance.SelectedRow.Options.UseForeColor = true;
            this.m_treListValues.Appearance.TreeLine.BackColor = System.Drawing.Color.FromArgb(122, 114, 113);
            this.m_treListValues.Appearance.TreeLine.Options.UseBackColor = true;
            this.m_treListValues.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(216, 209, 170);
            this.m_treListValues.Appearance.VertLine.Options.UseBackColor = true;
            this.m_treListValues.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_colValue,
            this.m_colSelection,
            this.m_colColumn,
            this.m_colExtended,
            this.m_colReportInfo,
            this.m_colIdentifier});
            this.m_treListValues.Location = new System.Drawing.Point(3, 25);
            this.m_treListValues.Name = "m_treListValues";
            this.m_treListValues.OptionsView.AutoWidth = false;
            this.m_treListValues.OptionsView.EnableAppearanceEvenRow = true;
            this.m_treListValues.OptionsView.EnableAppearanceOddRow = true;
            this.m_treListValues.OptionsView.ShowIndicator = false;
            this.m_treListValues.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_reposCheckEdit});
            this.m_treListValues.Size = new System.Drawing.Size(259, 425);
            this.m_treListValues.TabIndex = 0;
            this.m_treListValues.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.m_treListValues_BeforeExpand);
            // 
            // m_colValue
            // 
            this.m_colValue.Caption = "List Value";
            this.m_colValue.FieldName = "Text";
            this.m_colValue.MinWidth = 38;
            this.m_colValue.Name = "m_colValue";
            this.m_colValue.OptionsColumn.AllowEdit = false;
            this.m_colValue.OptionsColumn.ReadOnly = true;
            this.m_colValue.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.m_colValue.Visible = true;
            this.m_colValue.VisibleIndex = 0;
            this.m_colValue.Width = 145;
            // 
            // m_colSelection
            // 
            this.m_colSelection.Caption = "Selection";
            this.m_colSelection.ColumnEdit = this.m_reposCheckEdit;
            this.m_colSelection.FieldName = "Selected";
            this.m_colSelection.Name = "m_colSelection";
            this.m_colSelection.OptionsColumn.FixedWidth = true;
            this.m_colSelection.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            this.m_colSelection.Visible = true;
            this.m_colSelection.VisibleIndex = 1;
            this.m_colSelection.Width = 69;
            // 
            // m_reposCheckEdit
            // 
            this.m_reposCheckEdit.AutoHeight = false;
            this.m_reposCheckEdit.Caption = "Check";
            this.m_reposCheckEdit.Name = "m_reposCheckEdit";
            // 
            // m_colColumn
            // 
            this.m_colColumn.Caption = "Column";
            this.m_colColumn.FieldName = "Column";
            this.m_colColumn.Name = "m_colColumn";
            this.m_colColumn.OptionsColumn.AllowEdit = false;
            this.m_colColumn.OptionsColumn.ReadOnly = true;
            this.m_colColumn.Visible = true;
            this.m_colColumn.VisibleIndex = 2;
            // 
            // m_colExtended
            // 
            this.m_colExtended.Caption = "Extended";
            this.m_colExtended.FieldName = "Extended";
            this.m_colExtended.Name = "m_colExtended";
            this.m_colExtended.OptionsColumn.AllowEdit = false;
            this.m_colExtended.OptionsColumn.ReadOnly = true;
            this.m_colExtended.Visible = true;
            this.m_colExtended.VisibleIndex = 3;
            // 
            // m_colReportInfo
            // 
            this.m_colReportInfo.Caption = "ReportInfo";
            this.m_colReportInfo.FieldName = "ReportInfo";
            this.m_colReportInfo.Name = "m_colReportInfo";
            this.m_colReportInfo.OptionsColumn.AllowEdit = false;
            this.m_colReportInfo.OptionsColumn.ReadOnly = true;
            this.m_colReportInfo.Visible = true;
            this.m_colReportInfo.VisibleIndex = 4;
            // 
            // m_colIdentifier
            // 
            this.m_colIdentifier.Caption = "Identifier";
            this.m_colIdentifier.FieldName = "Identifier";
            this.m_colIdentifier.Name = "m_colIdentifier";
            this.m_colIdentifier.OptionsColumn.AllowEdit = false;
            this.m_colIdentifier.OptionsColumn.ReadOnly = true;
            this.m_colIdentifier.Visible = true;
            this.m_colIdentifier.VisibleIndex = 5;
            // 
            // m_btnExpand
            // 
            this.m_btnExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnExpand.Location = new System.Drawing.Point(160, 6);
            this.m_btnExpand.Name = "m_btnExpand";
            this.m_btnExpand.Size = new System.Drawing.Size(45, 17);
            this.m_btnExpand.TabIndex = 14;
            this.m_btnExpand.Text = "Expand";
            this.m_btnExpand.ToolTip = "Expand Tree";
            this.m_btnExpand.Click += new System.EventHandler(this.m_btnExpand_Click);
            // 
            // m_btnContract
            // 
            this.m_btnContract.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnContract.Location = new System.Drawing.Point(211, 6);
            this.m_btnContract.Name = "m_btnContract";
            this.m_btnContract.Size = new System.Drawing.Size(51, 17);
            this.m_btnContract.TabIndex = 13;
            this.m_btnContract.Text = "Collapse";
            this.m_btnContract.ToolTip = "Contract Tree";
            this.m_btnContract.Click += new System.EventHandler(this.m_btnContract_Click);
            // 
            // m_btnClear
            // 
            this.m_btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnClear.Location = new System.Drawing.Point(627, 3);
            this.m_btnClear.Name = "m_btnClear";
            this.m_btnClear.Size = new System.Drawing.Size(63, 20);
            this.m_btnClear.TabIndex = 12;
            this.m_btnClear.Text = "Clear All";
            this.m_btnClear.ToolTip = "Clear All Selected Values";
            this.m_btnClear.Click += new System.EventHandler(this.m_btnClear_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(8, 6);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(79, 13);
            this.labelControl2.TabIndex = 10;
            this.labelControl2.Text = "Selected Values:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(3, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(55, 13);
            this.labelControl1.TabIndex = 15;
            this.labelControl1.Text = "Value Tree:";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.labelControl1);
            this.splitContainerControl1.Panel1.Controls.Add(this.m_treListValues);
            this.splitContainerControl1.Panel1.Controls.Add(this.m_btnExpand);
            this.splitContainerControl1.Panel1.Controls.Add(this.m_btnContract);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.m_gridSelectedValues);
            this.splitContainerControl1.Panel2.Controls.Add(this.m_btnRemove);
            this.splitContainerControl1.Panel2.Controls.Add(this.m_btnClear);
            this.splitContainerControl1.Panel2.Controls.Add(this.labelControl2);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(966, 453);
            this.splitContainerControl1.SplitterPosition = 267;
            this.splitContainerControl1.TabIndex = 18;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // m_gridSelectedValues
            // 
            this.m_gridSelectedValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gridSelectedValues.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_gridSelectedValues.DataSource = this.listValueWrapperBindingSource;
            this.m_gridSelectedValues.Location = new System.Drawing.Point(8, 26);
            this.m_gridSelectedValues.MainView = this.m_gridViewSelectedValues;
            this.m_gridSelectedValues.Name = "m_gridSelectedValues";
            this.m_gridSelectedValues.Size = new System.Drawing.Size(682, 424);
            this.m_gridSelectedValues.TabIndex = 14;
            this.m_gridSelectedValues.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewSelectedValues,
            this.gridView2});
            // 
            // listValueWrapperBindingSource
            // 
            this.listValueWrapperBindingSource.DataSource = typeof(NorreRex.UI.Objects.ListValueWrapper);
            // 
            // m_gridViewSelectedValues
            // 
            this.m_gridViewSelectedValues.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colText,
            this.colColumName,
            this.colExtended,
            this.colReportInfo,
            this.colIdentifier,
            this.colBonId});
            this.m_gridViewSelectedValues.GridControl = this.m_gridSelectedValues;
            this.m_gridViewSelectedValues.Name = "m_gridViewSelectedValues";
            this.m_gridViewSelectedValues.OptionsBehavior.AutoSelectAllInEditor = false;
            this.m_gridViewSelectedValues.OptionsBehavior.Editable = false;
            this.m_gridViewSelectedValues.OptionsBehavior.ReadOnly = true;
            this.m_gridViewSelectedValues.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_gridViewSelectedValues.OptionsSelection.MultiSelect = true;
            this.m_gridViewSelectedValues.OptionsView.ColumnAutoWidth = false;
            this.m_gridViewSelectedValues.OptionsView.ShowGroupPanel = false;
            // 
            // colText
            // 
            this.colText.Caption = "Value";
            this.colText.FieldName = "Text";
            this.colText.Name = "colText";
            this.colText.Visible = true;
            this.colText.VisibleIndex = 0;
            // 
            // colColumName
            // 
            this.colColumName.FieldName = "ColumName";
            this.colColumName.Name = "colColumName";
            this.colColumName.Visible = true;
            this.colColumName.VisibleIndex = 1;
            // 
            // colExtended
            // 
            this.colExtended.Caption = "Extended";
            this.colExtended.FieldName = "Extended";
            this.colExtended.Name = "colExtended";
            this.colExtended.Visible = true;
            this.colExtended.VisibleIndex = 2;
            // 
            // colReportInfo
            // 
            this.colReportInfo.Caption = "Report Info";
            this.colReportInfo.FieldName = "ReportInfo";
            this.colReportInfo.Name = "colReportInfo";
            this.colReportInfo.Visible = true;
            this.colReportInfo.VisibleIndex = 3;
            // 
            // colIdentifier
            // 
            this.colIdentifier.Caption = "Identifier";
            this.colIdentifier.FieldName = "Identifier";
            this.colIdentifier.Name = "colIdentifier";
            this.colIdentifier.Visible = true;
            this.colIdentifier.VisibleIndex = 4;
            // 
            // colBonId
            // 
            this.colBonId.Caption = "Bon Id";
            this.colBonId.FieldName = "BonId";
            this.colBonId.Name = "colBonId";
            this.colBonId.Visible = true;
            this.colBonId.VisibleIndex = 5;
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.m_gridSelectedValues;
            this.gridView2.Name = "gridView2";
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnRemove.Location = new System.Drawing.Point(572, 3);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Size = new System.Drawing.Size(49, 20);
            this.m_btnRemove.TabIndex = 13;
            this.m_btnRemove.Text = "Remove";
            this.m_btnRemove.ToolTip = "Remove Selected Value";
            this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
            // 
            // ctrlHListValuesTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "ctrlHListValuesTree";
            this.Size = new System.Drawing.Size(966, 453);
            ((System.ComponentModel.ISupportInitialize)(this.m_treListValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_reposCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridSelectedValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listValueWrapperBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewSelectedValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList m_treListValues;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_colValue;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_colSelection;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_reposCheckEdit;
        private DevExpress.XtraEditors.SimpleButton m_btnExpand;
        private DevExpress.XtraEditors.SimpleButton m_btnContract;
        private DevExpress.XtraEditors.SimpleButton m_btnClear;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SimpleButton m_btnRemove;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_colExtended;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_colReportInfo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_colIdentifier;
        private DevExpress.XtraTreeList.Columns.TreeListColumn m_colColumn;
        private DevExpress.XtraGrid.GridControl m_gridSelectedValues;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewSelectedValues;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private System.Windows.Forms.BindingSource listValueWrapperBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colText;
        private DevExpress.XtraGrid.Columns.GridColumn colExtended;
        private DevExpress.XtraGrid.Columns.GridColumn colReportInfo;
        private DevExpress.XtraGrid.Columns.GridColumn colIdentifier;
        private DevExpress.XtraGrid.Columns.GridColumn colColumName;
        private DevExpress.XtraGrid.Columns.GridColumn colBonId;
    }
}
