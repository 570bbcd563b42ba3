using System.Collections.Generic;
using System.Windows.Forms;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Factories;
using NorreRex.UI.ControlLayer.TreeNodes;
using Telerik.WinControls.UI;

namespace NorreRex.UI.InterfaceLayer.Trees
{
    /// <summary>
    /// Tree built from Node object graphs, with one tree node per Node.
    /// </summary>
    public class SimpleTree : AbstractTree
    {

        #region Constructors
        public SimpleTree()
        {
            // Only this constructor applies the designer settings: no drag and drop, item height
            // 25, and toggling on double-click.
            this.InitializeComponent();
        }

        /// <summary>
        /// Adds top-level nodes only, because RecursiveAddChildNodes is not called.
        /// </summary>
        public SimpleTree(IEnumerable<Node> baseNodes)
        {
            foreach (Node n in baseNodes)
            {
                SimpleNode node = new SimpleNode(n);
                this.Nodes.Add(node);
            }
        }

        public SimpleTree(Node baseNode)
        {
            SimpleNode node = new SimpleNode(baseNode);
            this.Nodes.Add(node);
        }
        #endregion

        #region Populate

        /// <summary>
        /// Appends to the existing nodes without clearing them.
        /// </summary>
        public void populateSimpleTree(IEnumerable<Node> baseNodes)
        {
            foreach (Node n in baseNodes)
            {
                SimpleNode node = new SimpleNode(n);
                this.Nodes.Add(node);
            }
        }

        /// <summary>
        /// This method populates a tree by "walking" all nodes of the passed
        /// in I/Node, calling RecursiveAddChildNodes to add Nodes to the tree.
        /// </summary>
        /// <param name="baseNode">Base of the side pane tree object graph.</param>
        public void populateSimpleTree(Node baseNode)
        {
            //Add base node to the tree.
            SimpleNode sn = new SimpleNode(baseNode);
            this.Nodes.Add(sn);
            RecursiveAddChildNodes(sn, baseNode);
        }

        /// <summary>
        /// Adds a SimpleNode for every child I/Node of the source node, walking down recursively.
        /// </summary>
        /// <param name="_parentNode">SimpleNode that receives the child nodes</param>
        /// <param name="_sourceNode">I/Node with the original data</param>
        protected virtual void RecursiveAddChildNodes
            (SimpleNode _parentNode, Node _sourceNode)
        {
            // A child that is not a Node is skipped together with everything below it.
            foreach (INode child in _sourceNode.ChildNodes)
            {
                if (child is Node)
                {
                    SimpleNode sn = NodeFactory.CreateNodeFromNode(child as Node);
                    _parentNode.Nodes.Add(sn);
                    // Virtual call, so an override also runs for every deeper level.
                    RecursiveAddChildNodes(sn, child as Node);
                }
            }
        }
        #endregion

        #region Form Components

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.AllowDragDrop = false;
            this.AllowDrop = false;
            this.ItemHeight = 25;
            this.ToggleMode = Telerik.WinControls.UI.ToggleMode.DoubleClick;

            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
