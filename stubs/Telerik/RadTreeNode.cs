// Stand-in for Telerik.WinControls.UI.RadTreeNode and its node collection, on System.Windows.Forms.TreeNode.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A tree node. It keeps its place in its parent's RadTreeNodeCollection even while hidden
    /// (Visible false), when it is taken out of the WinForms tree.
    /// </summary>
    public class RadTreeNode : TreeNode
    {
        private RadTreeNodeCollection nodes;
        private bool visible = true;
        internal RadTreeNode LogicalParent;
        internal RadTreeNodeCollection Owner;

        public RadTreeNode()
        {
        }

        public RadTreeNode(string text) : base(text)
        {
        }

        public new virtual string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        public Image Image { get; set; }

        /// <summary>Drawn at the far (right) end of the row by the default drawing.</summary>
        public Image FarImage { get; set; }

        public bool Enabled { get; set; } = true;

        public bool LoadedOnDemand { get; set; }

        public bool ShowCheckBox { get; set; }

        /// <summary>Whether other nodes may be dropped on this one.</summary>
        public bool AllowDrop { get; set; } = true;

        /// <summary>Shown by the tree when the node is right-clicked.</summary>
        public new RadContextMenu ContextMenu { get; set; }

        /// <summary>
        /// This stub derives RadTreeNode from a WinForms TreeNode, unlike Telerik's RadTreeNode. It
        /// keeps two child lists. Nodes holds every child in order, hidden ones included. The
        /// WinForms NativeNodes holds only the children SyncNative has put in because they are
        /// visible. Telerik's node has the one Nodes collection.
        /// </summary>
        public new RadTreeNodeCollection Nodes
        {
            get { return nodes ?? (nodes = new RadTreeNodeCollection(this)); }
        }

        internal TreeNodeCollection NativeNodes
        {
            get { return base.Nodes; }
        }

        public new RadTreeNode Parent
        {
            get { return LogicalParent; }
        }

        public new int Index
        {
            get { return Owner == null ? -1 : Owner.IndexOf(this); }
        }

        public new RadTreeView TreeView
        {
            get
            {
                var node = this;
                while (node.LogicalParent != null)
                    node = node.LogicalParent;
                return node.Owner == null ? null : node.Owner.OwnerTree;
            }
        }

        public RadTreeNode PrevSiblingNode
        {
            get
            {
                var i = Index;
                return i > 0 ? Owner[i - 1] : null;
            }
        }

        public RadTreeNode NextSiblingNode
        {
            get
            {
                var i = Index;
                return i >= 0 && i + 1 < Owner.Count ? Owner[i + 1] : null;
            }
        }

        /// <summary>A hidden node is taken out of the drawn tree and put back in its place when shown.</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                if (Owner != null)
                    Owner.SyncNative(this);
            }
        }

        public bool Selected
        {
            get
            {
                var tree = TreeView;
                return tree != null && tree.SelectedNodes.Contains(this);
            }
            set
            {
                var tree = TreeView;
                if (tree == null)
                    return;
                if (value)
                    tree.SelectedNode = this;
                else
                    tree.SelectedNodes.Remove(this);
            }
        }

        /// <summary>The node's row in the tree's content (scrolled rows above counted in).</summary>
        public new Rectangle Bounds
        {
            get
            {
                var bounds = base.Bounds;
                var tree = TreeView;
                if (tree != null && !bounds.IsEmpty)
                    bounds.Offset(0, -tree.ScrollPosition.Y);
                return bounds;
            }
        }
    }

    /// <summary>
    /// The children of a node or the roots of a tree, in order, hidden ones included. Raises
    /// CollectionChanged on every change.
    /// </summary>
    public class RadTreeNodeCollection : IEnumerable<RadTreeNode>
    {
        private readonly List<RadTreeNode> items = new List<RadTreeNode>();
        private readonly RadTreeNode ownerNode;
        internal readonly RadTreeView OwnerTree;

        internal RadTreeNodeCollection(RadTreeNode owner)
        {
            ownerNode = owner;
        }

        internal RadTreeNodeCollection(RadTreeView owner)
        {
            OwnerTree = owner;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private TreeNodeCollection Native
        {
            get { return ownerNode != null ? ownerNode.NativeNodes : OwnerTree.NativeNodes; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public RadTreeNode this[int index]
        {
            get { return items[index]; }
        }

        public int IndexOf(RadTreeNode node)
        {
            return items.IndexOf(node);
        }

        public bool Contains(RadTreeNode node)
        {
            return items.Contains(node);
        }

        public void Add(RadTreeNode node)
        {
            Insert(items.Count, node);
        }

        public void AddRange(IEnumerable<RadTreeNode> nodes)
        {
            foreach (var node in new List<RadTreeNode>(nodes))
                Add(node);
        }

        public void Insert(int index, RadTreeNode node)
        {
            if (node.Owner != null)
                node.Owner.Remove(node);
            items.Insert(index, node);
            node.Owner = this;
            node.LogicalParent = ownerNode;
            SyncNative(node);
            OnChanged(NotifyCollectionChangedAction.Add, new[] { node }, null, index, -1);
        }

        public bool Remove(RadTreeNode node)
        {
            var index = items.IndexOf(node);
            if (index < 0)
                return false;
            RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            var node = items[index];
            items.RemoveAt(index);
            if (Native.Contains(node))
                ((TreeNode)node).Remove();
            node.Owner = null;
            node.LogicalParent = null;
            OnChanged(NotifyCollectionChangedAction.Remove, null, new[] { node }, -1, index);
        }

        public void Clear()
        {
            var old = items.ToArray();
            items.Clear();
            Native.Clear();
            foreach (var node in old)
            {
                node.Owner = null;
                node.LogicalParent = null;
            }
            OnChanged(NotifyCollectionChangedAction.Reset, null, old, -1, -1);
        }

        /// <summary>Moves the node at oldIndex to newIndex.</summary>
        public void Move(int oldIndex, int newIndex)
        {
            if (oldIndex == newIndex)
                return;
            var node = items[oldIndex];
            var wasSelected = node.IsSelected;
            items.RemoveAt(oldIndex);
            items.Insert(newIndex, node);
            if (Native.Contains(node))
                ((TreeNode)node).Remove();
            SyncNative(node);
            if (wasSelected && node.TreeView != null)
                node.TreeView.SelectedNode = node;
            OnChanged(NotifyCollectionChangedAction.Move, new[] { node }, new[] { node }, newIndex, oldIndex);
        }

        /// <summary>Puts the node into the drawn tree at its place among the shown siblings, or takes it out when hidden.</summary>
        internal void SyncNative(RadTreeNode node)
        {
            var native = Native;
            var inNative = native.Contains(node);
            if (!node.Visible)
            {
                if (inNative)
                    ((TreeNode)node).Remove();
                return;
            }
            if (inNative)
                return;
            var at = 0;
            foreach (var item in items)
            {
                if (item == node)
                    break;
                if (item.Visible)
                    at++;
            }
            native.Insert(at, node);
        }

        private void OnChanged(NotifyCollectionChangedAction action, IList newItems, IList oldItems, int newIndex, int oldIndex)
        {
            var handler = CollectionChanged;
            if (handler != null)
                handler(this, new NotifyCollectionChangedEventArgs(action, newItems, oldItems, newIndex, oldIndex));
        }

        public IEnumerator<RadTreeNode> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
