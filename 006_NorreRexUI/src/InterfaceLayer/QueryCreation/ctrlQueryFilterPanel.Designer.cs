using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using NorreRex.Objects;
using Biome.meDataManager.PresentationLayer;

namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    partial class ctrlQueryFilterPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlQueryFilterPanel));
            this.m_lblFilter = new System.Windows.Forms.Label();
            this.m_btnRemoveFilter = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnEditFilter = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnAddFilter = new DevExpress.XtraEditors.SimpleButton();
            this.m_lblIndication = new System.Windows.Forms.Label();
            this.m_ctrlFilters = new NorreRex.UI.InterfaceLayer.QueryCreation.ctrlQueryFilter();
            this.SuspendLayout();
            // 
            // m_lblFilter
            // 
            this.m_lblFilter.AutoSize = true;
            this.m_lblFilter.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.m_lblFilter.Location = new System.Drawing.Point(84, 6);
            this.m_lblFilter.Name = "m_lblFilter";
            this.m_lblFilter.Size = new System.Drawing.Size(49, 17);
            this.m_lblFilter.TabIndex = 14;
            this.m_lblFilter.Text = "Filters";
            // 
            // m_btnRemoveFilter
            // 
            this.m_btnRemoveFilter.Image = ((System.Drawing.Image)(resources.GetObject("m_btnRemoveFilter.Image")));
            this.m_btnRemoveFilter.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.m_btnRemoveFilter.Location = new System.Drawing.Point(7, 123);
            this.m_btnRemoveFilter.Name = "m_btnRemoveFilter";
            this.m_btnRemoveFilter.Size = new System.Drawing.Size(55, 23);
            this.m_btnRemoveFilter.TabIndex = 2;
            this.m_btnRemoveFilter.Text = "<";
            this.m_btnRemoveFilter.Click += new System.EventHandler(this.m_btnRemoveFilter_Click);
            // 
            // m_btnEditFilter
            // 
            this.m_btnEditFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnEditFilter.Image = ((System.Drawing.Image)(resources.GetObject("m_btnEditFilter.Image")));
            this.m_btnEditFilter.Location = new System.Drawing.Point(420, 6);
            this.m_btnEditFilter.Name = "m_btnEditFilter";
            this.m_btnEditFilter.Size = new System.Drawing.Size(101, 23);
            this.m_btnEditFilter.TabIndex = 0;
            this.m_btnEditFilter.Text = "Edit Filter Rule";
            this.m_btnEditFilter.Click += new System.EventHandler(this.m_btnEditFilter_Click);
            // 
            // m_btnAddFilter
            // 
            this.m_btnAddFilter.Image = ((System.Drawing.Image)(resources.GetObject("m_btnAddFilter.Image")));
            this.m_btnAddFilter.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.m_btnAddFilter.Location = new System.Drawing.Point(7, 56);
            this.m_btnAddFilter.Name = "m_btnAddFilter";
            this.m_btnAddFilter.Size = new System.Drawing.Size(55, 23);
            this.m_btnAddFilter.TabIndex = 1;
            this.m_btnAddFilter.Text = ">";
            this.m_btnAddFilter.Click += new System.EventHandler(this.m_btnAddFilter_Click);
            // 
            // m_lblIndication
            // 
            this.m_lblIndication.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblIndication.AutoSize = true;
            this.m_lblIndication.Location = new System.Drawing.Point(198, 176);
            this.m_lblIndication.Name = "m_lblIndication";
            this.m_lblIndication.Size = new System.Drawing.Size(325, 13);
            this.m_lblIndication.TabIndex = 16;
            this.m_lblIndication.Text = "Grayed out rows indicate they were inherited from another query.";
            this.m_lblIndication.Visible = false;
            // 
            // m_ctrlFilters
            // 
            this.m_ctrlFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ctrlFilters.Location = new System.Drawing.Point(87, 35);
            this.m_ctrlFilters.Name = "m_ctrlFilters";
            this.m_ctrlFilters.Size = new System.Drawing.Size(436, 138);
            this.m_ctrlFilters.TabIndex = 3;
            // 
            // ctrlQueryFilterPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lblIndication);
            this.Controls.Add(this.m_ctrlFilters);
            this.Controls.Add(this.m_lblFilter);
            this.Controls.Add(this.m_btnRemoveFilter);
            this.Controls.Add(this.m_btnEditFilter);
            this.Controls.Add(this.m_btnAddFilter);
            this.Name = "ctrlQueryFilterPanel";
            this.Size = new System.Drawing.Size(526, 190);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label m_lblFilter;
        private SimpleButton m_btnRemoveFilter;
        private SimpleButton m_btnEditFilter;
        private SimpleButton m_btnAddFilter;
        private ctrlQueryFilter m_ctrlFilters;
        private Label m_lblIndication;
    }
}
