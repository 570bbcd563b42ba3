/*
 * Tool-window form that stacks a 120-pixel "Node Filters" group at the top above a plain
 * AbstractTree that fills the rest.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.UI.InterfaceLayer.Trees;
using Telerik.WinControls.UI;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.Managers;
using NorreRex.Controllers;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace NorreRex.UI.InterfaceLayer
{
    public class ZoomTree : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl gcFilters;
        private NorreRex.UI.InterfaceLayer.Trees.AbstractTree abstractTree1;


        public ZoomTree() {
            InitializeComponent();
        }

        private void groupControl1_Click(object sender, EventArgs e) {

        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The fill-docked tree is added before the top-docked group, so docking gives the group
        /// its strip first and the tree takes the remaining space. StartPosition Manual leaves
        /// placing the window to whoever opens it.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.gcFilters = new DevExpress.XtraEditors.GroupControl();
            this.abstractTree1 = new NorreRex.UI.InterfaceLayer.Trees.AbstractTree();
            ((System.ComponentModel.ISupportInitialize)(this.gcFilters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.abstractTree1)).BeginInit();
            this.SuspendLayout();
            // 
            // gcFilters
            // 
            this.gcFilters.Dock = System.Windows.Forms.DockStyle.Top;
            this.gcFilters.Location = new System.Drawing.Point(0, 0);
            this.gcFilters.Name = "gcFilters";
            this.gcFilters.Size = new System.Drawing.Size(558, 120);
            this.gcFilters.TabIndex = 0;
            this.gcFilters.Text = "Node Filters";
            this.gcFilters.Click += new System.EventHandler(this.groupControl1_Click);
            // 
            // abstractTree1
            // 
            this.abstractTree1.BackColor = System.Drawing.Color.FromArgb(247, 245, 241);
            this.abstractTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.abstractTree1.isTarget = false;
            this.abstractTree1.ItemHeight = 50;
            this.abstractTree1.Location = new System.Drawing.Point(0, 120);
            this.abstractTree1.Name = "abstractTree1";
            this.abstractTree1.RootElement.ForeColor = System.Drawing.Color.Black;
            this.abstractTree1.Size = new System.Drawing.Size(558, 454);
            this.abstractTree1.TabIndex = 1;
            this.abstractTree1.Text = "abstractTree1";
            // 
            // ZoomTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 574);
            this.Controls.Add(this.abstractTree1);
            this.Controls.Add(this.gcFilters);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "ZoomTree";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ZoomTree";
            ((System.ComponentModel.ISupportInitialize)(this.gcFilters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.abstractTree1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
