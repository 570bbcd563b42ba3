/*
 * Provides a search box and expand/collapse buttons for an AssetTreeView that is passed in by the
 * caller. The search clears the tree's selection and then runs SearchSelect twice: once with the
 * text as typed and once with its first letter upper-cased. If the text does not start with a
 * lowercase letter, the second call gets an empty string instead.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Telerik.WinControls.UI;
using DevExpress.XtraEditors;
using NorreRex.UI.InterfaceLayer.Trees;
using NorreRex.UI.InterfaceLayer;



namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    /// <summary>
    /// Search and expand/collapse bar for an asset tree.
    /// </summary>
    public class ctrlTypeFilterTopBar : System.Windows.Forms.UserControl
    {
        #region member variables
        /// <summary>
        /// The tree that all three buttons act on; the constructor needs it and nothing here checks
        /// it for null.
        /// </summary>
        private AssetTreeView m_ct; // the ui control with the asset tree
        #endregion
        #region constructors
        public ctrlTypeFilterTopBar(AssetTreeView _ct)
        {
            InitializeComponent();
            this.m_ct = _ct;
        }

        #endregion
        #region ui events

        private void btnExpand_Click(object sender, EventArgs e)
        {
            m_ct.ExpandAll();
        }

        private void btnCollapse_Click(object sender, EventArgs e)
        {
            m_ct.CollapseLevel(-1);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
             try
            {
                string toFind = this.txtSearch.Text;
                string firstUpper = string.Empty;
                // Clears the selection first, so only matches from this search stay selected.
                m_ct.SelectedNodes.Clear();
                // check if first letter of search string is lower
                // makes it upper
                if (char.IsLetter(toFind, 0) && char.IsLower(toFind, 0))
                {
                    // Builds the capitalised form, for example "pump" becomes "Pump". An empty
                    // search box makes the check above throw, which the catch swallows after the
                    // selection has been cleared.
                    char[] letters = toFind.ToCharArray();
                    letters[0] = char.ToUpper(letters[0]);
                    firstUpper = new string(letters);
                }

                // Searches with the text as typed, then with the capitalised form.
                m_ct.SearchSelect(this.txtSearch.Text);
                m_ct.SearchSelect(firstUpper);


            }
            catch
            {
            }
        }
        #endregion
        #region windows code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlTypeFilterTopBar));
            this.btnCollapse = new DevExpress.XtraEditors.SimpleButton();
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.btnExpand = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSearch = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // btnCollapse
            // 
            this.btnCollapse.AllowDrop = true;
            this.btnCollapse.Image = ((System.Drawing.Image)(resources.GetObject("btnCollapse.Image")));
            this.btnCollapse.Location = new System.Drawing.Point(392, 8);
            this.btnCollapse.Name = "btnCollapse";
            this.btnCollapse.Size = new System.Drawing.Size(23, 22);
            this.btnCollapse.TabIndex = 5;
            this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Location = new System.Drawing.Point(73, 9);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(154, 20);
            this.txtSearch.TabIndex = 8;
            // 
            // btnExpand
            // 
            this.btnExpand.Image = ((System.Drawing.Image)(resources.GetObject("btnExpand.Image")));
            this.btnExpand.Location = new System.Drawing.Point(363, 8);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(23, 22);
            this.btnExpand.TabIndex = 4;
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Find Node:";
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(233, 7);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(114, 23);
            this.btnSearch.TabIndex = 6;
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // ctrlTypeFilterTopBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCollapse);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.btnExpand);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSearch);
            this.Name = "ctrlTypeFilterTopBar";
            this.Size = new System.Drawing.Size(501, 38);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton btnCollapse;
        private System.Windows.Forms.TextBox txtSearch;
        private DevExpress.XtraEditors.SimpleButton btnExpand;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        #endregion
    }
}
