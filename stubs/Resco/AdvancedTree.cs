// Stand-in for Resco.Controls.AdvancedTree, on System.Windows.Forms.TreeView: every node is drawn through its node template.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;

namespace Resco.Controls.AdvancedTree
{
    /// <summary>
    /// Builds on a WinForms TreeView in OwnerDrawAll mode, where each Node is a TreeNode carrying a
    /// data row; its Text mirrors column 0 so the native tree keeps a usable label. NodeCollection
    /// wraps the native TreeNodeCollection and casts each entry to Node. On each template change,
    /// TemplatesChanged sets ItemHeight to the tallest template height, if any is above zero, and
    /// points every cell's Parent at the tree. OnDrawNode fills the whole row, draws the plus/minus
    /// sign left of the node, then draws the node's template from the node's x across the rest of
    /// the width. The sign comes from the image, with PlusMinusTransparentColor keyed out, or from
    /// a drawn 8-pixel box when no image is set. A mouse-down selects the node under the pointer
    /// unless it hits the plus/minus area. A node click maps the point through CellAt to raise
    /// CellClick, and AfterSelect and AfterExpand are raised again carrying NodeEventArgs.
    /// </summary>
    public enum BorderType
    {
        None,
        Flat
    }

    public enum FillDirection
    {
        Horzontal,
        Vertical
    }

    /// <summary>A four-colour gradient for a template's background.</summary>
    public class GradientColor
    {
        public GradientColor(Color startColor, Color middleColor1, Color middleColor2, Color endColor, FillDirection fillDirection)
        {
            StartColor = startColor;
            MiddleColor1 = middleColor1;
            MiddleColor2 = middleColor2;
            EndColor = endColor;
            FillDirection = fillDirection;
        }

        public Color StartColor { get; set; }
        public Color MiddleColor1 { get; set; }
        public Color MiddleColor2 { get; set; }
        public Color EndColor { get; set; }
        public FillDirection FillDirection { get; set; }
    }

    public class Cell : CellBase
    {
        public BorderType Border { get; set; }

        /// <summary>The tree the cell's template belongs to.</summary>
        public AdvancedTree Parent { get; internal set; }

        internal override bool FlatBorder
        {
            get { return Border == BorderType.Flat; }
        }
    }

    public class TextCell : Cell
    {
        public Font TextFont { get; set; }

        internal override void DrawContent(Graphics gr, Rectangle drawbounds, object value)
        {
            DrawText(gr, drawbounds, value, TextFont ?? (Parent != null ? Parent.Font : null), ForeColor);
        }
    }

    public class ImageCell : Cell
    {
        public bool AutoResize { get; set; }

        /// <summary>Where an index value is looked up.</summary>
        public ImageList ImageList { get; set; }

        internal override void DrawContent(Graphics gr, Rectangle drawbounds, object value)
        {
            DrawImage(gr, drawbounds, value, ImageList, AutoResize);
        }
    }

    public class NodeTemplate : TemplateBase<Cell>
    {
        public GradientColor GradientBackColor { get; set; }

        internal override void FillBackground(Graphics gr, Rectangle row)
        {
            base.FillBackground(gr, row);
            var g = GradientBackColor;
            if (g != null)
                Gradient.Fill(gr, row, g.StartColor, g.MiddleColor1, g.MiddleColor2, g.EndColor, g.FillDirection == FillDirection.Vertical);
        }
    }

    /// <summary>
    /// A tree node holding a row of data. It is drawn with its template, or with its selected
    /// template while it is the tree's active node.
    /// </summary>
    public class Node : TreeNode, IRecord
    {
        private readonly object[] data;
        private readonly Mapping mapping;
        private NodeCollection nodes;

        public Node(int templateIndex, int selectedTemplateIndex, object[] data, Mapping mapping)
        {
            TemplateIndex = templateIndex;
            SelectedTemplateIndex = selectedTemplateIndex;
            this.data = data ?? new object[0];
            this.mapping = mapping ?? new Mapping(null);
            base.Text = Convert.ToString(this[0]);
        }

        public int TemplateIndex { get; set; }
        public int SelectedTemplateIndex { get; set; }

        /// <summary>With this set, no plus/minus sign is drawn for the node.</summary>
        public bool HidePlusMinus { get; set; }

        public bool Selected
        {
            get { return IsSelected; }
            set
            {
                if (value && TreeView != null)
                    TreeView.SelectedNode = this;
                else if (!value && IsSelected)
                    TreeView.SelectedNode = null;
            }
        }

        public object this[int column]
        {
            get { return column >= 0 && column < data.Length ? data[column] : null; }
            set
            {
                data[column] = value;
                if (column == 0)
                    base.Text = Convert.ToString(value);
                if (TreeView != null)
                    TreeView.Invalidate();
            }
        }

        public object this[string name]
        {
            get { return this[mapping[name]]; }
            set { this[mapping[name]] = value; }
        }

        /// <summary>The data as text, column by column.</summary>
        public string[] StringData
        {
            get { return Array.ConvertAll(data, v => v == null ? string.Empty : Convert.ToString(v)); }
        }

        public new NodeCollection Nodes
        {
            get { return nodes ?? (nodes = new NodeCollection(base.Nodes, this)); }
        }

        public new Node Parent
        {
            get { return base.Parent as Node; }
        }

        /// <summary>The collection the node is in.</summary>
        public NodeCollection ParentCollection
        {
            get
            {
                if (Parent != null)
                    return Parent.Nodes;
                var tree = TreeView as AdvancedTree;
                return tree == null ? null : tree.Nodes;
            }
        }

        internal NodeTemplate Template
        {
            get
            {
                var tree = TreeView as AdvancedTree;
                return tree == null ? null : tree.Templates[IsSelected ? SelectedTemplateIndex : TemplateIndex];
            }
        }

        object IRecord.GetValue(int column)
        {
            return this[column];
        }
    }

    public class NodeCollection : IEnumerable<Node>
    {
        private readonly TreeNodeCollection native;

        internal NodeCollection(TreeNodeCollection native, Node parent)
        {
            this.native = native;
            Parent = parent;
        }

        /// <summary>The node holding this collection; null for the tree's top nodes.</summary>
        public Node Parent { get; private set; }

        public int Count
        {
            get { return native.Count; }
        }

        public Node this[int index]
        {
            get { return (Node)native[index]; }
        }

        public int Add(Node node)
        {
            return native.Add(node);
        }

        public void Remove(Node node)
        {
            native.Remove(node);
        }

        public void Clear()
        {
            native.Clear();
        }

        public IEnumerator<Node> GetEnumerator()
        {
            var list = new List<Node>();
            foreach (TreeNode node in native)
                list.Add((Node)node);
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; private set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class CellEventArgs : NodeEventArgs
    {
        public CellEventArgs(Node node, Cell cell, int cellIndex) : base(node)
        {
            Cell = cell;
            CellIndex = cellIndex;
        }

        public Cell Cell { get; private set; }
        public int CellIndex { get; private set; }
    }

    public delegate void CellEventHandler(object sender, CellEventArgs e);

    /// <summary>
    /// A tree of Nodes, each row drawn through the node's template (the tallest template sets the
    /// row height), with plus/minus images for expanding.
    /// </summary>
    public class AdvancedTree : TreeView
    {
        private NodeCollection nodes;
        private Image plusImage;
        private Image minusImage;
        private Color plusMinusTransparentColor = Color.Empty;
        private bool gridLines;

        public AdvancedTree()
        {
            Templates = new TemplateCollection<NodeTemplate>(TemplateAdded);
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            HideSelection = false;
            FullRowSelect = true;
        }

        public event NodeEventHandler AfterNodeSelect;

        public new event NodeEventHandler AfterExpand;

        public event CellEventHandler CellClick;

        public TemplateCollection<NodeTemplate> Templates { get; private set; }

        public new NodeCollection Nodes
        {
            get { return nodes ?? (nodes = new NodeCollection(base.Nodes, null)); }
        }

        /// <summary>The node the user works on: the selected node.</summary>
        public Node ActiveNode
        {
            get { return base.SelectedNode as Node; }
            set { base.SelectedNode = value; }
        }

        public new Node SelectedNode
        {
            get { return base.SelectedNode as Node; }
            set { base.SelectedNode = value; }
        }

        public bool AutoScroll { get; set; }

        public bool GridLines
        {
            get { return gridLines; }
            set
            {
                gridLines = value;
                Invalidate();
            }
        }

        public bool TreeNodeLines
        {
            get { return ShowLines; }
            set { ShowLines = value; }
        }

        public Image PlusImage
        {
            get { return plusImage; }
            set
            {
                plusImage = value;
                Invalidate();
            }
        }

        public Image MinusImage
        {
            get { return minusImage; }
            set
            {
                minusImage = value;
                Invalidate();
            }
        }

        /// <summary>The colour left out when the plus/minus images are drawn.</summary>
        public Color PlusMinusTransparentColor
        {
            get { return plusMinusTransparentColor; }
            set
            {
                plusMinusTransparentColor = value;
                Invalidate();
            }
        }

        public Size PlusMinusMargin { get; set; }

        public int ScrollbarSmallChange { get; set; }

        public int ScrollbarWidth { get; set; }

        public void EnsureVisible(Node node)
        {
            if (node != null && node.TreeView == this)
                node.EnsureVisible();
        }

        /// <summary>A cell's box in the client area, from the node's current template.</summary>
        public Rectangle GetCellBounds(Node node, int cellIndex)
        {
            if (node == null || node.TreeView != this)
                return Rectangle.Empty;
            var template = node.Template;
            if (template == null || cellIndex < 0 || cellIndex >= template.CellTemplates.Count)
                return Rectangle.Empty;
            var x = node.Bounds.X;
            return template.CellTemplates[cellIndex].Place(x, node.Bounds.Y, ClientSize.Width - x, ItemHeight);
        }

        private void TemplateAdded(NodeTemplate template)
        {
            template.Changed += TemplatesChanged;
            TemplatesChanged();
        }

        private void TemplatesChanged()
        {
            var height = 0;
            foreach (var template in Templates)
            {
                height = Math.Max(height, template.Height);
                foreach (var cell in template.CellTemplates)
                    cell.Parent = this;
            }
            if (height > 0)
                ItemHeight = height;
            Invalidate();
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            Invalidate();
            var handler = AfterNodeSelect;
            if (handler != null)
                handler(this, new NodeEventArgs(e.Node as Node));
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            var handler = AfterExpand;
            if (handler != null)
                handler(this, new NodeEventArgs(e.Node as Node));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            var info = HitTest(e.Location);
            // A click anywhere on the row but the plus/minus sign picks the node.
            if (info.Node != null && info.Location != TreeViewHitTestLocations.PlusMinus)
                base.SelectedNode = info.Node;
            base.OnMouseDown(e);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            var node = e.Node as Node;
            var template = node == null ? null : node.Template;
            if (template == null)
                return;
            var x = node.Bounds.X;
            var cellIndex = template.CellAt(new Point(e.X - x, e.Y - node.Bounds.Y), ClientSize.Width - x, ItemHeight);
            var handler = CellClick;
            if (cellIndex >= 0 && handler != null)
                handler(this, new CellEventArgs(node, template.CellTemplates[cellIndex], cellIndex));
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
            var node = e.Node as Node;
            if (node == null || e.Bounds.IsEmpty)
                return;
            var g = e.Graphics;
            var row = new Rectangle(0, e.Bounds.Y, ClientSize.Width, e.Bounds.Height);
            using (var back = new SolidBrush(BackColor))
                g.FillRectangle(back, row);
            var x = node.Bounds.X;
            if (node.Nodes.Count > 0 && !node.HidePlusMinus)
                DrawPlusMinus(g, node.IsExpanded ? minusImage : plusImage, node.IsExpanded, new Rectangle(Math.Max(0, x - Indent), row.Y, Math.Min(Indent, x), row.Height));
            var template = node.Template;
            if (template != null)
                template.DrawRecord(g, x, row.Y, node, row.Width - x, row.Height);
            else
                TextRenderer.DrawText(g, node.Text, Font, new Rectangle(x, row.Y, row.Width - x, row.Height), ForeColor, TextFormatFlags.VerticalCenter);
            if (gridLines)
                using (var pen = new Pen(SystemColors.ControlLight))
                    g.DrawLine(pen, 0, row.Bottom - 1, row.Right, row.Bottom - 1);
        }

        private void DrawPlusMinus(Graphics g, Image image, bool expanded, Rectangle area)
        {
            if (image == null)
            {
                var box = new Rectangle(area.X + (area.Width - 9) / 2, area.Y + (area.Height - 9) / 2, 8, 8);
                g.DrawRectangle(SystemPens.ControlDark, box);
                g.DrawLine(SystemPens.ControlText, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
                if (!expanded)
                    g.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
                return;
            }
            var target = new Rectangle(area.X + (area.Width - image.Width) / 2, area.Y + (area.Height - image.Height) / 2, image.Width, image.Height);
            using (var attributes = new ImageAttributes())
            {
                if (!plusMinusTransparentColor.IsEmpty)
                    attributes.SetColorKey(plusMinusTransparentColor, plusMinusTransparentColor);
                g.DrawImage(image, target, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
