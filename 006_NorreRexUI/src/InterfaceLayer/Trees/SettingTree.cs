/*
 * Shows a settings tree that mirrors a graph of Node objects and adds, under each SettingNode, one
 * SettingTypeNode for each of its External setting types. Changes reported by those setting-type
 * nodes are relayed through the tree's own EventSettingsChanged, so callers subscribe once on the
 * tree instead of on each node.
 */
using System.ComponentModel;
using System.Windows.Forms;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.EventArgs;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.ControlLayer.TreeNodes.SettingTree;

namespace NorreRex.UI.InterfaceLayer.Trees
{
    public class SettingTree : SimpleTree
    {

        #region Constructor

        public SettingTree()
        {
            this.InitializeComponent();
        }
        #endregion

        //Called in the base class' populate(). Virtual method created for Setting Tree because it
        //contains I/Node objects.
        #region Child Node Recursion

        protected override void RecursiveAddChildNodes(SimpleNode parentNode, Node sourceNode)
        {
            // The base method calls RecursiveAddChildNodes virtually for each child, so this
            // override runs at every level, and setting-type nodes are added before the child
            // nodes of the same parent.
            SettingNode sn = sourceNode as SettingNode;
            if (sn != null)
            {
                foreach (SettingType st in sn.SettingTypes.Values)
                {
                    if (st.SettingContext == SettingContext.External)
                    {
                        SettingTypeNode node = new SettingTypeNode(sn, st);
                        parentNode.Nodes.Add(node);
                        // Each new node is hooked to the relay so its changes reach the tree's
                        // subscribers.
                        node.EventSettingsChanged += OnEventNodeSettingsChanged;
                    }
                }
            }
            base.RecursiveAddChildNodes(parentNode, sourceNode);
        }
        #endregion

        #region Events

        public event SettingTypeNode.SettingChangedHandler EventSettingsChanged;

        /// <summary>
        /// Passes the original node on as sender; with no subscriber the change is dropped.
        /// </summary>
        private void OnEventNodeSettingsChanged(object node, SettingChangedEventArgs args)
        {
            if (EventSettingsChanged != null)
            {
                EventSettingsChanged(node, args);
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
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
