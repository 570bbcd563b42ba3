namespace NorreRex.UI.InterfaceLayer
{
  partial class ctrlIdentifierTab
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
      this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      this.m_cmdRemove = new DevExpress.XtraEditors.SimpleButton();
      this.m_cmdAdd = new DevExpress.XtraEditors.SimpleButton();
      this.m_gridControl = new DevExpress.XtraGrid.GridControl();
      this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.m_colId = new DevExpress.XtraGrid.Columns.GridColumn();
      this.m_memoEditor = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
      this.m_colValue = new DevExpress.XtraGrid.Columns.GridColumn();
      this.m_txtEditor = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.m_memoEditorNoNull = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
      this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.m_lblIdentifiers = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      this.m_btnAddCommon = new DevExpress.XtraEditors.SimpleButton();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_memoEditor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_txtEditor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_memoEditorNoNull)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_lblIdentifiers)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      this.SuspendLayout();
      // 
      // layoutControl1
      // 
      this.layoutControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.layoutControl1.Controls.Add(this.m_cmdRemove);
      this.layoutControl1.Controls.Add(this.m_cmdAdd);
      this.layoutControl1.Controls.Add(this.m_gridControl);
      this.layoutControl1.Location = new System.Drawing.Point(0, 0);
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1056, 375, 250, 350);
      this.layoutControl1.Root = this.layoutControlGroup1;
      this.layoutControl1.Size = new System.Drawing.Size(805, 524);
      this.layoutControl1.TabIndex = 0;
      this.layoutControl1.Text = "layoutControl1";
      // 
      // m_cmdRemove
      // 
      this.m_cmdRemove.Location = new System.Drawing.Point(404, 500);
      this.m_cmdRemove.Name = "m_cmdRemove";
      this.m_cmdRemove.Size = new System.Drawing.Size(399, 22);
      this.m_cmdRemove.StyleController = this.layoutControl1;
      this.m_cmdRemove.TabIndex = 6;
      this.m_cmdRemove.Text = "Remove";
      this.m_cmdRemove.Click += new System.EventHandler(this.m_cmdRemove_Click);
      // 
      // m_cmdAdd
      // 
      this.m_cmdAdd.Location = new System.Drawing.Point(2, 500);
      this.m_cmdAdd.Name = "m_cmdAdd";
      this.m_cmdAdd.Size = new System.Drawing.Size(398, 22);
      this.m_cmdAdd.StyleController = this.layoutControl1;
      this.m_cmdAdd.TabIndex = 5;
      this.m_cmdAdd.Text = "Add";
      this.m_cmdAdd.Click += new System.EventHandler(this.m_cmdAdd_Click);
      // 
      // m_gridControl
      // 
      this.m_gridControl.Cursor = System.Windows.Forms.Cursors.Default;
      this.m_gridControl.Location = new System.Drawing.Point(2, 18);
      this.m_gridControl.MainView = this.m_gridView;
      this.m_gridControl.Name = "m_gridControl";
      this.m_gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_txtEditor,
            this.m_memoEditor,
            this.m_memoEditorNoNull});
      this.m_gridControl.Size = new System.Drawing.Size(801, 478);
      this.m_gridControl.TabIndex = 4;
      this.m_gridControl.ToolTipController = this.toolTipController1;
      this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
      // 
      // m_gridView
      // 
      this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_colId,
            this.m_colValue});
      this.m_gridView.GridControl = this.m_gridControl;
      this.m_gridView.Name = "m_gridView";
      this.m_gridView.OptionsCustomization.AllowGroup = false;
      this.m_gridView.OptionsView.RowAutoHeight = true;
      this.m_gridView.OptionsView.ShowGroupPanel = false;
      this.m_gridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.m_gridView_RowCellStyle);
      this.m_gridView.LostFocus += new System.EventHandler(this.m_gridView_LostFocus);
      this.m_gridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.m_gridView_ValidatingEditor);
      // 
      // m_colId
      // 
      this.m_colId.Caption = "Id";
      this.m_colId.ColumnEdit = this.m_memoEditor;
      this.m_colId.FieldName = "Key";
      this.m_colId.Name = "m_colId";
      this.m_colId.Visible = true;
      this.m_colId.VisibleIndex = 0;
      // 
      // m_memoEditor
      // 
      this.m_memoEditor.Name = "m_memoEditor";
      this.m_memoEditor.EditValueChanged += new System.EventHandler(this.m_memoEditor_EditValueChanged);
      this.m_memoEditor.Leave += new System.EventHandler(this.m_memoEditor_Leave);
      // 
      // m_colValue
      // 
      this.m_colValue.Caption = "Value";
      this.m_colValue.ColumnEdit = this.m_memoEditor;
      this.m_colValue.FieldName = "Value";
      this.m_colValue.Name = "m_colValue";
      this.m_colValue.Visible = true;
      this.m_colValue.VisibleIndex = 1;
      // 
      // m_txtEditor
      // 
      this.m_txtEditor.AutoHeight = false;
      this.m_txtEditor.Name = "m_txtEditor";
      this.m_txtEditor.EditValueChanged += new System.EventHandler(this.m_txtEditor_EditValueChanged);
      // 
      // m_memoEditorNoNull
      // 
      this.m_memoEditorNoNull.Name = "m_memoEditorNoNull";
      this.m_memoEditorNoNull.NullText = "SOME_ID";
      this.m_memoEditorNoNull.NullValuePrompt = "Id is required.";
      this.m_memoEditorNoNull.NullValuePromptShowForEmptyValue = true;
      this.m_memoEditorNoNull.EditValueChanged += new System.EventHandler(this.m_memoEditor_EditValueChanged);
      this.m_memoEditorNoNull.Leave += new System.EventHandler(this.m_memoEditor_Leave);
      // 
      // toolTipController1
      // 
      this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
      this.toolTipController1.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(this.toolTipController1_BeforeShow);
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_lblIdentifiers,
            this.layoutControlItem1,
            this.layoutControlItem2});
      this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup1.Name = "layoutControlGroup1";
      this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup1.Size = new System.Drawing.Size(805, 524);
      this.layoutControlGroup1.Text = "layoutControlGroup1";
      this.layoutControlGroup1.TextVisible = false;
      // 
      // m_lblIdentifiers
      // 
      this.m_lblIdentifiers.Control = this.m_gridControl;
      this.m_lblIdentifiers.CustomizationFormText = "Identifiers";
      this.m_lblIdentifiers.Location = new System.Drawing.Point(0, 0);
      this.m_lblIdentifiers.Name = "m_lblIdentifiers";
      this.m_lblIdentifiers.Size = new System.Drawing.Size(805, 498);
      this.m_lblIdentifiers.Text = "Identifiers";
      this.m_lblIdentifiers.TextLocation = DevExpress.Utils.Locations.Top;
      this.m_lblIdentifiers.TextSize = new System.Drawing.Size(49, 13);
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.m_cmdAdd;
      this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 498);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new System.Drawing.Size(402, 26);
      this.layoutControlItem1.Text = "layoutControlItem1";
      this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem1.TextVisible = false;
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.m_cmdRemove;
      this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
      this.layoutControlItem2.Location = new System.Drawing.Point(402, 498);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Size = new System.Drawing.Size(403, 26);
      this.layoutControlItem2.Text = "layoutControlItem2";
      this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem2.TextVisible = false;
      // 
      // m_btnAddCommon
      // 
      this.m_btnAddCommon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_btnAddCommon.Location = new System.Drawing.Point(647, 1);
      this.m_btnAddCommon.Name = "m_btnAddCommon";
      this.m_btnAddCommon.Size = new System.Drawing.Size(154, 16);
      this.m_btnAddCommon.TabIndex = 1;
      this.m_btnAddCommon.Text = "Add Common Identifiers...";
      this.m_btnAddCommon.Click += new System.EventHandler(this.m_btnAddCommon_Click);
      // 
      // ctrlIdentifierTab
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.m_btnAddCommon);
      this.Controls.Add(this.layoutControl1);
      this.Name = "ctrlIdentifierTab";
      this.Size = new System.Drawing.Size(805, 524);
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_memoEditor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_txtEditor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_memoEditorNoNull)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_lblIdentifiers)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraGrid.GridControl m_gridControl;
    private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem m_lblIdentifiers;
    private DevExpress.XtraGrid.Columns.GridColumn m_colId;
    private DevExpress.XtraGrid.Columns.GridColumn m_colValue;
    private DevExpress.XtraEditors.SimpleButton m_cmdRemove;
    private DevExpress.XtraEditors.SimpleButton m_cmdAdd;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit m_txtEditor;
    private DevExpress.Utils.ToolTipController toolTipController1;
    private DevExpress.XtraEditors.SimpleButton m_btnAddCommon;
    private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit m_memoEditor;
    private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit m_memoEditorNoNull;
  }
}
