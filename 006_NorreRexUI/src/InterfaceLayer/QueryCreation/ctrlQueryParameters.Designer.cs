using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NorreRex.Objects;
using Biome.meDataManager.PresentationLayer;

namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    partial class ctrlQueryParameters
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
            this.m_gcParams = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_gcPropertyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gcAnswerType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gcSubType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_gcTag = new DevExpress.XtraGrid.Columns.GridColumn();
           ((System.ComponentModel.ISupportInitialize)(this.m_gcParams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_gcParams
            // 
            this.m_gcParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gcParams.Location = new System.Drawing.Point(0, 0);
            this.m_gcParams.MainView = this.gridView1;
            this.m_gcParams.Name = "m_gcParams";
            this.m_gcParams.Size = new System.Drawing.Size(313, 306);
            this.m_gcParams.TabIndex = 0;
            this.m_gcParams.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_gcPropertyName,
            this.m_gcAnswerType,
            this.m_gcSubType,
            this.m_gcTag});
            this.gridView1.GridControl = this.m_gcParams;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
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
            // m_gcAnswerType
            // 
            this.m_gcAnswerType.Caption = "Answer Type";
            this.m_gcAnswerType.FieldName = "Answer Type";
            this.m_gcAnswerType.Name = "m_gcAnswerType";
            this.m_gcAnswerType.OptionsColumn.AllowEdit = false;
            this.m_gcAnswerType.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
            this.m_gcAnswerType.OptionsColumn.AllowMove = false;
            this.m_gcAnswerType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.m_gcAnswerType.OptionsFilter.AllowFilter = false;
            this.m_gcAnswerType.Visible = true;
            this.m_gcAnswerType.VisibleIndex = 1;
            // 
            // m_gcSubType
            // 
            this.m_gcSubType.Caption = "Sub Type";
            this.m_gcSubType.FieldName = "Sub Type";
            this.m_gcSubType.Name = "m_gcSubType";
            this.m_gcSubType.OptionsColumn.AllowEdit = false;
            this.m_gcSubType.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
            this.m_gcSubType.OptionsColumn.AllowMove = false;
            this.m_gcSubType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.m_gcSubType.OptionsFilter.AllowFilter = false;
            this.m_gcSubType.Visible = true;
            this.m_gcSubType.VisibleIndex = 2;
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
            // ctrlQueryParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_gcParams);
            this.Name = "ctrlQueryParameters";
            this.Size = new System.Drawing.Size(313, 306);
            ((System.ComponentModel.ISupportInitialize)(this.m_gcParams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl m_gcParams;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcPropertyName;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcAnswerType;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcSubType;
        private DevExpress.XtraGrid.Columns.GridColumn m_gcTag;
    }
}
