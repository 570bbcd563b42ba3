/*
 * Edits a hierarchical list of ListValue records shown in a DevExpress TreeList bound to a single
 * HListTreeItem root. AsyncLoadTree starts a BackgroundWorker: its DoWork builds the item tree
 * from the list type's root values, and its completion handler binds that tree and re-enables the
 * button groups. Add, delete, move and image actions change ListValue objects in place and queue
 * them through AddUnsavedListValue, which also raises ListValueUpdated; changes reported through
 * the static HListTreeItem.ListValueUpdated event take the same path. The Save button only raises
 * SaveList, while SaveListValues persists the queued values and their blob pointers, then clears
 * the queue and DirtyBit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.EventArgs;
using NorreRex.UI.Objects;
using NorreRex.UI.Objects.TreeListObjects;
using NorreRex.UI.PresentationLayer;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;


namespace NorreRex.UI.InterfaceLayer.HeirarchicalList
{
    public partial class ctrlHListTreeEdit : UserControl
    {
        /// <summary>
        /// Pixels added to both the width and the height of the preview picture while the mouse
        /// hovers over it.
        /// </summary>
        private const int ADDITIONALIMAGERESIZE = 200;
        /// <summary>
        /// Square size in pixels that the preview picture returns to when the mouse leaves it.
        /// </summary>
        private const int INITIALIMAGESIZE = 87;       

        /// <summary>
        /// Raised by the Save button; clicking Save does not persist anything itself, since
        /// persisting happens in SaveListValues.
        /// </summary>
        public event EventHandler SaveList;
        /// <summary>
        /// While true, NodesReloaded selects the first node. SelectFirstNode clears it once a node
        /// exists, and FocusedNodeChanged sets it again when the focused node has no HListTreeItem
        /// record.
        /// </summary>
        private bool m_bFirstLoad = true;

        /// <summary>
        /// Looked up from the controller singleton on every access rather than held in a field.
        /// </summary>
        private BlobManager m_BlobManager
        {
            get { return MobileCoreController.GetInstance().BlobManager; }
        }

        /// <summary>
        /// Values changed since the last save. Entries added through AddUnsavedListValue appear at
        /// most once; HasUnsavedValues reports whether the list is non-empty.
        /// </summary>
        public List<ListValue> m_UnsavedListValues;
        private Guid m_listTypeGuid;
        /// <summary>
        /// Set by AsyncLoadTree and read by DoWork; ReorderForInsertedListItem may add columns to
        /// it.
        /// </summary>
        private ListType m_listType;
        /// <summary>
        /// Most recent loader; each AsyncLoadTree call replaces it, and CancelLoading acts only on
        /// this one.
        /// </summary>
        private BackgroundWorker m_worker;
        /// <summary>
        /// True while an Expand All pass should keep expanding. The Expand All button toggles it,
        /// Collapse All clears it, and Expand checks it before each node.
        /// </summary>
        private bool m_cancelExpand;
        /// <summary>
        /// Root values loaded by DoWork. SaveListValues checks identifiers against it and adds
        /// newly saved values to it.
        /// </summary>
        private BiomeDictionary<ListValue> m_listValues;

        /// <summary>
        /// Set by every edit action and cell change, and cleared only by SaveListValues; it is
        /// tracked separately from m_UnsavedListValues.
        /// </summary>
        public bool DirtyBit { get; set; }

        /// <summary>
        /// The loading panel is visible by default, so its animation starts here. Subscribing to
        /// the static HListTreeItem event routes a change reported by any tree item into this
        /// control's queue.
        /// </summary>
        public ctrlHListTreeEdit()
        {
            InitializeComponent();
            m_UnsavedListValues = new List<ListValue>();
            chaseCircle.startAnimation();

            HListTreeItem.ListValueUpdated += HListTreeItem_ListValueUpdated;
        }

        /// <summary>
        /// Only requests cancellation. DoWork checks CancellationPending between root values, and
        /// LoadChildren receives the same worker.
        /// </summary>
        public void CancelLoading()
        {
            if (m_worker != null)
            {
                m_worker.CancelAsync();
            }
        }

        /// <summary>
        /// The button groups stay disabled until a load completes. The list type is stored before
        /// the worker starts because DoWork reads these fields rather than taking an argument.
        /// </summary>
        public void AsyncLoadTree(ListType _listType)
        {
            chaseCircle.startAnimation();
            setGroupsEnabled(false);

            this.m_listType = _listType;
            this.m_listTypeGuid = _listType.Guid;
            m_worker = new BackgroundWorker();
            m_worker.WorkerSupportsCancellation = true;
            m_worker.DoWork += new DoWorkEventHandler(m_worker_DoWork);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_worker_RunWorkerCompleted);
            m_worker.RunWorkerAsync();
        }

        void m_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run never sets Result, so nothing is bound and the groups remain
            // disabled until a later load completes.
            if (!e.Cancelled && e.Result is HListTreeItem)
            {
                m_treeList.DataSource = e.Result;
                chaseCircle.endAnimation();
                pnlLoading.Hide();
                setGroupsEnabled(true);
            }
        }

        /// <summary>
        /// Values are visited in sequence order so the children added to the root end up in display
        /// order.
        /// </summary>
        void m_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            //Put this inside of worker doWork else UI will freeze
            m_listValues = plList.GetRootListValues(m_listTypeGuid);
            HListTreeItem _parentTreeItem = new HListTreeItem(m_listType);
            // The synthetic root is its own parent, so every item reached through Parent has a
            // non-null parent; it has no ListValue, which is how the other methods recognise it.
            _parentTreeItem.Parent = _parentTreeItem;
            cmdChangeImage.Enabled = false;
            foreach (ListValue _listValue in ListHelper.GetListSortedBySequence(m_listValues))
            {
                if (m_worker.CancellationPending == true)
                {
                    // Returning here leaves e.Result unset, and the completion handler then skips
                    // binding.
                    return;
                }
                // Inactive values, such as those removed by Delete and saved, get no tree node.
                if (_listValue.Active == true)
                {
                    HListTreeItem _childTreeItem = new HListTreeItem(m_listType, _listValue);
                    _childTreeItem.Parent = _parentTreeItem;
                    _childTreeItem.LoadChildren(m_worker, plList.GetListManager());
                    _parentTreeItem.Children.Add(_childTreeItem);
                }

                //Initialize Unsaved List of Values with everything that has not been saved
                if (String.IsNullOrEmpty(_listValue.BonIdentifier))
                {
                    // An empty BonIdentifier marks a value as never saved, inactive ones included;
                    // queuing it lets SaveListValues assign an identifier on the next save.
                    AddUnsavedListValue(_listValue);
                }
            }

            e.Result = _parentTreeItem;            
        }

        private void SelectFirstNode()
        {
            // On an empty tree nothing happens and m_bFirstLoad stays true, so the next
            // NodesReloaded tries again.
            if (m_treeList.Nodes.Count > 0)
            {
                this.m_treeList.SetFocusedNode(this.m_treeList.Nodes.FirstNode);
                this.m_treeList.Nodes.FirstNode.Selected = true;
                m_bFirstLoad = false;
            }
        }

        /// <summary>
        /// Enables or disables the four button groups together; loading turns them off and
        /// completion turns them back on.
        /// </summary>
        private void setGroupsEnabled(bool _value)
        {
            this.m_gcStructure.Enabled = _value;
            this.m_gcNodeView.Enabled = _value;
            this.m_gcModify.Enabled = _value;
            this.m_gcAdjust.Enabled = _value;
        }

        void HListTreeItem_ListValueUpdated(object sender, ListValueUpdatedEventArgs e)
        {
            // Any item change reported by HListTreeItem joins the same queue as edits made in this
            // control.
            AddUnsavedListValue(e.ListValue);
        }

        public void AddUnsavedListValue(ListValue _listValue)
        {
            // The event is raised on every call, even when the value is already queued; the
            // Contains check only keeps the list free of duplicates.
            OnListValueUpdated(_listValue);
            if(!m_UnsavedListValues.Contains(_listValue))
            {
                m_UnsavedListValues.Add(_listValue);
            }
        }

        public bool HasUnsavedValues()
        {
            // True exactly when at least one value is queued.
            if(m_UnsavedListValues.Count > 0)
            {
                return true;
            }
            return false;
        }

        //This is called when save button is clicked
        private void cmdSave_Click(object sender, EventArgs e)
        {
            OnSaveList();
        }
        private void OnSaveList()
        {
            // Does nothing when no listener is attached.
            if (SaveList != null)
            {
                SaveList(this, new EventArgs());
            }
        }

        /// <summary>
        /// Notifies the listeners that a list value has been modified
        /// </summary>
        /// <param name="_listValue"></param>
        private void OnListValueUpdated(ListValue _listValue)
        {
            // Does nothing when no listener is attached.
            if (ListValueUpdated != null)
            {
                ListValueUpdated(this, new ListValueUpdatedEventArgs(_listValue));
            }
        }

        /// <summary>
        /// This is called when a list value has been modified
        /// </summary>
        public event EventHandler<ListValueUpdatedEventArgs> ListValueUpdated;

        /// <summary>
        /// For each queued value, an identifier is assigned first, then the value is persisted,
        /// then its blob pointers. A failed blob persist is logged and the loop continues with the
        /// next pointer.
        /// </summary>
        public void SaveListValues()
        {
            //Persist all the list values stored in the m_UnsavedListValues list to the database
            foreach (ListValue _listValue in m_UnsavedListValues)
            {
                // A value is added to m_listValues only after its identifier is set, so later
                // values in the same pass are checked against earlier ones. For example, with two
                // new values A and B, B's identifier is chosen with A already in the dictionary.
                ListHelper.SetUniqueBONIdentifier(m_listValues, _listValue);
                plList.GetListManager().Persist(_listValue);
                //If this is not in the loaded values yet, add it
                if (m_listValues.ContainsKey(_listValue.Guid) == false)
                {
                    m_listValues.Add(_listValue);
                }

                foreach (BlobPointer _blobPointer in _listValue.BlobPointers.Values)
                {
                    try
                    {
                        m_BlobManager.Persist(_blobPointer, _listValue, null);
                    }
                    catch (Exception)
                    {
                        TraceFileHelper.Warning("Failed to Persist Blob Pointer for List Value: {0} with Guid: {1} ", _listValue.Value, _listValue.Guid);
                    }
                }
            }
            
            //The updates are no longer necessary
            m_UnsavedListValues.Clear();
            // Redraws the bound tree so newly assigned identifiers show up.
            m_treeList.RefreshDataSource();
            DirtyBit = false;
        }

        //Reload the list and get the newest values from the database
        private void cmdRevertChanges_Click(object sender, EventArgs e)
        {
            //Push the save to refresh
            AsyncLoadTree(m_listType);
            m_UnsavedListValues.Clear();
        }

        /// <summary>
        /// Add a new child node
        /// </summary>
        private void cmdAddChildList_Click(object sender, EventArgs e)
        {
            // getSelectedTreeItems also expands each selected node, so the new child is visible at
            // once. With nothing selected it returns the synthetic root, and a top-level value is
            // added instead.
            foreach (HListTreeItem _hltreeItem in getSelectedTreeItems())
            {
                InsertNewListItem(_hltreeItem, true);
            }

            //Look For Next valid node now
            TreeListNode _focusedNode = null;
            foreach (var _selectedRow in m_treeList.Selection)
            {
                if (_selectedRow is TreeListNode)
                {
                    var _node = _selectedRow as TreeListNode;
                    _node.Expanded = true;
                    _focusedNode = _node;

                }
            }


            // A new child keeps sequence 0 while existing children shift up by one, so it sorts
            // first. For example, children 0,1,2 become 1,2,3 and the new row is 0. Its first
            // child is therefore the new row, which gets focus and an open Value editor.
            if (_focusedNode != null && _focusedNode.Nodes.Count > 0)
            {
                _focusedNode.Nodes.FirstNode.Selected = true;
                _focusedNode = m_treeList.Selection[0];
            }
            //Look for First Valid Editable node
            
            m_treeList.FocusedNode = _focusedNode;
            m_treeList.FocusedColumn = m_value;
            m_treeList.ShowEditor();
        }
        /// <summary>
        /// A child goes under the selected item and a sibling under the selected item's parent. The
        /// column and sequence number come from ReorderForInsertedListItem, which also makes room
        /// in the sequence.
        /// </summary>
        private void InsertNewListItem(HListTreeItem _selectedNode, bool _child)
        {
            int _sequenceNumber = 0;
            ListTypeColumn _listTypeColumn = null;

            //Reorder items in tree and get data to set in adding new node 
            ReorderForInsertedListItem(_selectedNode, _child, ref _listTypeColumn, ref _sequenceNumber);

            //Child Node
            if (_child)
            {
                InsertNewListItem(_selectedNode.Guid, m_listType, _listTypeColumn.Guid, _selectedNode, _sequenceNumber);                
            }
            else
            {
                InsertNewListItem(_selectedNode.Parent.Guid, m_listType, _listTypeColumn.Guid, _selectedNode.Parent, _sequenceNumber);                
            }
            DirtyBit = true;
        }


        /// <summary>
        /// Handles three cases: an item below the top level (its parent has a ListValue), a
        /// top-level item (its parent is the synthetic root), and the synthetic root itself. A
        /// child keeps sequence 0 and pushes existing children up. A sibling takes the selected
        /// sequence + 1 and pushes up siblings at or above it; for example, with siblings 0,1,2 and
        /// 1 selected, the new value gets 2 and the old 2 becomes 3.
        /// </summary>
        private void ReorderForInsertedListItem(HListTreeItem _selectedNode, Boolean _child, ref ListTypeColumn _listTypeColumn, ref int _sequenceNumber)
        {
            if (_selectedNode.Parent.ListValue != null)
            {
                if (_child)
                {
                    // A child's column follows the selected item's own column.
                    _listTypeColumn = plList.GetNextListTypeColumn(m_listType.Columns, _selectedNode.ListValue.ListColumnGuid);
                    //Go through the child nodes moving them down a level and updating the Unsaved List
                    if (_selectedNode.Children.Count > 0)
                    {
                        foreach (HListTreeItem _node in _selectedNode.Children)
                        {
                            _node.ListValue.SequenceNumber = _node.ListValue.SequenceNumber + 1;
                            AddUnsavedListValue(_node.ListValue);
                        }
                    }
                    _selectedNode.ListValue.HasChildren = true;
                }
                else
                {
                    // A sibling shares its column with the other children of the parent, which is
                    // the column after the parent's.
                    _listTypeColumn = plList.GetNextListTypeColumn(m_listType.Columns, _selectedNode.Parent.ListValue.ListColumnGuid);
                    _sequenceNumber = _selectedNode.ListValue.SequenceNumber + 1;
                    foreach (HListTreeItem _node in _selectedNode.Parent.Children)
                    {
                        if (_node.ListValue.SequenceNumber >= _sequenceNumber)
                        {
                            _node.ListValue.SequenceNumber = _node.ListValue.SequenceNumber + 1;
                            AddUnsavedListValue(_node.ListValue);
                        }
                    }
                }
                AddUnsavedListValue(_selectedNode.ListValue);
            }//You are adding to a root node
            else if (_selectedNode.ListValue != null)
            {
                //Child Node
                if (_child)
                {
                    _listTypeColumn = plList.GetNextListTypeColumn(m_listType.Columns, _selectedNode.ListValue.ListColumnGuid);
                    //Go through the child nodes moving them down a level and updating the Unsaved List
                    if (_selectedNode.Children.Count > 0)
                    {
                        foreach (HListTreeItem _node in _selectedNode.Children)
                        {
                            _node.ListValue.SequenceNumber = _node.ListValue.SequenceNumber + 1;
                            // Only at the top level does ExtendedValue follow the new sequence
                            // number.
                            _node.ListValue.ExtendedValue = _node.ListValue.SequenceNumber;
                            AddUnsavedListValue(_node.ListValue);
                        }
                    }

                    _selectedNode.ListValue.HasChildren = true;
                    AddUnsavedListValue(_selectedNode.ListValue);
                }
                else
                {
                    // Top-level values use the list type's first column.
                    _listTypeColumn = m_listType.Columns.First().Value;
                    _sequenceNumber = _selectedNode.ListValue.SequenceNumber + 1;
                    foreach (HListTreeItem _node in _selectedNode.Parent.Children)
                    {
                        if (_node.ListValue.SequenceNumber >= _sequenceNumber)
                        {
                            _node.ListValue.SequenceNumber = _node.ListValue.SequenceNumber + 1;
                            AddUnsavedListValue(_node.ListValue);
                        }
                    }
                    AddUnsavedListValue(_selectedNode.ListValue);
                }
            }//Your adding a node and there are no children
            else
            {
                //This is adding a root node with no data.
                if (m_listType.Columns.Count > 0)
                {
                    // Reached when the synthetic root is the target, for example when nothing is
                    // selected. The first column is used if any exist, otherwise a column with no
                    // predecessor is requested.
                    _listTypeColumn = m_listType.Columns.First().Value;
                }
                else
                {
                    _listTypeColumn = plList.GetNextListTypeColumn(m_listType.Columns, null);
                }
            }
            //A new list type column was added, we need to add it to the parent ListType's columns
            if (m_listType.Columns.ContainsKey(_listTypeColumn.Guid) == false)
            {
                m_listType.Columns.Add(_listTypeColumn);
                //Notify Listener PlListType
                plList.OnListTypeUpdated(this, m_listType);
            }
        }


        private void InsertNewListItem(Guid? _parentObjectGuid, Guid? _listTypeGuid)
        {
        }
        /// <summary>
        /// Create a new list
        /// </summary>
        private void InsertNewListItem(Guid? _parentObjectGuid, ListType _listType, Guid _listColumnGuid, HListTreeItem _parentTreeItem, int _sequenceNumber)
        {
            // The new value starts with an empty Value and no children, and ListValueGuid is
            // copied from its own Guid. It is queued right away, so it is persisted even if the
            // user never types a value.
            ListValue _newListValue = new ListValue { Value = "", ParentObjectGuid = _parentObjectGuid, ListTypeGuid = _listType.Guid, ListColumnGuid = _listColumnGuid, SequenceNumber = _sequenceNumber, HasChildren = false };
            _newListValue.ListValueGuid = _newListValue.Guid;
            AddUnsavedListValue(_newListValue);

            HListTreeItem _childTreeItem = new HListTreeItem(_listType, _newListValue);
            _childTreeItem.Parent = _parentTreeItem;
            _childTreeItem.SequenceNumber = _sequenceNumber;
            _parentTreeItem.Children.Add(_childTreeItem); 
            // Re-sorts the parent's children by sequence so the new item lands at the slot
            // reserved for it.
            _parentTreeItem.ReorderChildren();

            RefreshTreeData();

        }

        /// <summary>
        /// Captures the tree's view state before rebinding and restores it afterwards, so expanded
        /// and focused nodes survive RefreshDataSource.
        /// </summary>
        public void RefreshTreeData()
        {
            TreeListViewState treeViewState = new TreeListViewState(m_treeList);
            treeViewState.SaveState(); 
            m_treeList.RefreshDataSource();
            treeViewState.LoadState();

        }

        /// <summary>
        /// Add new node sibling
        /// </summary>
        private void cmdAddSibbling_Click(object sender, EventArgs e)
        {
            // Each selected item gets a new sibling right after it.
            foreach (HListTreeItem _hltreeItem in getSelectedTreeItems())
            {
                if (_hltreeItem != null)
                {
                    InsertNewListItem(_hltreeItem, false);
                }
                else
                {
                    InsertNewListItem(null, _hltreeItem.ListTypeGuid);
                }
            }

            //Look For Next valid node now
            TreeListNode _focusedNode = null;
            // For a single selection the next node is the new sibling, since it took the sequence
            // number one above the selected item.
            if (m_treeList.Selection[0] != null)
            {
                _focusedNode = m_treeList.Selection[0].NextNode;
                if (_focusedNode != null)
                {
                    _focusedNode.Selected = true;
                }
            }
            //Look for First Valid Editable node
            if (_focusedNode == null)
            {
                // Falls back to the first node so focus and the editor always have a target.
                _focusedNode = m_treeList.Nodes.FirstNode;
                _focusedNode.Selected = true;
            }

            m_treeList.FocusedNode = _focusedNode;
            m_treeList.FocusedColumn = m_value;
            m_treeList.ShowEditor();

        }

        /// <summary>
        /// Hide all the list values with current parent
        /// </summary>
        private void cmdDeleteListValue_Click(object sender, EventArgs e)
        {
            // Deleting is a soft delete: the value is marked inactive and queued, and the next
            // load skips it. The node to select afterwards is taken as the one visible just above
            // the first selected node, before anything is removed.
            if (m_treeList != null && m_treeList.Nodes.Count > 0)
            {
                TreeListNode _nodeToSelect = m_treeList.Selection[0];
                _nodeToSelect = _nodeToSelect.PrevVisibleNode;

                foreach (HListTreeItem _hltreeItem in getSelectedTreeItems())
                {
                    if (_hltreeItem.ListValue != null)
                    {
                        // When the removed item is the last child of a real parent, that parent's
                        // HasChildren is cleared and the parent is queued as well.
                        if (_hltreeItem.Parent.Children.Count <= 1 && _hltreeItem.Parent.ListValue != null)
                        {
                            _hltreeItem.Parent.ListValue.HasChildren = false;
                            // These values go straight into the list rather than through
                            // AddUnsavedListValue, so no ListValueUpdated event is raised for
                            // them.
                            m_UnsavedListValues.Add(_hltreeItem.Parent.ListValue);
                        }

                        DirtyBit = true;
                        _hltreeItem.ListValue.Active = false;
                        m_UnsavedListValues.Add(_hltreeItem.ListValue);
                        // Removing the item from its parent's Children takes it out of the bound
                        // data; RefreshTreeData then rebuilds the rows.
                        _hltreeItem.Parent.Children.Remove(_hltreeItem);
                    }
                }

                if (_nodeToSelect != null)
                {
                    m_treeList.FocusedNode = _nodeToSelect;
                    _nodeToSelect.Selected = true;
                }
                RefreshTreeData();
            }
        }

        /// <summary>
        /// Maps each selected node to its HListTreeItem and expands the node as a side effect. With
        /// nothing selected it returns the bound root, so the actions above then target the
        /// synthetic root.
        /// </summary>
        private List<HListTreeItem> getSelectedTreeItems()
        {
            List<HListTreeItem> _hltreeItems = new List<HListTreeItem>();
            if (m_treeList.Selection.Count > 0)
            {
                foreach (var _selectedRow in m_treeList.Selection)
                {
                    if (_selectedRow is TreeListNode)
                    {
                        var _node = _selectedRow as TreeListNode;
                        _node.Expanded = true;
                        var _hltreeItem = m_treeList.GetDataRecordByNode(_node) as HListTreeItem;
                        _hltreeItems.Add(_hltreeItem);
                    }
                }
            }
            else
            {
                _hltreeItems.Add(m_treeList.DataSource as HListTreeItem);
            }
            return _hltreeItems;
        }

        private void m_pictureImage_MouseHover(object sender, EventArgs e)
        {
            // Keeps the enlarged picture anchored to the control's right edge. For example, on a
            // control 587 wide, X = 587 - 87 - 200 = 300, and an 87x87 picture grows to 287x287.
            m_pictureImage.Location = new Point(this.Size.Width - INITIALIMAGESIZE - ADDITIONALIMAGERESIZE, 0);
            m_pictureImage.Size = new Size(m_pictureImage.Size.Width + ADDITIONALIMAGERESIZE, m_pictureImage.Size.Height + ADDITIONALIMAGERESIZE);
        }

        private void m_pictureImage_MouseLeave(object sender, EventArgs e)
        {
            // Back to an 87x87 square against the right edge, for example X = 500 on a control 587
            // wide.
            m_pictureImage.Location = new Point(this.Size.Width - INITIALIMAGESIZE, 0);
            m_pictureImage.Size = new Size(INITIALIMAGESIZE, INITIALIMAGESIZE);
        }


        /// <summary>
        /// Loads an image from disk, saves it to the node and displays it in the picturebox
        /// </summary>
        private void cmdChangeImage_Click(object sender, EventArgs e)
        {
            // One chosen file applies to every selected item. Existing blob pointers are cleared
            // before the MIME type is checked, so picking a non-image file still empties them.
            var _dialog = new OpenFileDialog();
            _dialog.Filter = "Image Files (*.jpg, *jpeg, *.png, *.gif)|*.jpg;*.jpeg;*.png;*.gif" + "|" + "JPEG Files (*.jpg, *.jpeg)|*.jpg;*.jpeg" + "|" + "PNG Files (*.png)|*.png" + "|" + "GIF Files (*.gif)|*.gif";
            if (_dialog.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(_dialog.FileName) && File.Exists(_dialog.FileName))
            {
                BlobManager _blobManager = MobileCoreController.GetInstance().BlobManager;
                BlobPointer _pointerToFile = null;
                foreach (HListTreeItem _hltreeItem in getSelectedTreeItems())
                {
                    ListValue _listValue = _hltreeItem.ListValue;
                    if (_listValue != null)
                    {
                        // First, clear out all existing Blob Pointers on the object.
                        _listValue.BlobPointers.Clear();

                        // Second, create a Blob Pointer for this file
                        MIMETypes _mimeType = MIMETypeHelper.ExtensionToMIMEType(Path.GetExtension(_dialog.FileName));
                        if (MIMETypeHelper.IsImageMIMEType(_mimeType))
                        {
                            _pointerToFile = new BlobPointer(_mimeType);
                            _pointerToFile.OriginalMediaReference.FileLocation = _dialog.FileName;
                            _blobManager.PrepBlob(_pointerToFile, true);

                            _listValue.BlobPointers.Add(_pointerToFile);
                            // ImageGuid is what loadImage later uses to find the stored image.
                            _listValue.ImageGuid = _pointerToFile.FileBlobGuid;
                            DirtyBit = true;
                            AddUnsavedListValue(_listValue);
                        }
                        else
                        {
                            MessageBox.Show(this, "Please select an image file.", "Image File Required", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                }
                // The preview is read from the chosen file's disk path rather than from the blob
                // store.
                if(_pointerToFile != null)
                {
                    m_pictureImage.LoadAsync(_pointerToFile.OriginalMediaReference.FileLocation);
                    m_pictureImage.Visible = true;
                }                
            }            
        }
        private void m_treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {            
            // Refreshes the move buttons and shows the image of the newly focused value. A node
            // without an HListTreeItem record instead re-arms and repeats first-node selection.
            setMoveButtons();

            HListTreeItem _hltreeItem = this.m_treeList.GetDataRecordByNode(e.Node) as HListTreeItem;
            if (_hltreeItem != null)
            {
                cmdChangeImage.Enabled = true;
                // loadImage returns the same instance it was given, so this assignment keeps the
                // item's value.
                _hltreeItem.ListValue = loadImage(_hltreeItem.ListValue);
            }
            else
            {
                m_bFirstLoad = true;
                SelectFirstNode();
            }            
        }

        private void setMoveButtons()
        {
            // The buttons reflect only the last node in the selection, and an empty selection
            // leaves them unchanged. Up needs a previous sibling and Down a next sibling.
            foreach (TreeListNode _tlNode in m_treeList.Selection)
            {
                if (_tlNode.NextNode != null)
                {
                    cmdMoveDown.Enabled = true;
                }
                else
                {
                    cmdMoveDown.Enabled = false;
                }

                if (_tlNode.PrevNode != null)
                {
                    cmdMoveUp.Enabled = true;
                }
                else
                {
                    cmdMoveUp.Enabled = false;
                }
            }
        }

        private ListValue loadImage(ListValue _listValue)
        {
            ListValue _loadedListValue = _listValue;
            if (_loadedListValue != null)
            {
                // With an ImageGuid, the first active blob pointer is used. If the value has no
                // pointers, for example just after loading from the database, a PNG pointer to the
                // stored blob is built instead. The drawing thumbnail is loaded as a file path,
                // and the picture is hidden on failure or when there is no image.
                if (!GuidHelper.IsNullOrEmpty(_listValue.ImageGuid))
                {
                    BlobPointer _blobPointer = null;

                    if (_listValue.BlobPointers.Count == 0)
                    {
                        _blobPointer = new BlobPointer(MIMETypes.PNG);
                        _blobPointer.FileBlobGuid = _listValue.ImageGuid.Value;
                    }
                    else
                    {
                        _blobPointer = _listValue.BlobPointers.GetFirstActiveValue();
                    }
                    
                    m_pictureImage.Visible = true;
                    if (m_BlobManager.LoadBlob(_blobPointer, ImageStoreFileType.DrawingThumbnail, MediaReferenceType.Path))
                    {
                        m_pictureImage.LoadAsync(_blobPointer.DrawingMediaReference.FileLocation);
                    }
                    else
                    {
                        m_pictureImage.Visible = false;
                    }
                }
                else
                {
                    m_pictureImage.Visible = false;
                    return _listValue;
                }
            }
            return _loadedListValue;
        }

        private void cmdMoveUp_Click(object sender, EventArgs e)
        {
            
            if (m_treeList.Selection.Count > 0)
            {
                DirtyBit = true;
                // Swaps sequence numbers with the previous sibling; Move Down does the same with
                // the next sibling.
                swapSequence(m_treeList.Selection[0],m_treeList.Selection[0].PrevNode);
            }
            setMoveButtons();
        }

        private void cmdMoveDown_Click(object sender, EventArgs e)
        {
            if (m_treeList.Selection.Count > 0)
            {
                DirtyBit = true;
                swapSequence(m_treeList.Selection[0], m_treeList.Selection[0].NextNode);
            }
            setMoveButtons();
        }

        private void swapSequence(TreeListNode _first, TreeListNode _second)
        {
            // Both nodes must map to HListTreeItem records. PrevNode and NextNode are siblings, so
            // one ReorderChildren on the shared parent is enough.
            HListTreeItem _hltreeItemFirst = m_treeList.GetDataRecordByNode(_first) as HListTreeItem;
            HListTreeItem _hltreeItemSecond = m_treeList.GetDataRecordByNode(_second) as HListTreeItem;

            // Exchanges the two sequence numbers; for example, 2 and 3 become 3 and 2. Both values
            // are then queued.
            int sequence = _hltreeItemSecond.ListValue.SequenceNumber;
            _hltreeItemSecond.ListValue.SequenceNumber = _hltreeItemFirst.ListValue.SequenceNumber;
            _hltreeItemFirst.ListValue.SequenceNumber = sequence;

            _hltreeItemFirst.Parent.ReorderChildren();

            AddUnsavedListValue(_hltreeItemFirst.ListValue);
            AddUnsavedListValue(_hltreeItemSecond.ListValue);

            RefreshTreeData();
        }

        private void cmdExpandAll_Click(object sender, EventArgs e)
        {
            
            // The first click sets the flag, relabels the button and starts a recursive expand. A
            // second click during that run clears the flag and restores the label. If a run
            // finishes on its own the flag stays true, so the next click only resets the label.
            m_cancelExpand = !m_cancelExpand;
            if(!m_cancelExpand)
            {
                CancelExpand();
            }
            else
            {
                cmdExpandAll.Text = "Cancel Expand";
            }

            if (m_cancelExpand)
            {
                Expand(m_treeList.Nodes);                   
            }
        }

        public void CancelExpand()
        {
            cmdExpandAll.Text = "Expand All";
        }

        private void Expand(TreeListNodes _nodes)
        {
            foreach (TreeListNode _node in _nodes)
            {
                // Pumping messages lets the UI repaint and the button receive a cancel click
                // between nodes.
                System.Windows.Forms.Application.DoEvents();
                // After a cancel, the remaining nodes in the current loop are set to collapsed and
                // are not descended into.
                _node.Expanded = m_cancelExpand;
                if (m_cancelExpand)
                {
                    Expand(_node.Nodes);
                }
            }
        }

        private void cmdCollapseAll_Click(object sender, EventArgs e)
        {
            // Also clears the flag and label, so the next Expand All click starts a new pass.
            m_treeList.CollapseAll();
            m_cancelExpand = false;
            cmdExpandAll.Text = "Expand All";
        }

        private void m_treeList_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Any cell edit marks the control dirty, though the edited value is not queued here.
            DirtyBit = true;
        }

        public static void RefreshList()
        {
            
        }

        private void m_treeList_NodesReloaded(object sender, EventArgs e)
        {
            // Puts focus on the first row after a load or rebind until a first selection has
            // succeeded.
            if (m_bFirstLoad)
            {
                SelectFirstNode();
            }
        }
    }
}
