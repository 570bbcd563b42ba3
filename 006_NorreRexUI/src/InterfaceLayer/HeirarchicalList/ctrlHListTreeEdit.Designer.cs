namespace NorreRex.UI.InterfaceLayer.HeirarchicalList
{
	partial class ctrlHListTreeEdit
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_treeList = new DevExpress.XtraTreeList.TreeList();
			this.m_value = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.MaxLength200 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.m_reportInfo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_extendedValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_columnIdentifier = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_ColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.m_sequenceNumber = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.Guid = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.cmdAddChildList = new DevExpress.XtraEditors.SimpleButton();
			this.cmdAddSibbling = new DevExpress.XtraEditors.SimpleButton();
			this.cmdDeleteListValue = new DevExpress.XtraEditors.SimpleButton();
			this.cmdChangeImage = new DevExpress.XtraEditors.SimpleButton();
			this.m_pictureImage = new System.Windows.Forms.PictureBox();
			this.m_gcStructure = new DevExpress.XtraEditors.GroupControl();
			this.cmdSave = new DevExpress.XtraEditors.SimpleButton();
			this.m_gcModify = new DevExpress.XtraEditors.GroupControl();
			this.m_gcAdjust = new DevExpress.XtraEditors.GroupControl();
			this.cmdMoveDown = new DevExpress.XtraEditors.SimpleButton();
			this.cmdMoveUp = new DevExpress.XtraEditors.SimpleButton();
			this.m_gcNodeView = new DevExpress.XtraEditors.GroupControl();
			this.cmdCollapseAll = new DevExpress.XtraEditors.SimpleButton();
			this.cmdExpandAll = new DevExpress.XtraEditors.SimpleButton();
			this.pnlLoading = new System.Windows.Forms.Panel();
			this.lblLoading = new DevExpress.XtraEditors.LabelControl();
			this.chaseCircle = new NorreRex.UI.InterfaceLayer.MarqueeCircles.ChasingCircle();
			this.m_columnPermId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			((System.ComponentModel.ISupportInitialize)(this.m_treeList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaxLength200)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gcStructure)).BeginInit();
			this.m_gcStructure.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_gcModify)).BeginInit();
			this.m_gcModify.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_gcAdjust)).BeginInit();
			this.m_gcAdjust.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_gcNodeView)).BeginInit();
			this.m_gcNodeView.SuspendLayout();
			this.pnlLoading.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_treeList
			// 
			this.m_treeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_treeList.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(232)))), ((int)(((byte)(201)))));
			this.m_treeList.Appearance.Empty.BackColor2 = System.Drawing.Color.White;
			this.m_treeList.Appearance.Empty.Options.UseBackColor = true;
			this.m_treeList.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(234)))));
			this.m_treeList.Appearance.EvenRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(234)))));
			this.m_treeList.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
			this.m_treeList.Appearance.EvenRow.Options.UseBackColor = true;
			this.m_treeList.Appearance.EvenRow.Options.UseBorderColor = true;
			this.m_treeList.Appearance.EvenRow.Options.UseForeColor = true;
			this.m_treeList.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
			this.m_treeList.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
			this.m_treeList.Appearance.FocusedCell.Options.UseBackColor = true;
			this.m_treeList.Appearance.FocusedCell.Options.UseForeColor = true;
			this.m_treeList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(192)))), ((int)(((byte)(157)))));
			this.m_treeList.Appearance.FocusedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(219)))), ((int)(((byte)(188)))));
			this.m_treeList.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
			this.m_treeList.Appearance.FocusedRow.Options.UseBackColor = true;
			this.m_treeList.Appearance.FocusedRow.Options.UseBorderColor = true;
			this.m_treeList.Appearance.FocusedRow.Options.UseForeColor = true;
			this.m_treeList.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(209)))), ((int)(((byte)(170)))));
			this.m_treeList.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(209)))), ((int)(((byte)(170)))));
			this.m_treeList.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
			this.m_treeList.Appearance.FooterPanel.Options.UseBackColor = true;
			this.m_treeList.Appearance.FooterPanel.Options.UseBorderColor = true;
			this.m_treeList.Appearance.FooterPanel.Options.UseForeColor = true;
			this.m_treeList.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(209)))), ((int)(((byte)(179)))));
			this.m_treeList.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(209)))), ((int)(((byte)(179)))));
			this.m_treeList.Appearance.GroupButton.Options.UseBackColor = true;
			this.m_treeList.Appearance.GroupButton.Options.UseBorderColor = true;
			this.m_treeList.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(232)))), ((int)(((byte)(201)))));
			this.m_treeList.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(232)))), ((int)(((byte)(201)))));
			this.m_treeList.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
			this.m_treeList.Appearance.GroupFooter.Options.UseBackColor = true;
			this.m_treeList.Appearance.GroupFooter.Options.UseBorderColor = true;
			this.m_treeList.Appearance.GroupFooter.Options.UseForeColor = true;
			this.m_treeList.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(209)))), ((int)(((byte)(170)))));
			this.m_treeList.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(209)))), ((int)(((byte)(170)))));
			this.m_treeList.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
			this.m_treeList.Appearance.HeaderPanel.Options.UseBackColor = true;
			this.m_treeList.Appearance.HeaderPanel.Options.UseBorderColor = true;
			this.m_treeList.Appearance.HeaderPanel.Options.UseForeColor = true;
			this.m_treeList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(230)))), ((int)(((byte)(203)))));
			this.m_treeList.Appearance.HideSelectionRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(230)))), ((int)(((byte)(203)))));
			this.m_treeList.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
			this.m_treeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.m_treeList.Appearance.HideSelectionRow.Options.UseBorderColor = true;
			this.m_treeList.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.m_treeList.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(209)))), ((int)(((byte)(170)))));
			this.m_treeList.Appearance.HorzLine.Options.UseBackColor = true;
			this.m_treeList.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(244)))), ((int)(((byte)(236)))));
			this.m_treeList.Appearance.OddRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(244)))), ((int)(((byte)(236)))));
			this.m_treeList.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
			this.m_treeList.Appearance.OddRow.Options.UseBackColor = true;
			this.m_treeList.Appearance.OddRow.Options.UseBorderColor = true;
			this.m_treeList.Appearance.OddRow.Options.UseForeColor = true;
			this.m_treeList.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(247)))));
			this.m_treeList.Appearance.Preview.Font = new System.Drawing.Font("Verdana", 7.5F);
			this.m_treeList.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(148)))), ((int)(((byte)(148)))));
			this.m_treeList.Appearance.Preview.Options.UseBackColor = true;
			this.m_treeList.Appearance.Preview.Options.UseFont = true;
			this.m_treeList.Appearance.Preview.Options.UseForeColor = true;
			this.m_treeList.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(244)))), ((int)(((byte)(236)))));
			this.m_treeList.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.m_treeList.Appearance.Row.Options.UseBackColor = true;
			this.m_treeList.Appearance.Row.Options.UseForeColor = true;
			this.m_treeList.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(215)))), ((int)(((byte)(188)))));
			this.m_treeList.Appearance.SelectedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(230)))), ((int)(((byte)(203)))));
			this.m_treeList.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
			this.m_treeList.Appearance.SelectedRow.Options.UseBackColor = true;
			this.m_treeList.Appearance.SelectedRow.Options.UseBorderColor = true;
			this.m_treeList.Appearance.SelectedRow.Options.UseForeColor = true;
			this.m_treeList.Appearance.TreeLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(114)))), ((int)(((byte)(113)))));
			this.m_treeList.Appearance.TreeLine.Options.UseBackColor = true;
			this.m_treeList.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(209)))), ((int)(((byte)(170)))));
			this.m_treeList.Appearance.VertLine.Options.UseBackColor = true;
			this.m_treeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.m_value,
            this.m_reportInfo,
            this.m_extendedValue,
            this.m_columnIdentifier,
            this.m_ColumnName,
            this.m_sequenceNumber,
            this.Guid,
            this.m_columnPermId});
			this.m_treeList.KeyFieldName = "Guid";
			this.m_treeList.Location = new System.Drawing.Point(-2, 118);
			this.m_treeList.Name = "m_treeList";
			this.m_treeList.OptionsView.EnableAppearanceEvenRow = true;
			this.m_treeList.OptionsView.EnableAppearanceOddRow = true;
			this.m_treeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.MaxLength200});
			this.m_treeList.Size = new System.Drawing.Size(586, 265);
			this.m_treeList.TabIndex = 0;
			this.m_treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_treeList_FocusedNodeChanged);
			this.m_treeList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.m_treeList_CellValueChanged);
			this.m_treeList.NodesReloaded += new System.EventHandler(this.m_treeList_NodesReloaded);
			// 
			// m_value
			// 
			this.m_value.Caption = "Value";
			this.m_value.ColumnEdit = this.MaxLength200;
			this.m_value.FieldName = "Value";
			this.m_value.Name = "m_value";
			this.m_value.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.m_value.OptionsColumn.AllowSort = false;
			this.m_value.Visible = true;
			this.m_value.VisibleIndex = 0;
			// 
			// MaxLength200
			// 
			this.MaxLength200.AutoHeight = false;
			this.MaxLength200.MaxLength = 200;
			this.MaxLength200.Name = "MaxLength200";
			// 
			// m_reportInfo
			// 
			this.m_reportInfo.Caption = "Report Info";
			this.m_reportInfo.ColumnEdit = this.MaxLength200;
			this.m_reportInfo.FieldName = "Report Info";
			this.m_reportInfo.Name = "m_reportInfo";
			this.m_reportInfo.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.m_reportInfo.OptionsColumn.AllowSort = false;
			this.m_reportInfo.Visible = true;
			this.m_reportInfo.VisibleIndex = 2;
			// 
			// m_extendedValue
			// 
			this.m_extendedValue.Caption = "Extended Value";
			this.m_extendedValue.ColumnEdit = this.MaxLength200;
			this.m_extendedValue.FieldName = "Extended Value";
			this.m_extendedValue.Name = "m_extendedValue";
			this.m_extendedValue.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.m_extendedValue.OptionsColumn.AllowSort = false;
			this.m_extendedValue.Visible = true;
			this.m_extendedValue.VisibleIndex = 3;
			// 
			// m_columnIdentifier
			// 
			this.m_columnIdentifier.Caption = "Identifier";
			this.m_columnIdentifier.ColumnEdit = this.MaxLength200;
			this.m_columnIdentifier.FieldName = "Identifier";
			this.m_columnIdentifier.Name = "m_columnIdentifier";
			this.m_columnIdentifier.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.m_columnIdentifier.OptionsColumn.AllowSort = false;
			this.m_columnIdentifier.Visible = true;
			this.m_columnIdentifier.VisibleIndex = 4;
			// 
			// m_ColumnName
			// 
			this.m_ColumnName.AppearanceCell.BackColor = System.Drawing.Color.Black;
			this.m_ColumnName.AppearanceCell.ForeColor = System.Drawing.Color.White;
			this.m_ColumnName.AppearanceCell.Options.UseBackColor = true;
			this.m_ColumnName.AppearanceCell.Options.UseForeColor = true;
			this.m_ColumnName.Caption = "Column Name";
			this.m_ColumnName.FieldName = "ColumnName";
			this.m_ColumnName.Name = "m_ColumnName";
			this.m_ColumnName.OptionsColumn.AllowMoveToCustomizationForm = false;
			this.m_ColumnName.OptionsColumn.AllowSort = false;
			this.m_ColumnName.OptionsColumn.ReadOnly = true;
			this.m_ColumnName.Visible = true;
			this.m_ColumnName.VisibleIndex = 1;
			// 
			// m_sequenceNumber
			// 
			this.m_sequenceNumber.Caption = "Sequence Number";
			this.m_sequenceNumber.FieldName = "Sequence Number";
			this.m_sequenceNumber.Name = "m_sequenceNumber";
			// 
			// Guid
			// 
			this.Guid.Caption = "Guid";
			this.Guid.FieldName = "Guid";
			this.Guid.Name = "Guid";
			// 
			// cmdAddChildList
			// 
			this.cmdAddChildList.Location = new System.Drawing.Point(7, 34);
			this.cmdAddChildList.Name = "cmdAddChildList";
			this.cmdAddChildList.Size = new System.Drawing.Size(112, 23);
			this.cmdAddChildList.TabIndex = 1;
			this.cmdAddChildList.Text = "Add Child List Value";
			this.cmdAddChildList.Click += new System.EventHandler(this.cmdAddChildList_Click);
			// 
			// cmdAddSibbling
			// 
			this.cmdAddSibbling.Location = new System.Drawing.Point(7, 63);
			this.cmdAddSibbling.Name = "cmdAddSibbling";
			this.cmdAddSibbling.Size = new System.Drawing.Size(112, 23);
			this.cmdAddSibbling.TabIndex = 2;
			this.cmdAddSibbling.Text = "Add Sibling List Value";
			this.cmdAddSibbling.Click += new System.EventHandler(this.cmdAddSibbling_Click);
			// 
			// cmdDeleteListValue
			// 
			this.cmdDeleteListValue.Location = new System.Drawing.Point(7, 34);
			this.cmdDeleteListValue.Name = "cmdDeleteListValue";
			this.cmdDeleteListValue.Size = new System.Drawing.Size(96, 23);
			this.cmdDeleteListValue.TabIndex = 3;
			this.cmdDeleteListValue.Text = "Delete List Value";
			this.cmdDeleteListValue.Click += new System.EventHandler(this.cmdDeleteListValue_Click);
			// 
			// cmdChangeImage
			// 
			this.cmdChangeImage.Location = new System.Drawing.Point(7, 5);
			this.cmdChangeImage.Name = "cmdChangeImage";
			this.cmdChangeImage.Size = new System.Drawing.Size(96, 23);
			this.cmdChangeImage.TabIndex = 4;
			this.cmdChangeImage.Text = "Load Image";
			this.cmdChangeImage.Click += new System.EventHandler(this.cmdChangeImage_Click);
			// 
			// m_pictureImage
			// 
			this.m_pictureImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pictureImage.Location = new System.Drawing.Point(472, 0);
			this.m_pictureImage.Name = "m_pictureImage";
			this.m_pictureImage.Size = new System.Drawing.Size(112, 112);
			this.m_pictureImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.m_pictureImage.TabIndex = 5;
			this.m_pictureImage.TabStop = false;
			this.m_pictureImage.Visible = false;
			this.m_pictureImage.MouseLeave += new System.EventHandler(this.m_pictureImage_MouseLeave);
			this.m_pictureImage.MouseHover += new System.EventHandler(this.m_pictureImage_MouseHover);
			// 
			// m_gcStructure
			// 
			this.m_gcStructure.AppearanceCaption.Options.UseTextOptions = true;
			this.m_gcStructure.AppearanceCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.m_gcStructure.CaptionLocation = DevExpress.Utils.Locations.Bottom;
			this.m_gcStructure.Controls.Add(this.cmdSave);
			this.m_gcStructure.Controls.Add(this.cmdAddChildList);
			this.m_gcStructure.Controls.Add(this.cmdAddSibbling);
			this.m_gcStructure.Location = new System.Drawing.Point(0, 0);
			this.m_gcStructure.Name = "m_gcStructure";
			this.m_gcStructure.Size = new System.Drawing.Size(124, 112);
			this.m_gcStructure.TabIndex = 6;
			this.m_gcStructure.Text = "List Structure";
			// 
			// cmdSave
			// 
			this.cmdSave.Image = Images.disk;
			this.cmdSave.Location = new System.Drawing.Point(7, 5);
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.Size = new System.Drawing.Size(112, 23);
			this.cmdSave.TabIndex = 3;
			this.cmdSave.Text = "Save";
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			// 
			// m_gcModify
			// 
			this.m_gcModify.AppearanceCaption.Options.UseTextOptions = true;
			this.m_gcModify.AppearanceCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.m_gcModify.CaptionLocation = DevExpress.Utils.Locations.Bottom;
			this.m_gcModify.Controls.Add(this.cmdDeleteListValue);
			this.m_gcModify.Controls.Add(this.cmdChangeImage);
			this.m_gcModify.Location = new System.Drawing.Point(345, 0);
			this.m_gcModify.Name = "m_gcModify";
			this.m_gcModify.Size = new System.Drawing.Size(111, 112);
			this.m_gcModify.TabIndex = 7;
			this.m_gcModify.Text = "Modify List";
			// 
			// m_gcAdjust
			// 
			this.m_gcAdjust.AppearanceCaption.Options.UseTextOptions = true;
			this.m_gcAdjust.AppearanceCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.m_gcAdjust.CaptionLocation = DevExpress.Utils.Locations.Bottom;
			this.m_gcAdjust.Controls.Add(this.cmdMoveDown);
			this.m_gcAdjust.Controls.Add(this.cmdMoveUp);
			this.m_gcAdjust.Location = new System.Drawing.Point(130, 0);
			this.m_gcAdjust.Name = "m_gcAdjust";
			this.m_gcAdjust.Size = new System.Drawing.Size(105, 112);
			this.m_gcAdjust.TabIndex = 8;
			this.m_gcAdjust.Text = "Adjust List";
			// 
			// cmdMoveDown
			// 
			this.cmdMoveDown.Image = Images.aifIcon16_arrow_d;
			this.cmdMoveDown.Location = new System.Drawing.Point(7, 34);
			this.cmdMoveDown.Name = "cmdMoveDown";
			this.cmdMoveDown.Size = new System.Drawing.Size(90, 23);
			this.cmdMoveDown.TabIndex = 3;
			this.cmdMoveDown.Text = "Move Down";
			this.cmdMoveDown.Click += new System.EventHandler(this.cmdMoveDown_Click);
			// 
			// cmdMoveUp
			// 
			this.cmdMoveUp.Image = Images.aifIcon16_arrow_u;
			this.cmdMoveUp.Location = new System.Drawing.Point(7, 5);
			this.cmdMoveUp.Name = "cmdMoveUp";
			this.cmdMoveUp.Size = new System.Drawing.Size(90, 23);
			this.cmdMoveUp.TabIndex = 4;
			this.cmdMoveUp.Text = "Move Up";
			this.cmdMoveUp.Click += new System.EventHandler(this.cmdMoveUp_Click);
			// 
			// m_gcNodeView
			// 
			this.m_gcNodeView.AppearanceCaption.Options.UseTextOptions = true;
			this.m_gcNodeView.AppearanceCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.m_gcNodeView.CaptionLocation = DevExpress.Utils.Locations.Bottom;
			this.m_gcNodeView.Controls.Add(this.cmdCollapseAll);
			this.m_gcNodeView.Controls.Add(this.cmdExpandAll);
			this.m_gcNodeView.Location = new System.Drawing.Point(241, 0);
			this.m_gcNodeView.Name = "m_gcNodeView";
			this.m_gcNodeView.Size = new System.Drawing.Size(98, 112);
			this.m_gcNodeView.TabIndex = 9;
			this.m_gcNodeView.Text = "Node View";
			// 
			// cmdCollapseAll
			// 
			this.cmdCollapseAll.Location = new System.Drawing.Point(7, 34);
			this.cmdCollapseAll.Name = "cmdCollapseAll";
			this.cmdCollapseAll.Size = new System.Drawing.Size(80, 23);
			this.cmdCollapseAll.TabIndex = 3;
			this.cmdCollapseAll.Text = "Collapse All";
			this.cmdCollapseAll.Click += new System.EventHandler(this.cmdCollapseAll_Click);
			// 
			// cmdExpandAll
			// 
			this.cmdExpandAll.Location = new System.Drawing.Point(7, 5);
			this.cmdExpandAll.Name = "cmdExpandAll";
			this.cmdExpandAll.Size = new System.Drawing.Size(80, 23);
			this.cmdExpandAll.TabIndex = 4;
			this.cmdExpandAll.Text = "Expand All";
			this.cmdExpandAll.Click += new System.EventHandler(this.cmdExpandAll_Click);
			// 
			// pnlLoading
			// 
			this.pnlLoading.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.pnlLoading.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlLoading.Controls.Add(this.lblLoading);
			this.pnlLoading.Controls.Add(this.chaseCircle);
			this.pnlLoading.Location = new System.Drawing.Point(191, 214);
			this.pnlLoading.Name = "pnlLoading";
			this.pnlLoading.Size = new System.Drawing.Size(202, 68);
			this.pnlLoading.TabIndex = 73;
			// 
			// lblLoading
			// 
			this.lblLoading.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblLoading.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLoading.Appearance.ForeColor = System.Drawing.Color.Black;
			this.lblLoading.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.lblLoading.LineColor = System.Drawing.Color.White;
			this.lblLoading.Location = new System.Drawing.Point(22, 19);
			this.lblLoading.Name = "lblLoading";
			this.lblLoading.Size = new System.Drawing.Size(104, 25);
			this.lblLoading.TabIndex = 65;
			this.lblLoading.Text = "Loading...";
			// 
			// chaseCircle
			// 
			this.chaseCircle.BackColor = System.Drawing.Color.Transparent;
			this.chaseCircle.Location = new System.Drawing.Point(132, 3);
			this.chaseCircle.Name = "chaseCircle";
			this.chaseCircle.Size = new System.Drawing.Size(64, 58);
			this.chaseCircle.TabIndex = 71;
			// 
			// m_columnPermId
			// 
			this.m_columnPermId.Caption = "BON Identifier";
			this.m_columnPermId.FieldName = "PermId";
			this.m_columnPermId.Name = "m_columnPermId";
			this.m_columnPermId.Visible = true;
			this.m_columnPermId.VisibleIndex = 5;
			// 
			// ctrlHListTreeEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Controls.Add(this.pnlLoading);
			this.Controls.Add(this.m_pictureImage);
			this.Controls.Add(this.m_gcModify);
			this.Controls.Add(this.m_gcStructure);
			this.Controls.Add(this.m_treeList);
			this.Controls.Add(this.m_gcNodeView);
			this.Controls.Add(this.m_gcAdjust);
			this.Name = "ctrlHListTreeEdit";
			this.Size = new System.Drawing.Size(587, 385);
			((System.ComponentModel.ISupportInitialize)(this.m_treeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaxLength200)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gcStructure)).EndInit();
			this.m_gcStructure.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_gcModify)).EndInit();
			this.m_gcModify.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_gcAdjust)).EndInit();
			this.m_gcAdjust.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_gcNodeView)).EndInit();
			this.m_gcNodeView.ResumeLayout(false);
			this.pnlLoading.ResumeLayout(false);
			this.pnlLoading.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraTreeList.TreeList m_treeList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_value;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_reportInfo;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_extendedValue;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnIdentifier;
		private DevExpress.XtraEditors.SimpleButton cmdAddChildList;
		private DevExpress.XtraEditors.SimpleButton cmdAddSibbling;
		private DevExpress.XtraEditors.SimpleButton cmdDeleteListValue;
		private DevExpress.XtraEditors.SimpleButton cmdChangeImage;
		private System.Windows.Forms.PictureBox m_pictureImage;
		private DevExpress.XtraEditors.GroupControl m_gcStructure;
		private DevExpress.XtraEditors.GroupControl m_gcModify;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_ColumnName;
		private DevExpress.XtraEditors.GroupControl m_gcAdjust;
		private DevExpress.XtraEditors.SimpleButton cmdMoveDown;
		private DevExpress.XtraEditors.SimpleButton cmdMoveUp;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_sequenceNumber;
		private DevExpress.XtraTreeList.Columns.TreeListColumn Guid;
		private DevExpress.XtraEditors.GroupControl m_gcNodeView;
		private DevExpress.XtraEditors.SimpleButton cmdCollapseAll;
		private DevExpress.XtraEditors.SimpleButton cmdExpandAll;
		private DevExpress.XtraEditors.SimpleButton cmdSave;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit MaxLength200;
		private System.Windows.Forms.Panel pnlLoading;
		private DevExpress.XtraEditors.LabelControl lblLoading;
		private UI.InterfaceLayer.MarqueeCircles.ChasingCircle chaseCircle;
		private DevExpress.XtraTreeList.Columns.TreeListColumn m_columnPermId;
	}
}
