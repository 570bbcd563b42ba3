using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    public partial class ctrlQuerySort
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
            this.gcSort = new DevExpress.XtraGrid.GridControl();
            this.gvSort = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_gcPropertyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gcOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gcSequence = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gcTag = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gcSort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSort)).BeginInit();
            this.SuspendLayout();
            // 
            // gcSort
            // 
            this.gcSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcSort.Location = new System.Drawing.Point(0, 0);
            this.gcSort.MainView = this.gvSort;
            this.gcSort.Name = "gcSort";
            this.gcSort.Size = new System.Drawing.Size(607, 394);
            this.gcSort.TabIndex = 0;
            this.gcSort.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSort});
            // 
            // gvSort
            // 
            this.gvSort.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_gcPropertyName,
            this.m_gcOrder,
            this.m_gcSequence,
            this.m_gcTag});
            this.gvSort.GridControl = this.gcSort;
            this.gvSort.Name = "gvSort";
            this.gvSort.OptionsBehavior.Editable = false;
            this.gvSort.OptionsMenu.EnableColumnMenu = false;
            this.gvSort.OptionsMenu.EnableFooterMenu = false;
            this.gvSort.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvSort.OptionsView.ShowGroupPanel = false;
            // 
            // m_gcPropertyName
            // 
            this.m_gcPropertyName.Caption = "Question Name";
            this.m_gcPropertyName.FieldName = "Question Name";
            this.m_gcPropertyName.Name = "m_gcPropertyName";
            this.m_gcPropertyName.OptionsColumn.AllowEdit = false;
            this.m_gcPropertyName.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
            this.m_gcPropertyName.OptionsColumn.AllowMove = false;
            this.m_gcPropertyName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.m_gcPropertyName.OptionsFilter.AllowFilter = false;
            this.m_gcPropertyName.Visible = true;
            this.m_gcPropertyName.VisibleIndex = 0;
            // 
            // m_gcOrder
            // 
            this.m_gcOrder.Caption = "Order";
            this.m_gcOrder.FieldName = "Order";
            this.m_gcOrder.Name = "m_gcOrder";
            this.m_gcOrder.OptionsColumn.AllowEdit = false;
            this.m_gcOrder.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
            this.m_gcOrder.OptionsColumn.AllowMove = false;
            this.m_gcOrder.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.m_gcOrder.OptionsFilter.AllowFilter = false;
            this.m_gcOrder.Visible = true;
            this.m_gcOrder.VisibleIndex = 1;
            // 
            // m_gcSequence
            // 
            this.m_gcSequence.Caption = "Sequence";
            this.m_gcSequence.FieldName = "Sequence";
            this.m_gcSequence.Name = "m_gcSequence";
            this.m_gcSequence.OptionsColumn.AllowEdit = false;
            this.m_gcSequence.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
            this.m_gcSequence.OptionsColumn.AllowMove = false;
            this.m_gcSequence.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.m_gcSequence.OptionsFilter.AllowFilter = false;
            this.m_gcSequence.Visible = true;
            this.m_gcSequence.VisibleIndex = 2;
            // 
            m_gcTag.Caption = "TAG";
            this.m_gcTag.FieldName = "TAG";
            this.m_gcTag.Name = "m_gcTag";
            this.m_gcTag.OptionsColumn.AllowEdit = false;
            this.m_gcTag.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
            this.m_gcTag.OptionsColumn.AllowMove = false;
            this.m_gcTag.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.m_gcTag.OptionsFilter.AllowFilter = false;
            // 
            // ctrlQuerySort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcSort);
            this.Name = "ctrlQuerySort";
            this.Size = new System.Drawing.Size(607, 394);
            ((System.ComponentModel.ISupportInitialize)(this.gcSort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSort)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gcSort;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSort;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcPropertyName;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcOrder;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcSequence;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcTag;
    }
}
