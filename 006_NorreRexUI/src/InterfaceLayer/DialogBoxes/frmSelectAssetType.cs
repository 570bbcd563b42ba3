using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.InterfaceLayer.Trees;
using NorreRex.UI.Managers;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
    /// <summary>
    /// Shows a client's asset tree and returns the picked object in SelectedBiomeObject. Subclasses
    /// decide what may be picked (CheckSelection) and what to say otherwise (ErrorMessage).
    /// </summary>
    public class frmSelectAssetType : System.Windows.Forms.Form
    {
        private IContainer components;
        private AssetTreeView m_assetTree;
        private Panel m_panelButtons;
        private Button cmdOk;
        private Button cmdCancel;
        private Button cmdCollapse;

        private readonly Guid? m_sourceGuid;
        private readonly List<Guid> m_selected;

        /// <summary>
        /// The object behind the picked node, set when the dialog closes with OK.
        /// </summary>
        public IBiomeObject SelectedBiomeObject { get; private set; }

        /// <summary>
        /// Shown when the picked node does not pass CheckSelection.
        /// </summary>
        protected virtual string ErrorMessage
        {
            get { return "Please select an asset type to continue."; }
        }

        /// <param name="_sourceGuid">The object to select when the tree opens.</param>
        /// <param name="_selected">The previously selected objects; the first is selected when there is no source.</param>
        public frmSelectAssetType(Guid? _sourceGuid = null, List<Guid> _selected = null)
        {
            InitializeComponent();
            m_sourceGuid = _sourceGuid;
            m_selected = _selected ?? new List<Guid>();
        }

        /// <summary>
        /// Fills the tree with the client's document type groups, document types and questions.
        /// </summary>
        public void LoadClient(Client _client)
        {
            NodeManager.SuspendSequencing = true;
            m_assetTree.Nodes.Clear();
            if (_client != null)
            {
                m_assetTree.PopulateClientTree(_client, true);
            }
            NodeManager.SuspendSequencing = false;

            Guid? x_preselect = m_sourceGuid;
            if (!x_preselect.HasValue && m_selected.Count > 0)
                x_preselect = m_selected[0];
            if (x_preselect.HasValue)
            {
                AIFAbstractNode x_node = FindNode(m_assetTree.Nodes, x_preselect.Value);
                if (x_node != null)
                {
                    m_assetTree.SelectedNode = x_node;
                    m_assetTree.BringIntoView(x_node);
                }
            }
        }

        /// <summary>
        /// The picked object as an asset type; null when something else was picked.
        /// </summary>
        public ItemType SelectedItemType
        {
            get { return SelectedBiomeObject as ItemType; }
        }

        /// <summary>
        /// Fills the tree with the client's base asset types only.
        /// </summary>
        public void LoadBaseNodeOnly(Client _client)
        {
            NodeManager.SuspendSequencing = true;
            m_assetTree.Nodes.Clear();
            if (_client != null)
            {
                m_assetTree.PopulateBaseAssetTypes(_client);
            }
            NodeManager.SuspendSequencing = false;
        }

        /// <summary>
        /// Any named object may be picked here.
        /// </summary>
        public virtual bool CheckSelection(AbstractNamedObject _object)
        {
            return (_object != null);
        }

        private static AIFAbstractNode FindNode(IEnumerable<Telerik.WinControls.UI.RadTreeNode> _nodes, Guid _guid)
        {
            foreach (Telerik.WinControls.UI.RadTreeNode x_treeNode in _nodes)
            {
                AIFAbstractNode x_node = x_treeNode as AIFAbstractNode;
                if (x_node != null && x_node.InternalObject != null && x_node.InternalObject.Guid == _guid)
                    return x_node;
                AIFAbstractNode x_child = FindNode(x_treeNode.Nodes, _guid);
                if (x_child != null)
                    return x_child;
            }
            return null;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            AIFAbstractNode x_node = m_assetTree.SelectedNode as AIFAbstractNode;
            // The dialog stays open until a node that passes CheckSelection is picked.
            if (x_node == null || !CheckSelection(x_node.InternalAbstractNamedObject))
            {
                meMessageBox.Show(ErrorMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            SelectedBiomeObject = x_node.InternalObject;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdCollapse_Click(object sender, EventArgs e)
        {
            m_assetTree.CollapseAll();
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
            m_assetTree = new AssetTreeView();
            m_panelButtons = new Panel();
            cmdCollapse = new Button();
            cmdCancel = new Button();
            cmdOk = new Button();
            ((ISupportInitialize)m_assetTree).BeginInit();
            m_panelButtons.SuspendLayout();
            SuspendLayout();

            // m_assetTree
            m_assetTree.Dock = DockStyle.Fill;
            m_assetTree.Name = "m_assetTree";
            m_assetTree.TabIndex = 0;

            // m_panelButtons
            m_panelButtons.Controls.Add(cmdCollapse);
            m_panelButtons.Controls.Add(cmdCancel);
            m_panelButtons.Controls.Add(cmdOk);
            m_panelButtons.Dock = DockStyle.Bottom;
            m_panelButtons.Name = "m_panelButtons";
            m_panelButtons.Size = new Size(547, 40);
            m_panelButtons.TabIndex = 1;

            // cmdCollapse
            cmdCollapse.Location = new Point(12, 9);
            cmdCollapse.Name = "cmdCollapse";
            cmdCollapse.Size = new Size(90, 23);
            cmdCollapse.TabIndex = 2;
            cmdCollapse.Text = "Collapse All";
            cmdCollapse.Click += cmdCollapse_Click;

            // cmdCancel
            cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(379, 9);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 3;
            cmdCancel.Text = "&Cancel";

            // cmdOk
            cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdOk.Location = new Point(460, 9);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(75, 23);
            cmdOk.TabIndex = 4;
            cmdOk.Text = "&Select";
            cmdOk.Click += cmdOk_Click;

            // frmSelectAssetType
            AcceptButton = cmdOk;
            CancelButton = cmdCancel;
            ClientSize = new Size(547, 458);
            Controls.Add(m_assetTree);
            Controls.Add(m_panelButtons);
            Name = "frmSelectAssetType";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select";
            ((ISupportInitialize)m_assetTree).EndInit();
            m_panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
