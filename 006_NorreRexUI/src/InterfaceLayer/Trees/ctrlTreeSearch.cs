/*
 * Provides a find panel for an AbstractTree: the search text is turned into a list of matching
 * nodes, and Find, Next and Previous step through that list, selecting each node and scrolling it
 * into view. Editing the text or assigning a new tree only sets m_bSearchChanged. The next Find,
 * Next or Previous click reruns the query before moving. The cursor m_searchIndex and the cached
 * m_lNodes list decide the status message and which buttons are enabled. Cancel and the other
 * buttons raise events so a host can react.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.InterfaceLayer.Trees;
using DevExpress.XtraEditors;

namespace NorreRex.UI.InterfaceLayer.Trees
{ 
    public class ctrlTreeSearch : XtraUserControl
    {
        #region "Events"
        public delegate void CancelSearchEventHandler();
        public event CancelSearchEventHandler OnCancel;

        public delegate void FindSearchEventHandler();
        public event FindSearchEventHandler OnFind;

        public delegate void NextSearchEventHandler();
        public event NextSearchEventHandler OnNext;

        public delegate void PreviousSearchEventHandler();
        public event PreviousSearchEventHandler OnPrevious;

        public delegate void SeachChangedEventHandler();
        public event SeachChangedEventHandler OnSeachChanged;
        #endregion

        #region "Tree"

        private AbstractTree m_tree;
        /// <summary>
        /// True when m_lNodes no longer matches the current text or tree. Find checks it and reruns
        /// the query before moving.
        /// </summary>
        private bool m_bSearchChanged;
        
        /// <summary>
        /// Write-only. Assigning a tree marks the search as stale, so the first Find runs against
        /// the new tree.
        /// </summary>
        public AbstractTree SetAbstractTree
        {
            set
            {
                m_bSearchChanged = true;
                m_tree = value;
            }
        }

        public bool ShowCancelButton
        {
            get
            {
                return m_cmdCancel.Visible;
            }
            set
            {
                m_cmdCancel.Visible = value;
            }
        }

        /// <summary>
        /// Disables stepping and tells the user to search again, while keeping the old result list
        /// until then.
        /// </summary>
        private void RenewSearch()
        {
            m_bSearchChanged = true;
            m_cmdFindNext.Enabled = false;
            m_cmdFindPrevious.Enabled = false;
            m_lbMessage.Text = "Node changed. Update search.";
        }
        #endregion
             

        #region "Tree Search Control"

        public ctrlTreeSearch()
        {
            InitializeComponent();
        }

        private List<AbstractNode> m_lNodes;

        /// <summary>
        /// Both Next and Find start disabled. They are re-enabled only when the tree is set and at
        /// least one node matches. With no tree, m_bSearchChanged stays true. With zero matches,
        /// Find stays disabled until the text is edited.
        /// </summary>
        private void SearchForNodes()
        {
            Cursor.Current = Cursors.WaitCursor;
            m_cmdFindNext.Enabled = false;
            m_cmdFind.Enabled = false;
            if (m_tree != null)
            {
                m_lNodes = m_tree.GetSearchListOfNodes(m_txtSearch.Text);
                m_txtCount.Text = m_lNodes.Count.ToString();
                m_bSearchChanged = false;
                if (m_lNodes.Count > 0)
                {
                    // Every fresh query restarts at the first match, even when it was triggered by
                    // Next or Previous.
                    m_searchIndex = 0;
                    m_cmdFindNext.Enabled = true;
                    m_cmdFind.Enabled = true;
                }
            }
            Cursor.Current = Cursors.Default;
        }

        private void m_cmdFind_Click(object sender, EventArgs e)
        {
            m_searchIndex = 0;
            Find();
        }

        /// <summary>
        /// OnFind is raised here, before the index advances.
        /// </summary>
        private void m_cmdFindNext_Click(object sender, EventArgs e)
        {
            if (OnFind != null)
            {
                OnFind();
            }
            ++m_searchIndex;
            Find();
        }

        private void m_cmdFindPrevious_Click(object sender, EventArgs e)
        {
            if (OnPrevious != null)
            {
                OnPrevious();
            }
            --m_searchIndex;
            Find();
        }

        /// <summary>
        /// A stale search is rerun first, and that resets the index to 0. For example, if the index
        /// is 2 and the text is edited, clicking Next makes it 3, then the rerun sets it to 0 and
        /// node 1 is shown. An out-of-range index leaves the selection unchanged and shows the
        /// no-match message.
        /// </summary>
        private void Find()
        {
            if (m_bSearchChanged) SearchForNodes();

            string _message = "No matching nodes.";
            if (m_lNodes != null && m_lNodes.Count > 0 && m_searchIndex < m_lNodes.Count && m_searchIndex >= 0)
            {
                    m_tree.SelectedNode = m_lNodes[m_searchIndex];
                    m_tree.BringIntoView(m_tree.SelectedNode);
                    // For example, index 0 of 5 matches shows "Node 1 out of 5."
                    _message = string.Format("Node {0} out of {1}.", m_searchIndex + 1, m_lNodes.Count);
                    m_lbMessage.Text = _message;
                   
                    SetButtonProperties();
            }
            m_lbMessage.Text = _message;
        }
        #endregion

        /// <summary>
        /// Only raises OnCancel. Hiding or closing is left to the host.
        /// </summary>
        private void m_cmdCancel_Click(object sender, EventArgs e)
        {
            if (OnCancel != null)
            {
                OnCancel();
            }
        }

        private int m_searchIndex;

        /// <summary>
        /// Re-enables Find even after a zero-match search disabled it, and defers the query until
        /// the next click.
        /// </summary>
        private void m_txtSearch_EditValueChanged(object sender, EventArgs e)
        {
            if (OnSeachChanged != null)
            {
                OnSeachChanged();
            }
            m_bSearchChanged = true;
            m_cmdFind.Enabled = true;
        }

        /// <summary>
        /// Enables the step buttons from the cursor position. With 0 or 1 matches both are off. At
        /// the last match only Previous is on; for example, 3 matches at index 2 turns Next off. At
        /// the first match only Next is on. Anywhere in between, both are on.
        /// </summary>
        private void SetButtonProperties()
        {
            if (m_lNodes.Count == 1 || m_lNodes.Count == 0)
            {
                m_cmdFindPrevious.Enabled = false;
                m_cmdFindNext.Enabled = false;
                return;
            }
            if (m_searchIndex + 1 == m_lNodes.Count)
            {
                m_cmdFindNext.Enabled = false;
                m_cmdFindPrevious.Enabled = true;
                return;
            }
            if (m_searchIndex == 0)
            {
                m_cmdFindPrevious.Enabled = false;
                m_cmdFindNext.Enabled = true;
                return;
            }

            m_cmdFindNext.Enabled = true;
            m_cmdFindPrevious.Enabled = true;
        }

        #region "Component Designer"

        private System.ComponentModel.IContainer components;
        private TextEdit m_txtSearch;
        private LabelControl m_lbSearch;
        private TextEdit m_txtCount;
        private LabelControl m_lbCount;
        private SimpleButton m_cmdFind;
        private SimpleButton m_cmdFindNext;
        private SimpleButton m_cmdCancel;
        private SimpleButton m_cmdFindPrevious;
        private LabelControl m_lbMessage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_txtSearch = new TextEdit();
            m_lbSearch = new LabelControl();
            m_txtCount = new TextEdit();
            m_lbCount = new LabelControl();
            m_cmdFind = new SimpleButton();
            m_cmdFindNext = new SimpleButton();
            m_cmdCancel = new SimpleButton();
            m_cmdFindPrevious = new SimpleButton();
            m_lbMessage = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)m_txtSearch.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_txtCount.Properties).BeginInit();
            SuspendLayout();

            m_txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_txtSearch.Location = new Point(83, 4);
            m_txtSearch.Name = "m_txtSearch";
            m_txtSearch.Size = new Size(243, 20);
            m_txtSearch.TabIndex = 0;
            m_txtSearch.EditValueChanged += new EventHandler(m_txtSearch_EditValueChanged);

            m_lbSearch.Location = new Point(9, 7);
            m_lbSearch.Name = "m_lbSearch";
            m_lbSearch.Size = new Size(68, 13);
            m_lbSearch.TabIndex = 1;
            m_lbSearch.Text = "Find Node(s) :";

            m_txtCount.Location = new Point(83, 29);
            m_txtCount.Name = "m_txtCount";
            m_txtCount.Properties.ReadOnly = true;
            m_txtCount.Size = new Size(80, 20);
            m_txtCount.TabIndex = 1;

            m_lbCount.Location = new Point(41, 32);
            m_lbCount.Name = "m_lbCount";
            m_lbCount.Size = new Size(36, 13);
            m_lbCount.TabIndex = 3;
            m_lbCount.Text = "Count :";

            m_cmdFind.Location = new Point(8, 58);
            m_cmdFind.Name = "m_cmdFind";
            m_cmdFind.Size = new Size(75, 23);
            m_cmdFind.TabIndex = 2;
            m_cmdFind.Text = "Find";
            m_cmdFind.Click += new EventHandler(m_cmdFind_Click);

            m_cmdFindNext.Enabled = false;
            m_cmdFindNext.Location = new Point(89, 58);
            m_cmdFindNext.Name = "m_cmdFindNext";
            m_cmdFindNext.Size = new Size(75, 23);
            m_cmdFindNext.TabIndex = 3;
            m_cmdFindNext.Text = "Next";
            m_cmdFindNext.Click += new EventHandler(m_cmdFindNext_Click);

            m_cmdCancel.Location = new Point(250, 58);
            m_cmdCancel.Name = "m_cmdCancel";
            m_cmdCancel.Size = new Size(75, 23);
            m_cmdCancel.TabIndex = 5;
            m_cmdCancel.Text = "Cancel";
            m_cmdCancel.Click += new EventHandler(m_cmdCancel_Click);

            m_cmdFindPrevious.Enabled = false;
            m_cmdFindPrevious.Location = new Point(170, 58);
            m_cmdFindPrevious.Name = "m_cmdFindPrevious";
            m_cmdFindPrevious.Size = new Size(75, 23);
            m_cmdFindPrevious.TabIndex = 4;
            m_cmdFindPrevious.Text = "Previous";
            m_cmdFindPrevious.Click += new EventHandler(m_cmdFindPrevious_Click);

            m_lbMessage.Location = new Point(179, 32);
            m_lbMessage.Name = "m_lbMessage";
            m_lbMessage.Size = new Size(95, 13);
            m_lbMessage.TabIndex = 8;
            m_lbMessage.Text = "No matching nodes.";

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_lbMessage);
            Controls.Add(m_cmdFindPrevious);
            Controls.Add(m_cmdCancel);
            Controls.Add(m_cmdFindNext);
            Controls.Add(m_cmdFind);
            Controls.Add(m_lbCount);
            Controls.Add(m_txtCount);
            Controls.Add(m_lbSearch);
            Controls.Add(m_txtSearch);
            MinimumSize = new Size(275, 90);
            Name = "ctrlTreeSearch";
            Size = new Size(333, 90);
            ((System.ComponentModel.ISupportInitialize)m_txtSearch.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_txtCount.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
            
    }
}
