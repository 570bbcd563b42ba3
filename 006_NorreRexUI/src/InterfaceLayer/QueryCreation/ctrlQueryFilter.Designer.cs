namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    partial class ctrlQueryFilter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gcFilter;
        private DevExpress.XtraGrid.Views.Grid.GridView gvFilter;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcName;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcOperator;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcValue;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcTag;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcValueObject;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcFilter = new DevExpress.XtraGrid.GridControl();
            this.gvFilter = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_gcName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gcOperator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gcValueObject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gcTag = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gcFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFilter)).BeginInit();
            this.SuspendLayout();
            // 
            // gcFilter
            // 
            this.gcFilter.Cursor = System.Windows.Forms.Cursors.Default;
            this.gcFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcFilter.Location = new System.Drawing.Point(0, 0);
            this.gcFilter.MainView = this.gvFilter;
            this.gcFilter.Name = "gcFilter";
            this.gcFilter.Size = new System.Drawing.Size(639, 310);
            this.gcFilter.TabIndex = 0;
            this.gcFilter.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvFilter});
            // 
            // gvFilter
            // 
            this.gvFilter.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_gcName,
            this.m_gcOperator,
            this.m_gcValue,
            this.m_gcValueObject,
            this.m_gcTag});
            this.gvFilter.GridControl = this.gcFilter;
            this.gvFilter.Name = "gvFilter";
            this.gvFilter.OptionsBehavior.Editable = false;
            this.gvFilter.OptionsMenu.EnableColumnMenu = false;
            this.gvFilter.OptionsMenu.EnableFooterMenu = false;
            this.gvFilter.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvFilter.OptionsView.ShowGroupPanel = false;
            this.gvFilter.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvFilter_RowStyle);
            this.gvFilter.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gvFilter_CustomColumnDisplayText);
            // 
            // m_gcName
            // 
            this.m_gcName.Caption = "Question Name";
            this.m_gcName.FieldName = "Question Name";
            this.m_gcName.Name = "m_gcName";
            this.m_gcName.OptionsColumn.AllowEdit = false;
            this.m_gcName.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_gcName.OptionsColumn.AllowMove = false;
            this.m_gcName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_gcName.OptionsFilter.AllowFilter = false;
            this.m_gcName.Visible = true;
            this.m_gcName.VisibleIndex = 0;
            this.m_gcName.Width = 207;
            // 
            // m_gcOperator
            // 
            this.m_gcOperator.Caption = "Operator";
            this.m_gcOperator.FieldName = "Operator";
            this.m_gcOperator.Name = "m_gcOperator";
            this.m_gcOperator.OptionsColumn.AllowEdit = false;
            this.m_gcOperator.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_gcOperator.OptionsColumn.AllowMove = false;
            this.m_gcOperator.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_gcOperator.OptionsFilter.AllowFilter = false;
            this.m_gcOperator.Visible = true;
            this.m_gcOperator.VisibleIndex = 1;
            this.m_gcOperator.Width = 86;
            // 
            // m_gcValue
            // 
            this.m_gcValue.Caption = "Value";
            this.m_gcValue.FieldName = "Value";
            this.m_gcValue.Name = "m_gcValue";
            this.m_gcValue.OptionsColumn.AllowEdit = false;
            this.m_gcValue.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_gcValue.OptionsColumn.AllowMove = false;
            this.m_gcValue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_gcValue.OptionsFilter.AllowFilter = false;
            this.m_gcValue.Visible = true;
            this.m_gcValue.VisibleIndex = 2;
            this.m_gcValue.Width = 328;
            // 
            // m_gcValueObject
            // 
            this.m_gcValueObject.Caption = "VALUE_OBJECT";
            this.m_gcValueObject.FieldName = "VALUE_OBJECT";
            this.m_gcValueObject.Name = "m_gcValueObject";
            this.m_gcValueObject.OptionsColumn.AllowEdit = false;
            this.m_gcValueObject.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_gcValueObject.OptionsColumn.AllowMove = false;
            this.m_gcValueObject.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_gcValueObject.OptionsFilter.AllowFilter = false;
            // 
            // m_gcTag
            // 
            this.m_gcTag.Caption = "TAG";
            this.m_gcTag.FieldName = "TAG";
            this.m_gcTag.Name = "m_gcTag";
            this.m_gcTag.OptionsColumn.AllowEdit = false;
            this.m_gcTag.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.m_gcTag.OptionsColumn.AllowMove = false;
            this.m_gcTag.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.m_gcTag.OptionsFilter.AllowFilter = false;
            // 
            // ctrlQueryFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcFilter);
            this.Name = "ctrlQueryFilter";
            this.Size = new System.Drawing.Size(639, 310);
            ((System.ComponentModel.ISupportInitialize)(this.gcFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvFilter)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
