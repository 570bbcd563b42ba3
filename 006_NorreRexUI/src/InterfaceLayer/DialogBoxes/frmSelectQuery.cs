/*
 * Hosts a QueryTree and hands all loading and filtering to it: LoadClient clears and refills the
 * tree for a client, and the ViewOnly methods pass a filter on to the tree. OK reads the tree's
 * selection and closes only when that selection is not empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Objects;
using NorreRex.UI.InterfaceLayer.Trees;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
    /// <summary>
    /// Shows a client's saved queries and returns the picked ones in SelectedQueries. The
    /// ViewOnly methods narrow the tree to one kind of query.
    /// </summary>
    public class frmSelectQuery : System.Windows.Forms.Form
    {
        private IContainer components;
        private QueryTree m_queryTree;
        private Panel m_panelButtons;
        private Button cmdOk;
        private Button cmdCancel;

        /// <summary>
        /// The queries picked, set when the dialog closes with OK.
        /// </summary>
        public List<NorreRex.Objects.Query> SelectedQueries { get; private set; }

        public frmSelectQuery()
        {
            InitializeComponent();
            // Starting with an empty list means SelectedQueries is never null; after Cancel it is
            // still this empty list.
            SelectedQueries = new List<NorreRex.Objects.Query>();
        }

        public void LoadClient(Client _client)
        {
            // Removes any nodes from an earlier load before the tree fills itself for the given
            // client.
            m_queryTree.Nodes.Clear();
            m_queryTree.loadClient(_client);
        }

        public void ViewOnlyAssetQueries()
        {
            m_queryTree.ViewOnlyAssetQueries();
        }

        public void ViewOnlyInspectionQueries()
        {
            m_queryTree.ViewOnlyInspectionQueries();
        }

        public void ViewOnlyFormQueries()
        {
            m_queryTree.ViewOnlyFormQueries();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            List<NorreRex.Objects.Query> queries = m_queryTree.GetSelectedQueries();
            // The dialog stays open until at least one query is picked.
            if (queries.Count == 0)
            {
                meMessageBox.Show("Please select a query to continue.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The list from the tree replaces SelectedQueries outright, so nothing from an earlier
            // pick is kept.
            SelectedQueries = queries;
            DialogResult = DialogResult.OK;
            Close();
        }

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
            components = new Container();
            m_queryTree = new QueryTree();
            m_panelButtons = new Panel();
            cmdCancel = new Button();
            cmdOk = new Button();
            ((ISupportInitialize)m_queryTree).BeginInit();
            m_panelButtons.SuspendLayout();
            SuspendLayout();

            // m_queryTree
            m_queryTree.Dock = DockStyle.Fill;
            m_queryTree.Name = "m_queryTree";
            m_queryTree.TabIndex = 0;

            // m_panelButtons
            m_panelButtons.Controls.Add(cmdCancel);
            m_panelButtons.Controls.Add(cmdOk);
            m_panelButtons.Dock = DockStyle.Bottom;
            m_panelButtons.Name = "m_panelButtons";
            m_panelButtons.Size = new Size(547, 40);
            m_panelButtons.TabIndex = 1;

            // cmdCancel
            cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(379, 9);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "&Cancel";

            // cmdOk
            cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdOk.Location = new Point(460, 9);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(75, 23);
            cmdOk.TabIndex = 3;
            cmdOk.Text = "&Select";
            cmdOk.Click += cmdOk_Click;

            // frmSelectQuery
            AcceptButton = cmdOk;
            CancelButton = cmdCancel;
            ClientSize = new Size(547, 458);
            Controls.Add(m_queryTree);
            Controls.Add(m_panelButtons);
            Name = "frmSelectQuery";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select Query";
            ((ISupportInitialize)m_queryTree).EndInit();
            m_panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
