/*
 * Wraps ctrlTreeSearch in a fixed-size dialog and forwards the tree to it. Cancel hides the form
 * rather than closing it. The form's size and position are stored in the registry under the
 * application name joined to the tree name, with "SEARCH" as the second argument. They are
 * restored on Load and saved on every later location change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.UI.Interfaces;
using DevExpress.XtraEditors;

namespace NorreRex.UI.InterfaceLayer.Trees
{ 
    public class frmTreeSearch : XtraForm, IFormRegistry
    {
        #region "Events"
        public delegate void FocusSearchEventHandler();
        public event FocusSearchEventHandler OnFocus;
        #endregion
            
        #region "Properties"
            
        /// <summary>
        /// Passes the tree through, so the embedded control marks its search as stale.
        /// </summary>
        public AbstractTree SetAbstractTree
        {
            set
            {
                m_ctrlSearchTree.SetAbstractTree = value;
            }
        }
        #endregion

        /// <summary>
        /// True from construction until Load finishes. Location changes made during setup and
        /// restore are then not written back to the registry.
        /// </summary>
        private bool m_bFirstLoad;
        private string m_sAppName;
        private string m_sTreeName;
        
        #region "View Cursor Form"
        /// <summary>
        /// The two names are concatenated to form the registry key, so each application and tree
        /// pair keeps its own window position.
        /// </summary>
        public frmTreeSearch(string _AppName, string _treeName)
        {
            InitializeComponent();

            m_sAppName = _AppName;
            m_sTreeName = _treeName;
            m_ctrlSearchTree.OnCancel += new ctrlTreeSearch.CancelSearchEventHandler(m_ctrlSearchTree_OnCancel);
            LocationChanged += new EventHandler(frmTreeSearch_LocationChanged);

           m_bFirstLoad = true;
           Load += new EventHandler(frmTreeSearch_Load);
        }

         
        private void frmTreeSearch_Load(object sender, EventArgs e)
        {
            LoadFormSizeLocation();
            m_bFirstLoad = false;
        }

        private void frmTreeSearch_LocationChanged(object sender, EventArgs e)
        {
            if (!m_bFirstLoad)
                SaveFormSizeLocation();
        }

        /// <summary>
        /// Hides rather than closes, so the same instance and its search state can be shown again.
        /// </summary>
        private void m_ctrlSearchTree_OnCancel()
        {
            Hide();
        }
        #endregion


        #region IFormRegistry Members

        public void LoadFormSizeLocation()
        {
            Helpers.RegistryFormSizeLocation.LoadFormSizeLocationFromRegistry(this, m_sAppName + m_sTreeName, "SEARCH");
        }

        public void SaveFormSizeLocation()
        {
            Helpers.RegistryFormSizeLocation.SaveFormSizeLocationToRegistry(this, m_sAppName + m_sTreeName, "SEARCH");
        }

        #endregion

        #region "Form Designer"

        private System.ComponentModel.IContainer components;
        private ctrlTreeSearch m_ctrlSearchTree;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Minimum and maximum sizes are equal, so the dialog cannot be resized; only its position
        /// varies.
        /// </summary>
        private void InitializeComponent()
        {
            m_ctrlSearchTree = new ctrlTreeSearch();
            SuspendLayout();

            m_ctrlSearchTree.Dock = DockStyle.Fill;
            m_ctrlSearchTree.Location = new Point(0, 0);
            m_ctrlSearchTree.MinimumSize = new Size(275, 120);
            m_ctrlSearchTree.Name = "m_ctrlSearchTree";
            m_ctrlSearchTree.ShowCancelButton = true;
            m_ctrlSearchTree.Size = new Size(334, 120);
            m_ctrlSearchTree.TabIndex = 0;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(334, 92);
            ControlBox = false;
            Controls.Add(m_ctrlSearchTree);
            MaximizeBox = false;
            MaximumSize = new Size(350, 131);
            MinimizeBox = false;
            MinimumSize = new Size(350, 131);
            Name = "frmTreeSearch";
            ShowIcon = false;
            Text = "Find Query";
            ResumeLayout(false);
        }
        #endregion
    }
}
