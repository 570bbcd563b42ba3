/*
 * Shows the values of one list type as a tree loaded on demand, with a checkbox column, and
 * mirrors the checked values in a grid of selected values. ReloadTree loads the top level on a
 * worker thread. Each expanded node is queued and drained by one worker at a time, and each row is
 * added on the UI thread through AddTreeNode. Checking a node adds its wrapper to
 * m_lCurrentSelectedVals, which is the grid's data source, and raises SelectedListValuesChanged;
 * in single-pick mode the previously checked node is unticked. ConfigureForQuestionType sets the
 * list type, StopColumn and SinglePick from a question's input method.
 */
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Columns;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.Objects;
using NorreRex.Controllers;
using NorreRex.Helpers;
using System.Xml.Linq;
using NorreRex.Interfaces;
using NorreRex.Enums;

namespace NorreRex.UI.InterfaceLayer.HeirarchicalList
{
    public partial class ctrlHListValuesTree : DevExpress.XtraEditors.XtraUserControl
    {
        #region Events

        /// <summary>
        /// Raised by the checkbox handler, by Remove and by ClearTree with the current selection
        /// from GetSelectedValues; AddToListValue, RemoveFromListValue and the pre-checking in
        /// RefreshSelectedValues do not raise it.
        /// </summary>
        public event EventHandler<ControlLayer.EventArgs.ListValuesUpdatedEventArgs> SelectedListValuesChanged;

        #endregion Events

        #region Properties

        public bool AddCurrentUserToList { get; set; }

        private bool m_bSinglePick;
        /// <summary>
        /// The setter only switches the check editor's style; the selection handlers read
        /// m_bSinglePick directly to decide between keeping one value or many.
        /// </summary>
        public bool SinglePick
        {
            get { return m_bSinglePick; }
            set
            {
                m_bSinglePick = value;
                if (m_bSinglePick)
                    m_reposCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UnChecked;
                else
                    m_reposCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Default;
            }
        }

        /// <summary>
        /// Setting the Guid also looks up the matching ListType, and the ListType setter below does
        /// the reverse, so the two fields stay in step; LoadListValues filters by m_listTypeGuid,
        /// so set this before the tree loads.
        /// </summary>
        public Guid ListTypeGuid
        {
            get
            {
                return m_listTypeGuid;
            }
            set
            {
                m_listTypeGuid = value;
                m_currentListType = MobileCoreController.GetInstance().ListManager.GetListType(value);
            }
        }

        /// <summary>
        /// Swapped in for the check editor on rows that have children, so parent rows show no
        /// checkbox.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItem m_emptyEditor =
            new DevExpress.XtraEditors.Repository.RepositoryItem();

        /// <summary>
        /// Values to pre-check; CheckPrevSelectedValues also appends the values it resolves from
        /// the strings below.
        /// </summary>
        private List<ListValue> m_lPrevSelectedVals = new List<ListValue>();
        /// <summary>
        /// Previous selection by text, stored by the string overload of SetSelectedValues and
        /// resolved against the list type in CheckPrevSelectedValues.
        /// </summary>
        private List<string> m_lPrevSelectedStringVals = new List<string>();
        /// <summary>
        /// Guids of the values to pre-check plus all of their ancestors, built by
        /// CheckPrevSelectedValues and read by Check.
        /// </summary>
        private List<Guid> m_lPreCheckedVals = new List<Guid>();
        private Guid m_listTypeGuid = Guid.Empty;
        private ListType m_currentListType;

        public ListType ListType
        {
            get
            {
                return m_currentListType;
            }
            set
            {
                m_currentListType = value;
                m_listTypeGuid = m_currentListType.Guid;
            }
        }

        /// <summary>
        /// Bound to the grid in the constructor, so each change has to be followed by a grid
        /// refresh to show.
        /// </summary>
        private List<ListValueWrapper> m_lCurrentSelectedVals = new List<ListValueWrapper>();
        /// <summary>
        /// Nodes that raised BeforeExpand and still wait for their children to load.
        /// </summary>
        private Queue<TreeListNode> m_nodesToBeLoaded = new Queue<TreeListNode>();

        /// <summary>
        /// True while a worker drains m_nodesToBeLoaded; asyncLoadExpand starts a new thread only
        /// when it is false.
        /// </summary>
        private bool m_currentlyLoading;
        /// <summary>
        /// Passes the Guid to Remove, because the node operation delegate receives only the node.
        /// </summary>
        private Guid m_removeGuid;
        /// <summary>
        /// The node checked last; single-pick mode unticks it when another node is checked.
        /// </summary>
        private TreeListNode m_lastNodeChanged;
        /// <summary>
        /// When set, the top level shows this value's children; when null, it shows the values
        /// whose parent is null.
        /// </summary>
        public ListValue RootValue { get; set; }
        /// <summary>
        /// Nodes in this column get no expander in AddTreeNode, and Check treats them as selectable
        /// leaves.
        /// </summary>
        public Guid? StopColumn { get; set; }


        #endregion Properties

        #region Constructors

        /// <summary>
        /// The handlers and the grid binding are set up only outside the designer.
        /// </summary>
        public ctrlHListValuesTree()
        {
            InitializeComponent();

            if (!this.DesignMode)
            {
                m_treListValues.DataSource = null;
                m_treListValues.CustomNodeCellEdit += m_treListValues_CustomNodeCellEdit;
                Load += new EventHandler(ctrlHListValuesTree_Load);
                m_reposCheckEdit.CheckedChanged += m_reposCheckEdit_CheckedChanged;

                m_gridSelectedValues.DataSource = m_lCurrentSelectedVals;
            }

        }



        /// <summary>
        /// Takes the focused node as the one whose checkbox changed. Example in single-pick mode: A
        /// is checked, then B; the list is cleared, B is added, A is unticked and B becomes
        /// m_lastNodeChanged. Unchecking in single-pick mode leaves the list empty because it was
        /// just cleared.
        /// </summary>
        void m_reposCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            lock (this)
            {
                DevExpress.XtraEditors.CheckEdit checkEdit = sender as DevExpress.XtraEditors.CheckEdit;

                ListValueWrapper value = m_treListValues.FocusedNode.Tag as ListValueWrapper;

                value.Selected = checkEdit.Checked;

                m_treListValues.FocusedNode.SetValue(m_colSelection, checkEdit.Checked);

                if (m_bSinglePick)
                    m_lCurrentSelectedVals.Clear();

                if (checkEdit.Checked)
                {
                    AddToListValue(value);
                }
                else if (!m_bSinglePick)
                {
                    RemoveFromListValue(value);
                }

                // The identity check stops the node that was just checked from being unticked
                // again.
                if (m_bSinglePick && m_lastNodeChanged != null && m_lastNodeChanged != m_treListValues.FocusedNode)
                {
                    (m_lastNodeChanged.Tag as ListValueWrapper).Selected = false;
                    m_lastNodeChanged.SetValue(m_colSelection, false);
                }

                m_lastNodeChanged = m_treListValues.FocusedNode;

            }
            // Raised after the lock is released, so subscribers do not run while it is held.
            OnSelectedListValuesChanged();
        }

        /// <summary>
        /// Runs on the worker thread started by asyncLoadExpand. While the queue is drained, the
        /// tree and both buttons are disabled and the tree is inside an unbound load.
        /// </summary>
        private void LoadExpandedValues()
        {
            MethodInvoker invoker = delegate
            {
                m_treListValues.Enabled = false;
                m_treListValues.BeginUnboundLoad();
                m_btnExpand.Enabled = false;
                m_btnContract.Enabled = false;
            };

            if (InvokeRequired)
            {
                BeginInvoke(invoker);
            }
            else
            {
                invoker();
            }


            // Nodes enqueued by BeforeExpand while this loop runs are picked up by the same
            // worker.
            while (m_nodesToBeLoaded.Count > 0)
            {
                LoadListValues(m_nodesToBeLoaded.Dequeue());
            }

            try
            {
                // A failure while trimming the queue is only written to the trace file, so the
                // controls are still re-enabled.
                m_nodesToBeLoaded.TrimExcess();
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }


            invoker = delegate
            {
                m_treListValues.EndUnboundLoad();
                m_treListValues.Enabled = true;
                m_btnExpand.Enabled = true;
                m_btnContract.Enabled = true;
            };

            if (InvokeRequired)
                BeginInvoke(invoker);
            else
                invoker();

            // Cleared last, so the next expansion starts a new worker.
            m_currentlyLoading = false;
        }


        /// <summary>
        /// Loads the active values under one node, or under RootValue (the top of the list when it
        /// is null) for the top level. A node whose children are already there is left alone. It
        /// runs on a worker thread, so each node is added on the UI thread.
        /// </summary>
        private void LoadListValues(TreeListNode _parentNode)
        {
            // Top level by default: RootValue's children, or values with no parent when RootValue
            // is null.
            Guid? parentGuid = RootValue == null ? (Guid?)null : RootValue.Guid;
            if (_parentNode != null)
            {
                // BeforeExpand fires on every expansion, so a node whose children are already
                // present is skipped to avoid duplicate rows.
                if (_parentNode.Nodes.Count > 0)
                    return;
                parentGuid = (_parentNode.Tag as ListValueWrapper).ListValue.Guid;
            }

            AddNodeCallBack addNode = AddTreeNode;
            foreach (ListValue value in MobileCoreController.GetInstance().ListManager.GetListValuesByParentAndType(parentGuid, m_listTypeGuid).Values)
            {
                // Inactive values never get a row.
                if (!value.Active)
                    continue;

                // Invoke waits until the UI thread has appended the row before the next value is
                // read.
                if (InvokeRequired)
                    Invoke(addNode, new ListValueWrapper(value), _parentNode);
                else
                    addNode(new ListValueWrapper(value), _parentNode);
            }
        }

        /// <summary>
        /// A value whose ListValue.Guid is already in the list is ignored. In single-pick mode the
        /// list is cleared first, so it holds at most one value.
        /// </summary>
        public void AddToListValue(ListValueWrapper _value)
        {
            if (m_bSinglePick)
                m_lCurrentSelectedVals.Clear();

            foreach (ListValueWrapper item in m_lCurrentSelectedVals)
            {
                if (item != null && item.ListValue.Guid == _value.ListValue.Guid)
                {
                    return;
                }

            }

            m_lCurrentSelectedVals.Add(_value);
            m_gridSelectedValues.RefreshDataSource();
        }

        /// <summary>
        /// Finds the first wrapper with the same ListValue.Guid; each non-matching item resets the
        /// candidate to null, so after the loop it is null when nothing matched, and then nothing
        /// changes.
        /// </summary>
        public void RemoveFromListValue(ListValueWrapper _value)
        {
            ListValueWrapper remove = null;
            foreach (ListValueWrapper item in m_lCurrentSelectedVals)
            {
                remove = item;
                if (remove != null && remove.ListValue.Guid == _value.ListValue.Guid)
                {
                    break;
                }
                remove = null;
            }

            if (remove != null)
            {
                m_lCurrentSelectedVals.Remove(remove);
                m_gridViewSelectedValues.RefreshData();

            }
        }



        #endregion Constructors

        #region Methods

        void ctrlHListValuesTree_Load(object sender, EventArgs e)
        {
            // The tree is first filled when the control loads.
            ReloadTree();
        }

        /// <summary>
        /// Reloads the whole tree
        /// </summary>
        public void ReloadTree()
        {
            // Nodes are cleared on the calling thread before the worker starts, so old rows cannot
            // mix with new ones. The selection list is left as it is.
            m_treListValues.Nodes.Clear();
            MethodInvoker invoker = delegate
            {
                LoadListValues(null);
            };

            System.Threading.Thread thread = new System.Threading.Thread(invoker.Invoke);

            thread.Start();
         }

            private void m_treListValues_BeforeExpand(object sender, DevExpress.XtraTreeList.BeforeExpandEventArgs e)
            {

                // Queued first and loaded later by the worker; the node's own children are added
                // only after this handler returns.
                m_nodesToBeLoaded.Enqueue(e.Node);

                asyncLoadExpand();
            }

            private void asyncLoadExpand()
            {
                // A second expansion during a load only queues its node, because the running
                // worker drains it too.
                if (!m_currentlyLoading)
                {
                    m_currentlyLoading = true;
                    MethodInvoker invoker = LoadExpandedValues;
                    System.Threading.Thread thread = new System.Threading.Thread(invoker.Invoke);

                    thread.Start();
                }
            }

            /// <summary>
            /// Resolves each stored string to the first active value with that text in the list
            /// type. It collects each value's ListValueGuid, or its own Guid when ListValueGuid is
            /// empty, along with every ancestor Guid, then runs Check on the nodes that are in the
            /// tree at that moment.
            /// </summary>
            private void CheckPrevSelectedValues()
            {
                Cursor.Current = Cursors.WaitCursor;
                m_lPreCheckedVals.Clear();
                BiomeDictionary<ListValue> lValues;
                foreach (string valString in m_lPrevSelectedStringVals)
                {
                    lValues = MobileCoreController.GetInstance().ListManager.GetListValuesByValue(valString, m_listTypeGuid);
                    if (lValues.Count > 0)
                    {
                        m_lPrevSelectedVals.Add(lValues.GetFirstActiveValue());
                    }
                }
                foreach (ListValue val in m_lPrevSelectedVals)
                {
                    if (GuidHelper.IsNullOrEmpty(val.ListValueGuid))
                    {
                        m_lPreCheckedVals.Add(val.Guid);
                    }
                    else
                    {
                        m_lPreCheckedVals.Add(val.ListValueGuid.Value);
                    }
                    LoadPath(ref m_lPreCheckedVals, val.ParentObjectGuid);
                }

                m_treListValues.NodesIterator.DoOperation(new TreeListOperationDelegate(Check));

                Cursor.Current = Cursors.Default;
            }

            /// <summary>
            /// Walks up the parents recursively, adding each Guid. Example: for a leaf C under B
            /// under A, starting from C's parent adds B and then A, and it stops at a null or empty
            /// parent, or at a Guid the list manager does not find.
            /// </summary>
            private void LoadPath(ref List<Guid> _lGuids, Guid? _nCurrentGuid)
            {
                if (!GuidHelper.IsNullOrEmpty(_nCurrentGuid))
                {
                    _lGuids.Add(_nCurrentGuid.Value);
                    ListValue val = MobileCoreController.GetInstance().ListManager.GetListValueByGuid(_nCurrentGuid.Value);
                    if (val != null)
                    {
                        LoadPath(ref _lGuids, val.ParentObjectGuid);
                    }
                }
            }

            /// <summary>
            /// The cell values follow the tree's column order: Text, Selected, ColumName, Extended,
            /// ReportInfo, Identifier. The wrapper is kept as the node's Tag, which every other
            /// handler casts back.
            /// </summary>
            public void AddTreeNode(ListValueWrapper _node, TreeListNode _parentNode)
            {

                TreeListNode node = m_treListValues.AppendNode(new object[] { _node.Text, _node.Selected, _node.ColumName, _node.Extended, _node.ReportInfo, _node.Identifier }, _parentNode, _node);

                // A value in StopColumn gets no expander even when it has children, so the tree
                // cannot be opened past that column.
                if (StopColumn != null && StopColumn != Guid.Empty && !GuidHelper.IsNullOrEmpty(_node.ListValue.ListColumnGuid))
                {
                    if (StopColumn == _node.ListValue.ListColumnGuid)
                    {
                        node.HasChildren = false;
                        return;
                    }
                }

                //now determine if the child node should be flagged with a plus sign to be expanded
                if (_node.HasChildren == true)
                {
                    node.HasChildren = true;
                }
                else
                {
                    node.HasChildren = false;
                }
            }

            /// <summary>
            /// Parent rows have no checkbox, so only leaves and stop-column nodes can be picked by
            /// hand.
            /// </summary>
            void m_treListValues_CustomNodeCellEdit(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e)
            {
                //if this is the checkbox editing and this is a parent node then ignore it by setting it to an empy editor
                if (e.RepositoryItem == m_reposCheckEdit && e.Node.HasChildren)
                    e.RepositoryItem = m_emptyEditor;
            }


            /// <summary>
            /// Wraps the values sorted by sequence, unselected, with Text taken from Value and
            /// HasChildren copied from each value.
            /// </summary>
            private ListValueWrapper[] GetVals(BiomeDictionary<ListValue> _vals)
            {
                List<ListValueWrapper> values = new List<ListValueWrapper>();

                ListValueWrapper newListValue;

                foreach (ListValue answerVal in ListHelper.GetListSortedBySequence(_vals))
                {
                    newListValue = new ListValueWrapper(answerVal);
                    newListValue.Selected = false;
                    newListValue.Text = answerVal.Value.ToString();
                    newListValue.HasChildren = answerVal.HasChildren;
                    values.Add(newListValue);
                }

                return values.ToArray();
            }


            /// <summary>
            /// Returns the underlying values in the order they were selected, as a new list.
            /// </summary>
            public List<ListValue> GetSelectedValues()
            {
                List<ListValue> values = new List<ListValue>();

                foreach (ListValueWrapper val in m_lCurrentSelectedVals)
                    values.Add(val.ListValue);

                return values;
            }

            /// <summary>
            /// When nothing is selected, the strings last given to SetSelectedValues are returned
            /// instead, so a stored selection survives until it is matched in the tree.
            /// </summary>
            public List<string> GetSelectedValuesAsStrings()
            {
                List<string> values = new List<string>();

                if (m_lCurrentSelectedVals.Count != 0)
                {
                    foreach (ListValueWrapper val in m_lCurrentSelectedVals)
                        values.Add(val.ListValue.Value.ToString());
                }
                else
                {
                    foreach (string val in m_lPrevSelectedStringVals)
                        values.Add(val);
                }

                return values;
            }


            /// <summary>
            /// Clears the current selection and pre-checks the given values in the tree. Nodes that
            /// are already ticked are not unticked, and no change event is raised; null only
            /// empties the stored list.
            /// </summary>
            public void RefreshSelectedValues(List<ListValue> _lValues)
            {
                m_lCurrentSelectedVals.Clear();

                if (_lValues != null)
                {
                    m_lPrevSelectedVals = _lValues;
                    CheckPrevSelectedValues();
                }
                else
                {
                    m_lPrevSelectedVals = new List<ListValue>();
                }


            }

            /// <summary>
            /// Only stores the values; they are checked in the tree by RefreshSelectedValues.
            /// </summary>
            public void SetSelectedValues(List<ListValue> _lValues)
            {
                m_lCurrentSelectedVals.Clear();

                if (_lValues != null)
                {
                    m_lPrevSelectedVals = _lValues;
                }
                else
                {
                    m_lPrevSelectedVals = new List<ListValue>();
                }
            }

            /// <summary>
            /// Only stores the strings; they are resolved to values when RefreshSelectedValues runs
            /// CheckPrevSelectedValues, and GetSelectedValuesAsStrings returns them while nothing
            /// is selected.
            /// </summary>
            public void SetSelectedValues(List<string> _values)
            {
                m_lCurrentSelectedVals.Clear();

                if (_values != null)
                {
                    m_lPrevSelectedStringVals = _values;
                }
                else
                {
                    m_lPrevSelectedStringVals = new List<string>();
                }
            }

            private void m_btnExpand_Click(object sender, EventArgs e)
            {
                Cursor.Current = Cursors.WaitCursor;
                m_treListValues.ExpandAll();
                Cursor.Current = Cursors.Default;
            }

            private void m_btnContract_Click(object sender, EventArgs e)
            {
                Cursor.Current = Cursors.WaitCursor;
                m_treListValues.CollapseAll();
                Cursor.Current = Cursors.Default;
            }

            /// <summary>
            /// Row objects are collected before anything is removed, because row handles refer to
            /// positions in the bound list and shift while it shrinks. Each item unticks its
            /// matching tree node and leaves the list by Guid.
            /// </summary>
            private void m_btnRemove_Click(object sender, EventArgs e)
            {
                Cursor.Current = Cursors.WaitCursor;
                var selected = m_gridViewSelectedValues.GetSelectedRows();

                List<ListValueWrapper> selectedItems = new List<ListValueWrapper>();

                foreach (int handle in selected)
                {
                    ListValueWrapper item = m_gridViewSelectedValues.GetRow(handle) as ListValueWrapper;
                    if (item != null)
                    {
                        selectedItems.Add(item);
                    }
                }

                foreach (ListValueWrapper item in selectedItems)
                {
                    m_removeGuid = item.ListValue.Guid;
                    m_treListValues.NodesIterator.DoOperation(new TreeListOperationDelegate(Remove));
                    ListHelper.RemoveObjectByGuid(m_lCurrentSelectedVals, m_removeGuid);
                }

                OnSelectedListValuesChanged();

                m_gridSelectedValues.RefreshDataSource();

                Cursor.Current = Cursors.Default;
            }

            private void m_btnClear_Click(object sender, EventArgs e)
            {
                ClearTree();
            }

            /// <summary>
            /// Unticks every node in the tree, empties the selection and notifies subscribers;
            /// m_lastNodeChanged keeps its value.
            /// </summary>
            public void ClearTree()
            {
                Cursor.Current = Cursors.WaitCursor;
                m_treListValues.NodesIterator.DoOperation(new TreeListOperationDelegate(Uncheck));
                m_lCurrentSelectedVals.Clear();
                OnSelectedListValuesChanged();
                m_gridSelectedValues.RefreshDataSource();
                Cursor.Current = Cursors.Default;
            }

            private void Uncheck(TreeListNode node)
            {
                node.SetValue(m_colSelection, false);
                (node.Tag as ListValueWrapper).Selected = false;

            }

            /// <summary>
            /// Called for every node; only nodes whose value Guid equals m_removeGuid are unticked.
            /// </summary>
            private void Remove(TreeListNode node)
            {
                if ((node.Tag as ListValueWrapper).ListValue.Guid == m_removeGuid)
                {
                    node.SetValue(m_colSelection, false);
                    (node.Tag as ListValueWrapper).Selected = false;
                }
            }

            /// <summary>
            /// Nodes on the path to a pre-checked value are expanded so that it shows. Only the
            /// node at StopColumn, or one without children, is ticked and added to the selection;
            /// ancestors are just expanded.
            /// </summary>
            private void Check(TreeListNode node)
            {
                if (m_lPreCheckedVals.Contains(((ListValueWrapper)node.Tag).ListValue.ListValueGuid.Value))
                {
                    node.Expanded = true;

                    ListValueWrapper val = (node.Tag as ListValueWrapper);

                    if ((val.ListValue.ListColumnGuid == StopColumn) || val.HasChildren == false)
                    {
                        // Recorded so that single-pick mode can untick this node when the user
                        // picks another one.
                        m_lastNodeChanged = node;
                        node.SetValue(m_colSelection, true);
                        (node.Tag as ListValueWrapper).Selected = true;
                        AddToListValue((node.Tag as ListValueWrapper));
                    }
                }
            }



            private void m_lbValues_SelectedValueChanged(object sender, System.EventArgs e)
            {
                //do nothing
            }

            /// <summary>
            /// Depth-first, in the order nodes appear; searches only nodes that are loaded and
            /// returns the first match or null.
            /// </summary>
            private TreeListNode Find(TreeListNodes _nodes, System.Guid _valueGuid)
            {
                foreach (TreeListNode enode in _nodes)
                {
                    if (((ListValueWrapper)enode.Tag).ListValue.Guid == _valueGuid)
                    {
                        return enode;
                    }
                    else
                    {
                        var node = Find(enode.Nodes, _valueGuid);
                        if (node != null)
                            return node;
                    }
                }
                return null;
            }


            /// <summary>
            /// Same search by the value's text; with duplicate texts the first node in tree order
            /// wins.
            /// </summary>
            TreeListNode Find(TreeListNodes _nodes, string _searchValue)
            {
                foreach (TreeListNode enode in _nodes)
                {
                    if (((ListValueWrapper)enode.Tag).ListValue.Value.ToString() == _searchValue)
                    {
                        return enode;
                    }
                    else
                    {
                        var node = Find(enode.Nodes, _searchValue);
                        if (node != null)
                            return node;
                    }
                }
                return null;
            }


        /// <summary>
        /// Returns the value of the first loaded node whose text equals the search string, or null.
        /// </summary>
        public ListValue Find(string _searchValue)
        {

            TreeListNode node = Find(m_treListValues.Nodes, _searchValue);

            if (node != null && node.Tag is ListValueWrapper)
                return ((ListValueWrapper)node.Tag).ListValue;

            return null;

        }

        private void OnSelectedListValuesChanged()
        {
            // The selection list is built only when there are subscribers.
            if (SelectedListValuesChanged != null)
            {
                var vals = GetSelectedValues();
                SelectedListValuesChanged(this, new ControlLayer.EventArgs.ListValuesUpdatedEventArgs(vals));
            }
        }

        /// <summary>
        /// Matches AddTreeNode so that the loading thread can Invoke it on the UI thread.
        /// </summary>
        public delegate void AddNodeCallBack(ListValueWrapper _node, TreeListNode _parentNode);

        /// <summary>
        /// For the "Simple" subtype, the first column of the list type becomes the stop column, and
        /// SinglePick changes only for "Single Pick List" answers. For a hierarchical single-pick
        /// input method, the stop column comes from that method; any other input method allows many
        /// picks. In both cases the contained-within operators allow many picks.
        /// </summary>
        public void ConfigureForQuestionType(QuestionType _questionTypeObject, IClientDataProvider _dataProvider, FilterOperator _filterOperator)
        {
            ListTypeGuid = _questionTypeObject.ListTypeGuid.Value;

            if (_questionTypeObject.BiomeDataType.InputMethod.AnswerSubType == "Simple")
            {
                ListType type = _dataProvider.GetListType(_questionTypeObject.ListTypeGuid.Value);

                if (type.Columns.Count > 0)
                    StopColumn = type.Columns.First().Key;

                if (_questionTypeObject.BiomeDataType.InputMethod.AnswerType == "Single Pick List")
                {
                    if (_filterOperator == FilterOperator.IsContainedWithin || _filterOperator == FilterOperator.IsNotContainedWithin)
                    {
                        SinglePick = false;
                    }
                    else
                    {
                        SinglePick = true;
                    }
                }
            }
            else
            {

                if (_questionTypeObject.BiomeDataType.InputMethod is HeirarchicalSinglePickListInputMethod)
                {
                    SinglePick = true;
                    HeirarchicalSinglePickListInputMethod inputMethod = _questionTypeObject.BiomeDataType.InputMethod as HeirarchicalSinglePickListInputMethod;

                    if (inputMethod.StoppingColumnGuid.HasValue)
                        StopColumn = inputMethod.StoppingColumnGuid.Value;

                    if (_filterOperator == FilterOperator.IsContainedWithin || _filterOperator == FilterOperator.IsNotContainedWithin)
                    {
                        SinglePick = false;
                    }
                    else
                    {
                        SinglePick = true;
                    }
                }
                else
                {
                    SinglePick = false;
                }
            }
        }

        #endregion Methods


    }
}
