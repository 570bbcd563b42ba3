// Stand-in for DevExpress.XtraTreeList: a multi-column tree on a WinForms TreeView, filled unbound (AppendNode) or through the virtual-data methods of its data source's items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, String, Boolean }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn : BaseOptions
    {
        public bool AllowEdit { get { return Get(true); } set { Set(value); } }
        public bool ReadOnly { get { return Get(false); } set { Set(value); } }
        public bool AllowSort { get { return Get(true); } set { Set(value); } }
        public bool AllowFocus { get { return Get(true); } set { Set(value); } }
        public bool FixedWidth { get { return Get(false); } set { Set(value); } }
        public bool AllowMoveToCustomizationForm { get { return Get(true); } set { Set(value); } }
    }

    /// <summary>One column of a tree list; AbsoluteIndex is its place in the tree's Columns.</summary>
    public class TreeListColumn : Component
    {
        private bool m_visible;
        private int m_visibleIndex = -1;

        public TreeListColumn()
        {
            OptionsColumn = new TreeListOptionsColumn(); AppearanceCell = new AppearanceObject(); AppearanceHeader = new AppearanceObject();
            Format = new FormatInfo(); Width = 75;
        }
        internal TreeList TreeList { get; set; }
        public string Name { get; set; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get { return m_visible; } set { m_visible = value; if (value && m_visibleIndex < 0) m_visibleIndex = AbsoluteIndex < 0 ? 0 : AbsoluteIndex; if (!value) m_visibleIndex = -1; Changed(); } }
        public int VisibleIndex { get { return m_visibleIndex; } set { m_visibleIndex = value; m_visible = value >= 0; Changed(); } }
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); } }
        public RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; private set; }
        public AppearanceObject AppearanceCell { get; private set; }
        public AppearanceObject AppearanceHeader { get; private set; }
        internal FormatInfo Format { get; private set; }
        public Data.UnboundColumnType UnboundType { get; set; }
        public override string ToString() { return Caption ?? FieldName ?? Name ?? string.Empty; }
        private void Changed() { if (TreeList != null) TreeList.RefreshTexts(); }
    }

    public class TreeListColumnCollection : CollectionBase, IEnumerable<TreeListColumn>
    {
        private readonly TreeList m_tree;
        internal TreeListColumnCollection(TreeList tree) { m_tree = tree; }
        internal TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }
        internal TreeListColumn this[string fieldName] { get { foreach (TreeListColumn c in List) if (c.FieldName == fieldName || c.Name == fieldName) return c; return null; } }
        public void AddRange(TreeListColumn[] columns) { foreach (TreeListColumn c in columns) List.Add(c); }
        internal int IndexOf(TreeListColumn c) { return List.IndexOf(c); }
        protected override void OnInsertComplete(int index, object value) { ((TreeListColumn)value).TreeList = m_tree; m_tree.OnColumnsChanged(); }
        protected override void OnRemoveComplete(int index, object value) { ((TreeListColumn)value).TreeList = null; m_tree.OnColumnsChanged(); }
        IEnumerator<TreeListColumn> IEnumerable<TreeListColumn>.GetEnumerator() { foreach (TreeListColumn c in List) yield return c; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A row of the tree: a TreeView node holding one value per column.</summary>
    public class TreeListNode : TreeNode
    {
        private readonly Dictionary<TreeListColumn, object> m_values = new Dictionary<TreeListColumn, object>();
        private TreeListNodes m_nodes;
        private static int s_nextId;

        internal TreeListNode() { Id = s_nextId++; }
        internal TreeListNode(TreeList tree) : this() { OwnerTree = tree; }

        internal TreeList OwnerTree { get; set; }
        /// <summary>The item of the data source this node shows (virtual mode), or null.</summary>
        internal object Record { get; set; }
        internal int Id { get; private set; }
        public new TreeList TreeList { get { return OwnerTree; } }
        public TreeListNodes Nodes { get { return m_nodes ?? (m_nodes = new TreeListNodes(OwnerTree, this, base.Nodes)); } }
        public new TreeListNode NextNode { get { return base.NextNode as TreeListNode; } }
        public new TreeListNode PrevNode { get { return base.PrevNode as TreeListNode; } }
        public new TreeListNode PrevVisibleNode { get { return base.PrevVisibleNode as TreeListNode; } }
        /// <summary>Whether the node shows as expandable; set before its children are loaded on demand.</summary>
        public bool HasChildren { get { return m_hasChildren ?? base.Nodes.Count > 0; } set { m_hasChildren = value; } }
        /// <summary>
        /// Setting HasChildren only changes what the getter reports. A WinForms TreeNode shows no
        /// expand button until it has child nodes, whereas the real TreeList shows one so that
        /// children can be loaded in BeforeExpand.
        /// </summary>
        private bool? m_hasChildren;
        public bool Expanded { get { return IsExpanded; } set { if (value) Expand(); else Collapse(); } }
        public bool Selected { get { return IsSelected; } set { if (value && TreeView != null) TreeView.SelectedNode = this; } }

        public object this[object columnOrIndex]
        {
            get { return GetValue(columnOrIndex); }
            set { SetValue(columnOrIndex, value); }
        }

        private TreeListColumn Column(object key)
        {
            if (OwnerTree == null) return null;
            if (key is TreeListColumn) return (TreeListColumn)key;
            if (key is int) { int i = (int)key; return i >= 0 && i < OwnerTree.Columns.Count ? OwnerTree.Columns[i] : null; }
            if (key is string) return OwnerTree.Columns[(string)key];
            return null;
        }

        /// <summary>The cell value: from the data source item when there is one, else the value stored in the node.</summary>
        internal object GetValue(object columnOrIndex)
        {
            TreeListColumn col = Column(columnOrIndex);
            if (col == null) return null;
            var virt = Record as TreeList.IVirtualTreeListData;
            if (virt != null)
            {
                var info = new VirtualTreeGetCellValueInfo(Record, col);
                virt.VirtualTreeGetCellValue(info);
                return info.CellData;
            }
            if (Record != null && !string.IsNullOrEmpty(col.FieldName))
            {
                var pd = TypeDescriptor.GetProperties(Record)[col.FieldName];
                if (pd != null) return pd.GetValue(Record);
            }
            object v;
            return m_values.TryGetValue(col, out v) ? v : null;
        }

        /// <summary>Stores a cell value: into the data source item when there is one, else in the node.</summary>
        public void SetValue(object columnOrIndex, object value)
        {
            TreeListColumn col = Column(columnOrIndex);
            if (col == null) return;
            var virt = Record as TreeList.IVirtualTreeListData;
            if (virt != null)
            {
                var info = new VirtualTreeSetCellValueInfo(GetValue(col), value, Record, col);
                virt.VirtualTreeSetCellValue(info);
            }
            else
            {
                PropertyDescriptor pd = Record != null && !string.IsNullOrEmpty(col.FieldName) ? TypeDescriptor.GetProperties(Record)[col.FieldName] : null;
                if (pd != null && !pd.IsReadOnly) pd.SetValue(Record, value);
                else m_values[col] = value;
            }
            if (OwnerTree != null) OwnerTree.UpdateNodeText(this);
        }

    }

    /// <summary>The child nodes of the tree or of a node.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>, IEnumerable
    {
        private readonly TreeList m_tree;
        private readonly TreeListNode m_parent;
        private readonly TreeNodeCollection m_inner;

        internal TreeListNodes(TreeList tree, TreeListNode parent, TreeNodeCollection inner) { m_tree = tree; m_parent = parent; m_inner = inner; }

        public int Count { get { return m_inner.Count; } }
        public TreeListNode FirstNode { get { return m_inner.Count == 0 ? null : m_inner[0] as TreeListNode; } }
        public void Clear() { m_inner.Clear(); }
        internal void AddNode(TreeListNode node) { m_inner.Add(node); }
        public IEnumerator<TreeListNode> GetEnumerator() { foreach (TreeNode n in m_inner) { var tn = n as TreeListNode; if (tn != null) yield return tn; } }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Walks every node of a tree.</summary>
    public class TreeListNodesIterator
    {
        private readonly TreeList m_tree;
        internal TreeListNodesIterator(TreeList tree) { m_tree = tree; }
        public void DoOperation(TreeListOperationDelegate operation) { Walk(m_tree.Nodes, operation); }
        private static void Walk(TreeListNodes nodes, TreeListOperationDelegate operation)
        {
            // A copy is walked, so the operation may remove the node it is given.
            foreach (TreeListNode n in new List<TreeListNode>(nodes)) { operation(n); Walk(n.Nodes, operation); }
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    public delegate void TreeListOperationDelegate(TreeListNode node);

}

namespace DevExpress.XtraTreeList.StyleFormatConditions
{
    /// <summary>A tree list format rule; one with no condition set changes nothing.</summary>
    public class StyleFormatCondition
    {
    }

    public class StyleFormatConditionCollection : List<StyleFormatCondition>
    {
        public void AddRange(StyleFormatCondition[] items) { base.AddRange(items); }
    }
}

namespace DevExpress.XtraTreeList
{
    public class VirtualTreeGetChildNodesInfo
    {
        internal VirtualTreeGetChildNodesInfo(object node) { Node = node; }
        internal object Node { get; private set; }
        public IList Children { get; set; }
    }

    public class VirtualTreeGetCellValueInfo
    {
        internal VirtualTreeGetCellValueInfo(object node, TreeListColumn column) { Node = node; Column = column; }
        internal object Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object CellData { get; set; }
    }

    public class VirtualTreeSetCellValueInfo
    {
        /// <summary>
        /// The old cell data is dropped, and the info has no Cancel. Unlike the real
        /// VirtualTreeSetCellValueInfo, the data item cannot see the previous value or refuse the
        /// change.
        /// </summary>
        internal VirtualTreeSetCellValueInfo(object oldCellData, object newCellData, object node, TreeListColumn column) { NewCellData = newCellData; Node = node; Column = column; }
        public object NewCellData { get; private set; }
        internal object Node { get; private set; }
        public TreeListColumn Column { get; private set; }
    }

    public class NodeEventArgs : EventArgs
    {
        internal NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        /// <summary>
        /// The old node is dropped, so handlers get no OldNode as the real
        /// FocusedNodeChangedEventArgs gives.
        /// </summary>
        internal FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class BeforeExpandEventArgs : NodeEventArgs
    {
        /// <summary>
        /// These arguments have no CanExpand. A handler cannot stop the expansion here, unlike with
        /// the real BeforeExpandEventArgs.
        /// </summary>
        internal BeforeExpandEventArgs(TreeListNode node) : base(node) { }
    }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        internal CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; }
        public TreeListColumn Column { get; private set; }
        public object Value { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GetCustomNodeCellEditEventArgs : NodeEventArgs
    {
        internal GetCustomNodeCellEditEventArgs(TreeListColumn column, TreeListNode node, RepositoryItem item) : base(node) { Column = column; RepositoryItem = item; }
        public TreeListColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }
    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);

    public class TreeListOptionsView : BaseOptions
    {
        public bool AutoWidth { get { return Get(true); } set { Set(value); } }
        public bool ShowIndicator { get { return Get(true); } set { Set(value); } }
        public bool ShowHorzLines { get { return Get(true); } set { Set(value); } }
        public bool ShowVertLines { get { return Get(true); } set { Set(value); } }
        public bool EnableAppearanceEvenRow { get { return Get(false); } set { Set(value); } }
        public bool EnableAppearanceOddRow { get { return Get(false); } set { Set(value); } }
    }

    /// <summary>The selected nodes; an index past the end gives null.</summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>, IEnumerable
    {
        private readonly TreeList m_tree;
        internal TreeListMultiSelection(TreeList tree) { m_tree = tree; }
        /// <summary>
        /// Holds at most the focused node, so Count is 0 or 1. The real selection can hold many
        /// nodes when multi-select is on.
        /// </summary>
        private List<TreeListNode> Items { get { var l = new List<TreeListNode>(); if (m_tree.FocusedNode != null) l.Add(m_tree.FocusedNode); return l; } }
        public int Count { get { return Items.Count; } }
        public TreeListNode this[int index] { get { var l = Items; return index >= 0 && index < l.Count ? l[index] : null; } }
        public IEnumerator<TreeListNode> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// A tree whose rows hold one value per column. It shows each node as its visible columns' texts on a TreeView.
    /// Bound to an item that implements IVirtualTreeListData (or a list of them), it asks each item for its children and cells.
    /// </summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        /// <summary>Implemented by data items that give the tree their children and cell values.</summary>
        public interface IVirtualTreeListData
        {
            void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info);
            void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info);
            void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info);
        }

        private object m_dataSource;
        private int m_unboundLoad;
        private int m_init;
        private TreeListNodes m_nodes;
        private TreeListNode m_lastFocused;
        private BaseEdit m_editor;
        private TreeListNode m_editNode;
        private TreeListColumn m_editColumn;
        private bool m_checking;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Appearance = new ViewAppearances();
            OptionsView = new TreeListOptionsView();
            RepositoryItems = new RepositoryItemCollection();
            FormatConditions = new StyleFormatConditions.StyleFormatConditionCollection();
            Selection = new TreeListMultiSelection(this);
            NodesIterator = new TreeListNodesIterator(this);
            HideSelection = false;
            FullRowSelect = true;
            // Only ShowHorzLines and ShowVertLines have an effect, both mapped to the single
            // TreeView ShowLines. The other view options are stored and never read.
            OptionsView.Changed += delegate { ShowLines = OptionsView.ShowHorzLines || OptionsView.ShowVertLines; };
            Appearance.Changed += delegate { ApplyAppearance(); };
        }

        public TreeListColumnCollection Columns { get; private set; }
        public new TreeListNodes Nodes { get { return m_nodes ?? (m_nodes = new TreeListNodes(this, null, base.Nodes)); } }
        public ViewAppearances Appearance { get; private set; }
        public TreeListOptionsView OptionsView { get; private set; }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        /// <summary>
        /// Format conditions are stored but never applied to any node, unlike in the real tree,
        /// which restyles the cells that match a rule.
        /// </summary>
        public StyleFormatConditions.StyleFormatConditionCollection FormatConditions { get; private set; }
        public TreeListMultiSelection Selection { get; private set; }
        public TreeListNodesIterator NodesIterator { get; private set; }
        /// <summary>
        /// Stored but never read. A plain list data source becomes a flat set of top-level nodes
        /// here; the real TreeList builds the hierarchy from key and parent fields.
        /// </summary>
        public string KeyFieldName { get; set; }
        public TreeListColumn FocusedColumn { get; set; }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeExpandEventHandler BeforeExpand;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        public event EventHandler NodesReloaded;

        public TreeListNode FocusedNode
        {
            get { return base.SelectedNode as TreeListNode; }
            set { base.SelectedNode = value; }
        }
        public void SetFocusedNode(TreeListNode node) { FocusedNode = node; }

        /// <summary>The data: an IVirtualTreeListData root whose children are the top nodes, or a list of items.</summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set { m_dataSource = value; LoadData(); }
        }

        /// <summary>The data source item a node shows.</summary>
        public object GetDataRecordByNode(TreeListNode node) { return node == null ? null : node.Record; }

        public void RefreshDataSource() { LoadData(); }

        /// <summary>Rebuilds the nodes from the data source, keeping which records were expanded and focused.</summary>
        private void LoadData()
        {
            if (m_init > 0) return;
            if (m_dataSource == null && m_unboundLoad == 0 && base.Nodes.Count > 0 && FindRecordNode() == null) return;
            var expanded = new HashSet<object>();
            object focused = FocusedNode == null ? null : FocusedNode.Record;
            NodesIterator.DoOperation(n => { if (n.Record != null && n.IsExpanded) expanded.Add(n.Record); });
            HideEditor();
            BeginUpdate();
            base.Nodes.Clear();
            IList top = null;
            var root = m_dataSource as IVirtualTreeListData;
            if (root != null) { var info = new VirtualTreeGetChildNodesInfo(root); root.VirtualTreeGetChildNodes(info); top = info.Children; }
            else if (m_dataSource is IList) top = (IList)m_dataSource;
            else if (m_dataSource is IListSource) top = ((IListSource)m_dataSource).GetList();
            TreeListNode toFocus = null;
            if (top != null) AddRecords(top, null, expanded, focused, ref toFocus, 0);
            EndUpdate();
            if (toFocus != null) FocusedNode = toFocus;
            if (NodesReloaded != null) NodesReloaded(this, EventArgs.Empty);
        }

        private TreeListNode FindRecordNode() { TreeListNode f = null; NodesIterator.DoOperation(n => { if (f == null && n.Record != null) f = n; }); return f; }

        private void AddRecords(IList records, TreeListNode parent, HashSet<object> expanded, object focused, ref TreeListNode toFocus, int depth)
        {
            if (records == null || depth > 256) return;
            foreach (object rec in records)
            {
                var node = new TreeListNode(this) { Record = rec };
                if (parent == null) base.Nodes.Add(node); else parent.Nodes.AddNode(node);
                UpdateNodeText(node);
                var virt = rec as IVirtualTreeListData;
                if (virt != null)
                {
                    var info = new VirtualTreeGetChildNodesInfo(rec);
                    virt.VirtualTreeGetChildNodes(info);
                    AddRecords(info.Children, node, expanded, focused, ref toFocus, depth + 1);
                }
                if (expanded.Contains(rec)) node.Expand();
                if (focused != null && ReferenceEquals(rec, focused)) toFocus = node;
            }
        }

        /// <summary>Adds a node holding the given cell values (one per column, in column order).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = new TreeListNode(this) { Tag = tag };
            var values = nodeData as object[];
            if (values != null) for (int i = 0; i < values.Length && i < Columns.Count; i++) node.SetValue(Columns[i], values[i]);
            else if (nodeData != null) node.Record = nodeData is IVirtualTreeListData ? nodeData : null;
            if (parentNode == null) base.Nodes.Add(node); else parentNode.Nodes.AddNode(node);
            UpdateNodeText(node);
            return node;
        }

        public void BeginUnboundLoad() { m_unboundLoad++; BeginUpdate(); }
        public void EndUnboundLoad() { if (m_unboundLoad > 0) { m_unboundLoad--; EndUpdate(); } }
        public void InvalidateNode(TreeListNode node) { if (node != null) UpdateNodeText(node); }
        public void BeginInit() { m_init++; }
        public void EndInit() { if (m_init > 0) m_init--; if (m_init == 0) { ApplyAppearance(); RefreshTexts(); } }

        private List<TreeListColumn> VisibleColumns()
        {
            var l = new List<TreeListColumn>();
            foreach (TreeListColumn c in Columns) if (c.Visible) l.Add(c);
            l.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
            return l;
        }

        private TreeListColumn CheckColumn()
        {
            foreach (TreeListColumn c in VisibleColumns()) if (c.ColumnEdit is RepositoryItemCheckEdit) return c;
            return null;
        }

        internal void OnColumnsChanged() { CheckBoxes = CheckColumn() != null; RefreshTexts(); }

        internal void RefreshTexts()
        {
            if (m_init > 0) return;
            CheckBoxes = CheckColumn() != null;
            NodesIterator.DoOperation(UpdateNodeText);
        }

        /// <summary>Shows a node as its visible text cells side by side; a check-box column is shown by the node's check box.</summary>
        internal void UpdateNodeText(TreeListNode node)
        {
            // The real TreeList draws each column in its own cell under a header. Here every
            // visible cell text is joined into the single TreeView node text with "  |  " between
            // them. For example, values "A" and 5 show as "A  |  5".
            var sb = new StringBuilder();
            TreeListColumn check = CheckColumn();
            foreach (TreeListColumn c in VisibleColumns())
            {
                object v = node.GetValue(c);
                if (c == check)
                {
                    m_checking = true;
                    bool isChecked = v is bool && (bool)v;
                    if (node.Checked != isChecked) node.Checked = isChecked;
                    m_checking = false;
                    continue;
                }
                string text = v == null ? string.Empty : (c.Format.FormatType != FormatType.None ? c.Format.GetDisplayText(v) : v.ToString());
                if (sb.Length > 0) sb.Append("  |  ");
                sb.Append(text);
            }
            string s = sb.ToString();
            if (node.Text != s) node.Text = s;
            if (Appearance.Row.Options.UseForeColor) node.ForeColor = Appearance.Row.ForeColor;
        }

        private void ApplyAppearance()
        {
            if (Appearance.Empty.Options.UseBackColor) BackColor = Appearance.Empty.BackColor;
            else if (Appearance.Row.Options.UseBackColor) BackColor = Appearance.Row.BackColor;
            if (Appearance.Row.Options.UseForeColor) ForeColor = Appearance.Row.ForeColor;
            if (Appearance.Row.Options.UseFont && Appearance.Row.Font != null) Font = Appearance.Row.Font;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            var node = e.Node as TreeListNode;
            if (node == null || BeforeExpand == null) return;
            BeforeExpand(this, new BeforeExpandEventArgs(node));
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            PostEditor();
            var now = e.Node as TreeListNode;
            if (now == m_lastFocused) return;
            var old = m_lastFocused;
            m_lastFocused = now;
            if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, now));
        }

        /// <summary>A click on a node's check box edits the check-box column through its editor, as a click in that cell would.</summary>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (m_checking) return;
            var node = e.Node as TreeListNode;
            TreeListColumn col = CheckColumn();
            if (node == null || col == null) return;
            FocusedNode = node;
            FocusedColumn = col;
            RepositoryItem item = EditorFor(node, col);
            var repo = item as RepositoryItemCheckEdit;
            if (repo == null || repo.ReadOnly || !col.OptionsColumn.AllowEdit || col.OptionsColumn.ReadOnly)
            {
                UpdateNodeText(node);
                return;
            }
            bool value = node.Checked;
            var edit = (CheckEdit)repo.CreateEditor();
            edit.SetCheckedQuietly(!value);
            edit.Checked = value;
            edit.Dispose();
            Commit(node, col, value);
        }

        private RepositoryItem EditorFor(TreeListNode node, TreeListColumn col)
        {
            var e = new GetCustomNodeCellEditEventArgs(col, node, col.ColumnEdit);
            if (CustomNodeCellEdit != null) CustomNodeCellEdit(this, e);
            return e.RepositoryItem;
        }

        private void Commit(TreeListNode node, TreeListColumn col, object value)
        {
            if (CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs(col, node, value));
            node.SetValue(col, value);
            if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(col, node, value));
        }

        /// <summary>Opens an editor for the focused node's focused column beside the node.</summary>
        public void ShowEditor()
        {
            HideEditor();
            TreeListNode node = FocusedNode;
            TreeListColumn col = FocusedColumn;
            // With no focused column, this picks the first editable visible column that is not a
            // check column. AllowFocus is not consulted.
            if (col == null) foreach (TreeListColumn c in VisibleColumns()) if (c.OptionsColumn.AllowEdit && !c.OptionsColumn.ReadOnly && !(c.ColumnEdit is RepositoryItemCheckEdit)) { col = c; break; }
            if (node == null || col == null || !col.OptionsColumn.AllowEdit || col.OptionsColumn.ReadOnly) return;
            RepositoryItem item = EditorFor(node, col);
            if (item != null && item.ReadOnly) return;
            if (item is RepositoryItemCheckEdit) { node.Checked = !node.Checked; return; }
            BaseEdit editor = item != null ? item.CreateEditor() : new TextEdit();
            if (editor == null) return;
            editor.EditValue = node.GetValue(col);
            Rectangle b = node.Bounds;
            // The editor is placed to the right of the node's text, at least 80 pixels wide and 20
            // high. The real in-place editor covers the cell of the focused column.
            editor.Bounds = new Rectangle(b.Right + 4, b.Top, Math.Max(80, ClientSize.Width - b.Right - 8), Math.Max(b.Height, 20));
            m_editor = editor; m_editNode = node; m_editColumn = col;
            editor.KeyDown += (s, k) => { if (k.KeyCode == Keys.Enter) PostEditor(); else if (k.KeyCode == Keys.Escape) HideEditor(); };
            editor.Leave += delegate { PostEditor(); };
            Controls.Add(editor);
            editor.Focus();
        }

        /// <summary>Saves the open editor's value into its cell and closes it.</summary>
        private void PostEditor()
        {
            if (m_editor == null) return;
            BaseEdit ed = m_editor; TreeListNode node = m_editNode; TreeListColumn col = m_editColumn;
            m_editor = null;
            object value = ed.EditValue;
            Controls.Remove(ed);
            ed.Dispose();
            if (!Equals(value, node.GetValue(col))) Commit(node, col, value);
        }


        /// <summary>Closes the open editor without saving.</summary>
        public void HideEditor()
        {
            if (m_editor == null) return;
            BaseEdit ed = m_editor;
            m_editor = null;
            Controls.Remove(ed);
            ed.Dispose();
        }
    }
}
