/*
 * Extends a Telerik RadTreeView with owner-drawn nodes, a visibility filter, text and Guid
 * searches, and a thin or full node height mode that is stored per application name. The
 * constructor hooks DrawNode, so every AbstractNode paints itself through RenderNode using the
 * current showFullNodeMode. setFilter and AddSpecificObjectToFilter only record rules; nothing
 * changes on screen until applyFilter walks the tree and sets each node's Visible flag. The mode
 * setters change ItemHeight and, when ApplicationName is set, write the choice through
 * RegistryHelper; RestoreNodeModeFromRegistry reads it back. OnDoubleClick records the time of a
 * double click, and OnNodeExpandedChanging can use it to veto an expand or collapse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Interfaces;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.Managers;
using Telerik.WinControls.UI;

namespace NorreRex.UI.InterfaceLayer.Trees
{
    public class AbstractTree : RadTreeView
    {
        /// <summary>
        /// Value name under which SaveNodeModeToRegistry writes "1" for full mode and "0" for thin
        /// mode.
        /// </summary>
        private const string NODE_REG_VAL_NAME = "ThickTreeNodes";
        /// <summary>
        /// These are static, so changing them affects every tree the next time setToFullNode or
        /// setToThinNode runs.
        /// </summary>
        public static int FullNodeHeight = 50;
        public static int ThinNodeHeight = 25;
        protected RadContextMenu contextMenu;
        private EventHandler _nodeChanged;
        /// <summary>
        /// Only stored and returned by the accessors below; nothing in this class invokes it.
        /// </summary>
        protected NodeManager.InternalObjectChangedDelegate ObjectChangedDelegate;

        /// <summary>
        /// Maps an exact node type to whether it is shown; CheckFilters reads it only while
        /// FilterNodeTypes is true.
        /// </summary>
        private Dictionary<Type, bool> mFilters;

        /// <summary>
        /// Set to true by setFilter. Once true, any node type without an entry in mFilters is
        /// hidden.
        /// </summary>
        public bool FilterNodeTypes;

        /// <summary>
        /// When false, applyFilter hides every node whose active flag is false, whatever the other
        /// filters say.
        /// </summary>
        public bool showInactive;

        public event EventHandler NodeChanged
        {
            add
            {
                // The loop retries until no other thread has replaced _nodeChanged between the
                // read and the swap, so a concurrent subscription is never lost.
                EventHandler handler = _nodeChanged;
                EventHandler expected;
                do
                {
                    expected = handler;
                    EventHandler desired = (System.EventHandler) System.Delegate.Combine(expected, value);
                    // have to use a compare-and-swap because the above += operation isn't thread-safe
                    // (and can't be made thread-safe because Delegate isn't immutable)
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref _nodeChanged, desired, expected);
                } while (handler != expected);
            }
            remove
            {
                // Same retry loop as add, with Delegate.Remove; removing a handler that was never
                // added leaves the list unchanged.
                EventHandler handler = _nodeChanged;
                EventHandler expected;
                do
                {
                    expected = handler;
                    EventHandler desired = (EventHandler) System.Delegate.Remove(expected, value);
                    // have to use a compare-and-swap because the above -= operation isn't thread-safe
                    // (and can't be made thread-safe because Delegate isn't immutable)
                    handler = System.Threading.Interlocked.CompareExchange(
                        ref _nodeChanged, desired, expected);
                } while (handler != expected);
            }
        }

        public bool isTarget { get; set; }

        public bool CollapseOnDoubleClick { get; set; }

        // Determines if the ghost objects should be visible
        public bool ghostForChildren { get; set; }

        /// <summary>
        /// name of this application
        /// </summary>
        public string ApplicationName { get; set; }

        public bool showFullNodeMode = true;

        /// <summary>
        /// Starts five seconds in the past, so the first expand after construction is never inside
        /// the one-second double-click window.
        /// </summary>
        private DateTime m_dtLastDoubleClick = DateTime.Now.Subtract(TimeSpan.FromSeconds(5));

        public AbstractTree()
        {
            CollapseOnDoubleClick = true;
            // InitializeComponent sets ItemHeight to 50; the next lines replace it with the value
            // from Constants.Trees rather than the static FullNodeHeight field.
            InitializeComponent();

            DrawNode += DrawNodes;
            ItemHeight = NorreRex.UI.Constants.Trees.FullNodeHeight;
            // mFilters must exist before setFilter or CheckFilters run; otherwise those calls
            // would fail on a null dictionary.
            clearFilters();
            ghostForChildren = false;
            // Required for SelectedNodes property, even though we are not using default Selection.
            // Otherwise, lots of code has to be re-written.
            UseDefaultSelection = true;
        }

        public override String ThemeClassName
        {
            get
            {
                // Returns the base RadTreeView type name, so this derived control uses the same
                // theme as a plain RadTreeView.
                return typeof (RadTreeView).FullName;
            }
        }

        #region Node Objects

        private BiomeDictionary<IBiomeObject> _specificObjectFilters;
        public bool FilterSpecificObjects;

        /// <summary>
        /// Created lazily on first access, so AddSpecificObjectToFilter and CheckFilters never see
        /// null. CheckFilters looks entries up by the object's Guid.
        /// </summary>
        private BiomeDictionary<IBiomeObject> SpecificObjectFilters
        {
            get
            {
                _specificObjectFilters = _specificObjectFilters ?? new BiomeDictionary<IBiomeObject>();
                return _specificObjectFilters;
            }
            set
            {
                _specificObjectFilters = value;
            }
        }

        #endregion

       
        public virtual void SetObjectChangedDelegate(NodeManager.InternalObjectChangedDelegate _changedDelegate)
        {
            ObjectChangedDelegate = _changedDelegate;
        }

        public virtual NodeManager.InternalObjectChangedDelegate GetObjectChangedDelegate()
        {
            return ObjectChangedDelegate;
        }


        /// <summary>
        /// Empties the type map but leaves FilterNodeTypes unchanged. If that flag is still true,
        /// the next applyFilter hides every active node, because no type is listed.
        /// </summary>
        public void clearFilters()
        {
            mFilters = new Dictionary<Type, bool>();

        }

        /// <summary>
        /// Adds or overwrites the entry for the exact runtime type; subclasses need entries of
        /// their own.
        /// </summary>
        public void setFilter(Type type, bool filter)
        {
            FilterNodeTypes = true;
            if (mFilters.ContainsKey(type))
            {
                mFilters[type] = filter;
                return;
            }
            mFilters.Add(type, filter);
        }

        /// <summary>
        /// Add a specific object to filter when rendering.  Useful for removing branches that relate to a certain IBiomeObject.
        /// </summary>
        /// <param name="_normelorObject"></param>
        public void AddSpecificObjectToFilter(IBiomeObject _normelorObject)
        {
            // Also turns on FilterSpecificObjects, so the next applyFilter hides the node for this
            // object.
            FilterSpecificObjects = true;
            SpecificObjectFilters.Add(_normelorObject);            
        }

        /// <summary>
        /// The type check runs second and overwrites the result. Example: FilterNodeTypes is true,
        /// the node's Guid is in SpecificObjectFilters, and its type maps to true, so the node is
        /// still shown.
        /// </summary>
        private bool CheckFilters(AbstractNode _abstractNode) 
        {
            var _show = true;
            if (FilterSpecificObjects && _abstractNode is IInternalObject)
            {
                var _internalObjectNode = _abstractNode as IInternalObject;
                if (SpecificObjectFilters.ContainsKey(_internalObjectNode.InternalObject.Guid))
                {
                    _show = false;
                }
            }
            if (FilterNodeTypes)
            {
                Type type = _abstractNode.GetType();
                if (mFilters.ContainsKey(type))
                {
                    _show = mFilters[type];
                }
                else
                {
                    _show = false;
                }
            }
            return _show;
        }

        private void DrawNodes(object sender, DrawTreeViewNodeEventArgs e)
        {
            // Every node is painted by its own RenderNode; the tree does no drawing itself.
            var node = e.Node as AbstractNode;

            node.RenderNode(showFullNodeMode, true, e);
        }

        public void ResetToolTips()
        {
            ResetToolTips(Nodes);
        }

        /// <summary>
        /// Recursion stops at any node that is not an AbstractNode, so its subtree keeps its old
        /// tooltips.
        /// </summary>
        private void ResetToolTips(RadTreeNodeCollection parent)
        {
            foreach (RadTreeNode node in parent)
            {
                var absNode = node as AbstractNode;
                if (absNode != null)
                {
                    absNode.setToolTip();
                    ResetToolTips(absNode.Nodes);
                }
            }
        }

        /// <summary>
        /// BeginUpdate and EndUpdate bracket the walk, so the control repaints once instead of once
        /// per Visible change.
        /// </summary>
        public void applyFilter()
        {
            BeginUpdate();
            applyFilter(Nodes);
            EndUpdate();
        }

        /// <summary>
        /// Returns whether something in this collection remains visible. A node that passes
        /// CheckFilters sets the flag to true, a hidden inactive node sets it to false, and a node
        /// hidden by filters without ghosting leaves it as it was.
        /// </summary>
        private bool applyFilter(RadTreeNodeCollection nodes)
        {
            var show = false;

            foreach (var node in nodes)
            {
                var aNode = node as AbstractNode;
                if (aNode == null) continue;
                if (!aNode.active && !showInactive)
                {
                    aNode.Visible = false;
                    show = false;
                }
                else
                {
                    // A shown node has its children filtered separately; a child hidden by filters
                    // does not hide its parent.
                    if (CheckFilters(aNode))
                    {
                        //if the node is to be shown (doesn't need to be filtered)
                        aNode.Visible = true;
                        applyFilter(aNode.Nodes);
                        show = true;
                    }
                    else
                    {
                        // With ghosting on, a filtered-out node stays visible, marked isGhost, if
                        // its subtree has something visible. The method then returns at once with
                        // that result.
                        if (ghostForChildren)
                        {
                            //if the node does NOT need to be filtered by show ghost nodes are true show the node
                            show = applyFilter(aNode.Nodes);
                            aNode.Visible = show;
                            aNode.isGhost = show;
                            return show;
                        }
                        else
                        {
                            //else, just hide the node
                            aNode.Visible = false;
                        }
                    }
                }
            }
            return show;
        }

        /// <summary>
        /// Sets ItemHeight from the static ThinNodeHeight and saves the new mode only when
        /// ApplicationName is non-empty.
        /// </summary>
        public void setToThinNode()
        {
            showFullNodeMode = false;
            this.ItemHeight = ThinNodeHeight;

            if (!String.IsNullOrEmpty(ApplicationName))
                SaveNodeModeToRegistry(ApplicationName);
        }

        public void setToFullNode()
        {
            showFullNodeMode = true;
            this.ItemHeight = FullNodeHeight;

            if (!String.IsNullOrEmpty(ApplicationName))
                SaveNodeModeToRegistry(ApplicationName);
        }

        public void SaveNodeModeToRegistry()
        {
            SaveNodeModeToRegistry(ApplicationName);
        }

        /// <summary>
        /// Registry failures are logged through TraceFileHelper and swallowed, so a failed save
        /// never affects the mode already shown.
        /// </summary>
        public void SaveNodeModeToRegistry(string appName)
        {
            try
            {
                if (showFullNodeMode)
                    RegistryHelper.Save(appName, NODE_REG_VAL_NAME, "1");
                else
                    RegistryHelper.Save(appName, NODE_REG_VAL_NAME, "0");
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }
        }

        public void RestoreNodeModeFromRegistry()
        {
            RestoreNodeModeFromRegistry(ApplicationName);
        }

        public void RestoreNodeModeFromRegistry(string appName)
        {
            try
            {
                // If the load or the cast throws, the exception is logged and the current mode
                // stays unchanged.
                var _value = (string)RegistryHelper.Load(appName, NODE_REG_VAL_NAME);
                // Only the exact string "0" selects thin mode; a missing, empty, "1" or any other
                // value gives full mode. Both setters save again under ApplicationName, not
                // appName.
                if (!String.IsNullOrEmpty(_value) && _value == "0")
                    setToThinNode();
                else
                    setToFullNode();
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }
        }

        public bool toggleNodeStyle()
        {
            if (showFullNodeMode)
                setToThinNode();
            else
                setToFullNode();

            // The value is the new mode: true means full height, false means thin.
            return showFullNodeMode;
        }

        public void collapseSelected()
        {
            foreach (RadTreeNode node in SelectedNodes)
            {
                node.Collapse();
            }
        }

        public void expandSelected()
        {
            foreach (RadTreeNode node in SelectedNodes)
            {
                node.ExpandAll();
            }
        }

        /// <summary>
        /// The root nodes themselves stay as they are; only their descendants are collapsed.
        /// </summary>
        public virtual void collapseToBase()
        {
            foreach (RadTreeNode node in Nodes)
            {
                collapseNodes(node.Nodes);
            }
        }

        protected static void collapseNodes(RadTreeNodeCollection nodes)
        {
            foreach (RadTreeNode item in nodes)
            {
                // Children are collapsed before their parent, so nodes deep in the tree are folded
                // too, not just hidden under a collapsed ancestor.
                collapseNodes(item.Nodes);
                item.Collapse();
            }
        }

        /// <summary>
        /// Default refuses every drop; subclasses override it to accept drops.
        /// </summary>
        public virtual bool isValidDrop(RadTreeViewDragCancelEventArgs e)
        {
            return (false);
        }

        public AbstractNode SearchNodes(string searchText)
        {
            return SearchNodes(searchText, Nodes);
        }

        /// <summary>
        /// Depth-first and pre-order: a parent is tested before its children, and the first match
        /// ends the whole walk. Non-AbstractNode nodes are not tested, but their children still
        /// are.
        /// </summary>
        private static AbstractNode SearchNodes(string _searchText, IEnumerable<RadTreeNode> _nodes)
        {
            foreach (var node in _nodes)
            {
                var aNode = node as AbstractNode;
                if (aNode != null && aNode.SearchNode(_searchText))
                    return aNode;

                var cNode = SearchNodes(_searchText, node.Nodes);
                if (cNode != null)
                    return cNode;
            }
            return null;
        }

        public AIFAbstractNode SearchNodes(Guid _guid)
        {
            return SearchNodes(_guid, Nodes);
        }

        /// <summary>
        /// Same pre-order walk as the text search, comparing AIFAbstractNode.Guid; other node types
        /// are passed over but still searched below.
        /// </summary>
        private static AIFAbstractNode SearchNodes(Guid _guid, IEnumerable<RadTreeNode> _nodes)
        {
            foreach (var node in _nodes)
            {
                var aNode = node as AIFAbstractNode;
                if (aNode != null && aNode.Guid == _guid)
                    return aNode;

                var cNode = SearchNodes(_guid, node.Nodes);
                if (cNode != null)
                    return cNode;
            }
            return null;
        }

        /// <summary>
        /// Marks only the first match as selected and scrolls it into view; returns false and
        /// changes nothing when there is no match.
        /// </summary>
        public bool SearchSelect(string _text)
        {
            var searchResult = SearchNodes(_text);
            if (searchResult != null)
            {
                searchResult.Selected = true;
                BringIntoView(searchResult);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Case-insensitive substring match via ToLower, in pre-order. A null or empty text still
        /// walks the tree but adds nothing, so the result is empty. Example: "pump" matches "Main
        /// Pump".
        /// </summary>
        public List<AbstractNode> GetSearchListOfNodes(string _text)
        {
            var ListOfSearchNodes = new List<AbstractNode>();
            var ListOfSearchNodes2 = new List<AbstractNode>();

            foreach (AbstractNode node in Nodes)
            {
                if (!string.IsNullOrEmpty(_text))
                {
                    string node1text = node.Text.ToLower();
                    if (node1text.Contains(_text.ToLower()))
                    {
                        ListOfSearchNodes.Add(node);
                    }
                }
                foreach (AbstractNode childnode in node.Nodes)
                {
                    ListOfSearchNodes2 = GetSearchListOfNodes(_text, childnode);
                    foreach (AbstractNode searchnode in ListOfSearchNodes2)
                    {
                        ListOfSearchNodes.Add(searchnode);
                    }
                }
            }
            return ListOfSearchNodes;
        }

        /// <summary>
        /// Tests _node and its direct children, then recurses into each grandchild, which in turn
        /// tests itself and its own children, so each node in the subtree is tested once.
        /// </summary>
        public List<AbstractNode> GetSearchListOfNodes(string _text, AbstractNode _node)
        {
            var ListOfSearchNodes = new List<AbstractNode>();
            var ListOfSearchNodes2 = new List<AbstractNode>();

            if (!string.IsNullOrEmpty(_text))
            {
                string node1text = _node.Text.ToLower();
                if (node1text.Contains(_text.ToLower()))
                {
                    ListOfSearchNodes.Add(_node);
                }
            }
            foreach (AbstractNode childnode in _node.Nodes)
            {
                if (!string.IsNullOrEmpty(_text))
                {
                    string node1text = childnode.Text.ToLower();
                    if (node1text.Contains(_text.ToLower()))
                    {
                        ListOfSearchNodes.Add(childnode);
                    }
                }
                foreach (AbstractNode node in childnode.Nodes)
                {
                    ListOfSearchNodes2 = GetSearchListOfNodes(_text, node);
                    foreach (AbstractNode searchnode in ListOfSearchNodes2)
                    {
                        ListOfSearchNodes.Add(searchnode);
                    }
                }
            }
            return ListOfSearchNodes;
        }

        /// <summary>
        /// Same walk as GetSearchListOfNodes but collects Text values. Two nodes with the same text
        /// give two equal entries.
        /// </summary>
        public List<string> GetSearchListOfNodeNames(string _text)
        {
            var ListOfSearchNodes = new List<string>();
            var ListOfSearchNodes2 = new List<string>();

            foreach (AbstractNode node in Nodes)
            {
                if (!string.IsNullOrEmpty(_text))
                {
                    string node1text = node.Text.ToLower();
                    if (node1text.Contains(_text.ToLower()))
                    {
                        ListOfSearchNodes.Add(node.Text);
                    }
                }
                foreach (AbstractNode childnode in node.Nodes)
                {
                    ListOfSearchNodes2 = GetSearchListOfNodeNames(_text, childnode);
                    foreach (string searchnodename in ListOfSearchNodes2)
                    {
                        ListOfSearchNodes.Add(searchnodename);
                    }
                }
            }
            return ListOfSearchNodes;
        }

        /// <summary>
        /// Tests the children of _node, not _node itself, then recurses into each grandchild.
        /// </summary>
        public List<string> GetSearchListOfNodeNames(string _text, AbstractNode _node)
        {
            var ListOfSearchNodes = new List<string>();
            var ListOfSearchNodes2 = new List<string>();

            foreach (AbstractNode node in _node.Nodes)
            {
                if (!string.IsNullOrEmpty(_text))
                {
                    string node1text = node.Text.ToLower();
                    if (node1text.Contains(_text.ToLower()))
                    {
                        ListOfSearchNodes.Add(node.Text);
                    }
                }
                foreach (AbstractNode childnode in node.Nodes)
                {
                    ListOfSearchNodes2 = GetSearchListOfNodeNames(_text, childnode);
                    foreach (string searchnode in ListOfSearchNodes2)
                    {
                        ListOfSearchNodes.Add(searchnode);
                    }
                }
            }
            return ListOfSearchNodes;
        }

        private void AbstractTree_NodeMouseUp(object sender, RadTreeViewMouseEventArgs e)
        {
            var node = e.Node as AbstractNode;

            if (node != null)
            {
                // Converts the mouse point to node-local coordinates as (X − Bounds.X, Y −
                // Bounds.Y − ScrollPosition.Y). Example: click (120, 80), bounds (20, 50), scroll
                // 10 gives (100, 20).
                var p = new Point(e.OriginalEventArgs.X, e.OriginalEventArgs.Y);
                p.Offset(-node.Bounds.X, -node.Bounds.Y - ScrollPosition.Y);
                node.CheckForCheckBoxClick(p);        
            }
        }

        /// <summary>This function is ugly, but necessary</summary>
        public void OnNodeChanged(object sender, EventArgs eventArgs)
        {
            // Raises NodeChanged with the caller's sender and arguments; does nothing when no
            // handler is attached.
            if (_nodeChanged != null)
                _nodeChanged(sender, eventArgs);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // The time recorded here is read by OnNodeExpandedChanging.
            m_dtLastDoubleClick = DateTime.Now;
            base.OnDoubleClick(e);
        }

        protected override void OnNodeExpandedChanging(object sender, RadTreeViewCancelEventArgs e)
        {
            DateTime dtNow = DateTime.Now;
            TimeSpan ts = dtNow.Subtract(m_dtLastDoubleClick);
            // When CollapseOnDoubleClick is false, an expand or collapse within one second after a
            // double click is cancelled. Example: a change 300 ms after the double click is
            // cancelled; one at 1200 ms passes. A difference of zero or less also passes.
            if (!CollapseOnDoubleClick && ts.TotalMilliseconds > 0 && ts.TotalMilliseconds < 1000)
            {
                e.Cancel = true;

            }
            // The base handler still runs after a cancel, so listeners see e.Cancel set to true.
            base.OnNodeExpandedChanging(sender, e);
        }

        private void AbstractTree_NodeMouseDown(object sender, RadTreeViewMouseEventArgs e)
        {

        }

        private void AbstractTree_NodeExpandedChanged(object sender, RadTreeViewEventArgs e)
        {

        }

        #region Component Designer generated code

        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing is true and the container was created.
            if (disposing && null != this.components)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            // this
            //
            this.AccessibleName = "RadTreeView";
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.List;
            this.AllowDragDrop = true;
            this.AllowDragDropBetweenTreeViews = false;
            this.AllowDrop = true;
            this.AllowIncrementalSearch = true;
            this.AllowPlusMinusAnimation = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.DropFeedbackColor = System.Drawing.Color.FromArgb(((int)(0)), ((int)(192)), ((int)(0)));
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ItemHeight = 50;
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowLines = true;
            this.ThemeName = "ControlDefault";
            this.UseDefaultSelection = true;
            this.NodeExpandedChanged += new Telerik.WinControls.UI.RadTreeView.TreeViewEventHandler(this.AbstractTree_NodeExpandedChanged);
            this.NodeMouseDown += new Telerik.WinControls.UI.RadTreeView.TreeViewMouseEventHandler(this.AbstractTree_NodeMouseDown);
            this.NodeMouseUp += new Telerik.WinControls.UI.RadTreeView.TreeViewMouseEventHandler(this.AbstractTree_NodeMouseUp);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
