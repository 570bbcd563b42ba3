// Stand-in for Telerik.WinControls.UI.RadTreeView, on System.Windows.Forms.TreeView: owner-drawn rows handed to DrawNode handlers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Paint;

namespace Telerik.WinControls.UI
{
    public enum ToggleMode
    {
        None,
        SingleClick,
        DoubleClick
    }

    public enum Direction
    {
        Up,
        Down
    }

    public delegate void DrawTreeViewNodeEventHandler(object sender, DrawTreeViewNodeEventArgs e);

    /// <summary>A node being painted: its node, the surface and its row (in the surface's coordinates).</summary>
    public class DrawTreeViewNodeEventArgs : EventArgs
    {
        public DrawTreeViewNodeEventArgs(RadTreeNode node, IGraphics graphics, Rectangle nodeBounds)
        {
            Node = node;
            Graphics = graphics;
            NodeBounds = nodeBounds;
            DrawDefault = true;
        }

        public RadTreeNode Node { get; private set; }
        public IGraphics Graphics { get; private set; }
        public Rectangle NodeBounds { get; private set; }

        /// <summary>When left true, the tree draws the node's image, text and far image after the handlers.</summary>
        public bool DrawDefault { get; set; }
    }

    public class RadTreeViewEventArgs : EventArgs
    {
        public RadTreeViewEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        public RadTreeNode Node { get; private set; }
    }

    public class RadTreeViewCancelEventArgs : CancelEventArgs
    {
        public RadTreeViewCancelEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        public RadTreeNode Node { get; private set; }
    }

    public class RadTreeViewDragCancelEventArgs : RadTreeViewCancelEventArgs
    {
        public RadTreeViewDragCancelEventArgs(RadTreeNode node, RadTreeNode targetNode) : base(node)
        {
            TargetNode = targetNode;
        }

        public RadTreeNode TargetNode { get; private set; }
    }

    public class RadTreeViewMouseEventArgs : RadTreeViewEventArgs
    {
        public RadTreeViewMouseEventArgs(RadTreeNode node, MouseEventArgs originalEventArgs) : base(node)
        {
            OriginalEventArgs = originalEventArgs;
        }

        public MouseEventArgs OriginalEventArgs { get; private set; }
    }

    /// <summary>The control's root element; its colours are the control's.</summary>
    public class RootRadElement
    {
        private readonly Control owner;

        internal RootRadElement(Control owner)
        {
            this.owner = owner;
        }

        public Color ForeColor
        {
            get { return owner.ForeColor; }
            set { owner.ForeColor = value; }
        }

    }

    /// <summary>The selected nodes of a tree, in the order they were picked.</summary>
    public class SelectedTreeNodeCollection : IEnumerable<RadTreeNode>
    {
        private readonly List<RadTreeNode> items = new List<RadTreeNode>();
        private readonly RadTreeView tree;

        internal SelectedTreeNodeCollection(RadTreeView tree)
        {
            this.tree = tree;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public RadTreeNode this[int index]
        {
            get { return items[index]; }
        }

        public bool Contains(RadTreeNode node)
        {
            return items.Contains(node);
        }

        public void Clear()
        {
            items.Clear();
            tree.ClearNativeSelection();
            tree.Invalidate();
        }

        internal void Remove(RadTreeNode node)
        {
            if (items.Remove(node))
                tree.Invalidate();
        }

        internal void Set(RadTreeNode node)
        {
            items.Clear();
            if (node != null)
                items.Add(node);
        }

        internal void Toggle(RadTreeNode node)
        {
            if (!items.Remove(node))
                items.Add(node);
        }

        public IEnumerator<RadTreeNode> GetEnumerator()
        {
            return new List<RadTreeNode>(items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A tree of RadTreeNodes. Every row is owner-drawn: the tree paints the background and the
    /// expand sign, then raises DrawNode with the surface moved to the node's origin; a handler
    /// that leaves DrawDefault set gets the node's image and text drawn as well.
    /// </summary>
    public class RadTreeView : TreeView, ISupportInitialize
    {
        private readonly RadTreeNodeCollection nodes;
        private readonly SelectedTreeNodeCollection selectedNodes;
        private RootRadElement rootElement;
        private bool multiSelectClick;
        private RadTreeNode draggedNode;

        public delegate void TreeViewEventHandler(object sender, RadTreeViewEventArgs e);

        public delegate void TreeViewMouseEventHandler(object sender, RadTreeViewMouseEventArgs e);

        /// <summary>
        /// Unlike Telerik's RadTreeView, which derives from RadControl and lays its nodes out as
        /// elements, this tree is a WinForms TreeView in OwnerDrawAll mode, so the WinForms
        /// TreeView lays out, scrolls and hit-tests the rows.
        /// </summary>
        public RadTreeView()
        {
            nodes = new RadTreeNodeCollection(this);
            selectedNodes = new SelectedTreeNodeCollection(this);
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            HideSelection = false;
            ToggleMode = ToggleMode.DoubleClick;
        }

        public new event DrawTreeViewNodeEventHandler DrawNode;

        public event TreeViewEventHandler NodeExpandedChanged;

        public event TreeViewMouseEventHandler NodeMouseDown;

        public event TreeViewMouseEventHandler NodeMouseUp;

        public new RadTreeNodeCollection Nodes
        {
            get { return nodes; }
        }

        internal TreeNodeCollection NativeNodes
        {
            get { return base.Nodes; }
        }

        public new RadTreeNode SelectedNode
        {
            get { return base.SelectedNode as RadTreeNode; }
            set
            {
                if (value != null && ((TreeNode)value).TreeView != this)
                    return;
                base.SelectedNode = value;
                selectedNodes.Set(value);
                Invalidate();
            }
        }

        public SelectedTreeNodeCollection SelectedNodes
        {
            get { return selectedNodes; }
        }

        /// <summary>With this set, a Ctrl-click adds a node to SelectedNodes or takes it out.</summary>
        public bool AllowMultiselect { get; set; }

        public ToggleMode ToggleMode { get; set; }

        public bool ShowExpandCollapse
        {
            get { return ShowPlusMinus; }
            set { ShowPlusMinus = value; }
        }

        /// <summary>With this set, a node can be dragged onto another node of this tree (one whose AllowDrop is set) and becomes its last child.</summary>
        public bool AllowDragDrop { get; set; }

        /// <summary>
        /// Stored and never read, so nodes cannot be dragged in from another tree: a drop needs a
        /// node dragged from this tree. In Telerik's RadTreeView this setting lets nodes move
        /// between trees.
        /// </summary>
        public bool AllowDragDropBetweenTreeViews { get; set; }

        public bool AllowIncrementalSearch { get; set; }

        public bool AllowPlusMinusAnimation { get; set; }

        /// <summary>
        /// Never read, so no drop marker is drawn while dragging, whereas Telerik's tree uses this
        /// colour for its drop hint.
        /// </summary>
        public Color DropFeedbackColor { get; set; }

        public bool UseDefaultSelection { get; set; }

        /// <summary>
        /// Stored only and no theme is applied, whereas a Telerik control takes its look from the
        /// theme named here.
        /// </summary>
        public string ThemeName { get; set; }

        public virtual string ThemeClassName
        {
            get { return GetType().FullName; }
        }

        public RootRadElement RootElement
        {
            get { return rootElement ?? (rootElement = new RootRadElement(this)); }
        }

        /// <summary>Like AutoScrollPosition: minus the height of the rows scrolled out above.</summary>
        public Point ScrollPosition
        {
            get
            {
                var top = TopNode;
                if (top == null || base.Nodes.Count == 0)
                    return Point.Empty;
                var rows = 0;
                for (var node = base.Nodes[0]; node != null && node != top; node = node.NextVisibleNode)
                    rows++;
                return new Point(0, -rows * ItemHeight);
            }
        }

        public bool ShowItemToolTips
        {
            get { return ShowNodeToolTips; }
            set { ShowNodeToolTips = value; }
        }

        /// <summary>Collapses every node deeper than the given level (-1 collapses them all).</summary>
        public void CollapseLevel(int level)
        {
            BeginUpdate();
            CollapseBelow(base.Nodes, 0, level);
            EndUpdate();
        }

        private static void CollapseBelow(TreeNodeCollection nodes, int depth, int level)
        {
            foreach (TreeNode node in nodes)
            {
                CollapseBelow(node.Nodes, depth + 1, level);
                if (depth > level)
                    node.Collapse(true);
            }
        }

        public void BringIntoView(RadTreeNode node)
        {
            if (node != null && ((TreeNode)node).TreeView == this)
                node.EnsureVisible();
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(false);
        }

        internal void ClearNativeSelection()
        {
            base.SelectedNode = null;
        }

        /// <summary>Called before a node expands or collapses; setting e.Cancel stops the change.</summary>
        protected virtual void OnNodeExpandedChanging(object sender, RadTreeViewCancelEventArgs e)
        {
        }

        private void OnNodeExpandedChanged(RadTreeViewEventArgs e)
        {
            var handler = NodeExpandedChanged;
            if (handler != null)
                handler(this, e);
        }

        private void OnNodeMouseDown(RadTreeViewMouseEventArgs e)
        {
            var handler = NodeMouseDown;
            if (handler != null)
                handler(this, e);
        }

        private void OnNodeMouseUp(RadTreeViewMouseEventArgs e)
        {
            var handler = NodeMouseUp;
            if (handler != null)
                handler(this, e);
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            e.Cancel = e.Cancel || ExpandedChanging(e.Node);
        }

        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCollapse(e);
            e.Cancel = e.Cancel || ExpandedChanging(e.Node);
        }

        private bool ExpandedChanging(TreeNode node)
        {
            var radNode = node as RadTreeNode;
            if (radNode == null)
                return false;
            var args = new RadTreeViewCancelEventArgs(radNode);
            OnNodeExpandedChanging(this, args);
            return args.Cancel;
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            if (e.Node is RadTreeNode)
                OnNodeExpandedChanged(new RadTreeViewEventArgs((RadTreeNode)e.Node));
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            if (e.Node is RadTreeNode)
                OnNodeExpandedChanged(new RadTreeViewEventArgs((RadTreeNode)e.Node));
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            var node = e.Node as RadTreeNode;
            if (node != null && !node.Enabled)
                e.Cancel = true;
            base.OnBeforeSelect(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (!multiSelectClick)
                selectedNodes.Set(e.Node as RadTreeNode);
            base.OnAfterSelect(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            var node = GetNodeAt(e.Location) as RadTreeNode;
            if (node != null && e.Button == MouseButtons.Left && node.Enabled)
            {
                // A click anywhere on the row picks the node, not only on its text.
                if (AllowMultiselect && (ModifierKeys & Keys.Control) == Keys.Control)
                {
                    multiSelectClick = true;
                    selectedNodes.Toggle(node);
                    base.SelectedNode = node;
                    multiSelectClick = false;
                    Invalidate();
                }
                else
                {
                    SelectedNode = node;
                }
            }
            base.OnMouseDown(e);
            if (node != null)
                OnNodeMouseDown(new RadTreeViewMouseEventArgs(node, e));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var node = GetNodeAt(e.Location) as RadTreeNode;
            if (node == null)
                return;
            OnNodeMouseUp(new RadTreeViewMouseEventArgs(node, e));
            if (e.Button == MouseButtons.Right && node.ContextMenu != null)
                node.ContextMenu.Show(this, e.Location);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            if (ToggleMode == ToggleMode.SingleClick && e.Button == MouseButtons.Left && e.Node.Nodes.Count > 0)
                e.Node.Toggle();
        }

        /// <summary>
        /// A left double-click is handled here rather than by the WinForms tree: the DoubleClick
        /// handlers run first, then the node under the mouse toggles if ToggleMode says so.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_LBUTTONDBLCLK = 0x0203;
            if (m.Msg != WM_LBUTTONDBLCLK)
            {
                base.WndProc(ref m);
                return;
            }
            var lParam = m.LParam.ToInt64();
            var point = new Point((short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF));
            var args = new MouseEventArgs(MouseButtons.Left, 2, point.X, point.Y, 0);
            OnDoubleClick(args);
            OnMouseDoubleClick(args);
            var node = GetNodeAt(point);
            if (node == null)
                return;
            OnNodeMouseDoubleClick(new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, point.X, point.Y));
            if (ToggleMode == ToggleMode.DoubleClick && node.Nodes.Count > 0)
                node.Toggle();
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            var node = e.Item as RadTreeNode;
            if (!AllowDragDrop || e.Button != MouseButtons.Left || node == null || !node.Enabled)
                return;
            draggedNode = node;
            try
            {
                DoDragDrop(node, DragDropEffects.Move);
            }
            finally
            {
                draggedNode = null;
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (draggedNode != null)
                e.Effect = DropTarget(e) != null ? DragDropEffects.Move : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            var target = DropTarget(e);
            if (target == null)
                return;
            var node = draggedNode;
            target.Nodes.Add(node);
            target.Expand();
            SelectedNode = node;
        }

        /// <summary>The node under the mouse that the dragged node may be dropped on, or null.</summary>
        private RadTreeNode DropTarget(DragEventArgs e)
        {
            if (draggedNode == null)
                return null;
            var target = GetNodeAt(PointToClient(new Point(e.X, e.Y))) as RadTreeNode;
            if (target == null || !target.AllowDrop || !target.Enabled)
                return null;
            for (var node = target; node != null; node = node.Parent)
                if (node == draggedNode)
                    return null;
            return target;
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
            var node = e.Node as RadTreeNode;
            if (node == null || e.Bounds.IsEmpty)
                return;
            var g = e.Graphics;
            var row = new Rectangle(0, e.Bounds.Y, ClientSize.Width, e.Bounds.Height);
            var nodeX = ((TreeNode)node).Bounds.X;
            using (var back = new SolidBrush(BackColor))
                g.FillRectangle(back, row);

            if (ShowPlusMinus && node.Nodes.Count > 0)
                DrawExpandSign(g, node.IsExpanded, new Rectangle(Math.Max(0, nodeX - Indent), row.Y, Math.Min(Indent, nodeX), row.Height));

            var state = g.Save();
            g.TranslateTransform(nodeX, row.Y);
            var nodeBounds = new Rectangle(0, 0, Math.Max(0, row.Width - nodeX), row.Height);
            var args = new DrawTreeViewNodeEventArgs(node, new SystemGraphics(g), nodeBounds);
            var handler = DrawNode;
            if (handler != null)
                handler(this, args);
            if (args.DrawDefault)
                DrawDefaultNode(g, node, nodeBounds);
            g.Restore(state);
        }

        private void DrawExpandSign(Graphics g, bool expanded, Rectangle area)
        {
            var box = new Rectangle(area.X + (area.Width - 9) / 2, area.Y + (area.Height - 9) / 2, 8, 8);
            using (var pen = new Pen(LineColor.IsEmpty ? SystemColors.GrayText : LineColor))
            {
                g.DrawRectangle(pen, box);
                g.DrawLine(pen, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
                if (!expanded)
                    g.DrawLine(pen, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
            }
        }

        private void DrawDefaultNode(Graphics g, RadTreeNode node, Rectangle bounds)
        {
            var selected = node.Selected;
            var x = bounds.X;
            if (selected)
                g.FillRectangle(SystemBrushes.Highlight, bounds);
            if (node.Image != null)
            {
                g.DrawImage(node.Image, x, bounds.Y + (bounds.Height - node.Image.Height) / 2, node.Image.Width, node.Image.Height);
                x += node.Image.Width + 2;
            }
            var font = node.NodeFont ?? Font;
            var color = selected ? SystemColors.HighlightText : node.ForeColor.IsEmpty ? ForeColor : node.ForeColor;
            var textArea = new Rectangle(x, bounds.Y, Math.Max(0, bounds.Right - x), bounds.Height);
            TextRenderer.DrawText(g, node.Text, font, textArea, node.Enabled ? color : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            if (node.FarImage != null)
                g.DrawImage(node.FarImage, bounds.Right - node.FarImage.Width, bounds.Y + (bounds.Height - node.FarImage.Height) / 2, node.FarImage.Width, node.FarImage.Height);
        }
    }
}
