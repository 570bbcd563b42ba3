/*
 * Base class for the asset tree's custom-drawn nodes. Each node wraps an AbstractNamedObject and
 * reads and writes that object's name, description, guid, active flag and sequence number. The
 * object-taking constructor stores the object and sets the tag and tooltip. It also picks an
 * extender image from the node bounds, subscribes to child-collection changes and then calls the
 * subclass's SetNodeImages. Subclasses implement RenderNode by calling DrawThickNode or
 * DrawThinNode first, which set the static icon margins that DrawIcon then reads, and draw text
 * after that. Moves are checked with NodeMovableUp or NodeMovableDown and performed by MoveNode,
 * and adding child nodes triggers UpdateNode, which renumbers sequences and reports the change to
 * the owning AbstractTree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Biome.AIS.CDT.PresentationLayer.EventArgs;
using NorreRex.Interfaces;
using NorreRex.Interfaces.Actions;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Interfaces;
using NorreRex.UI.Enums;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer.Trees;
using NorreRex.UI.Managers;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Biome.AIS.CDT.PresentationLayer.Enums;

namespace NorreRex.UI.ControlLayer.TreeNodes.AssetTree
{
        public abstract class AIFAbstractNode : AbstractNode, IInternalObject
        {

                #region constants

                internal const int leftMargin = 40;

                #endregion

                #region Fields

                /// <summary>
                /// Static margins shared by every node. The last DrawThinNode or DrawThickNode call
                /// sets them and the static DrawIcon reads them, so an icon is positioned by
                /// whichever body was drawn most recently.
                /// </summary>
                private static int mImageXMargin;
                private static int mImageYMargin;
                private AbstractNamedObject m_internalAbstractNamedObject;
                /// <summary>
                /// Static, so NodeBounds reads and writes one rectangle shared by all nodes, not
                /// one per node.
                /// </summary>
                private static Rectangle mNodeBounds;
                private Color mNodeColor;
                private string m_bonIdentifier;
                #endregion

                #region Constructors

                /// <summary>
                /// Creates a node with no wrapped object. Only the text and the fallback
                /// BonIdentifier string are set, and none of the event wiring or image setup of the
                /// other constructor happens.
                /// </summary>
                protected AIFAbstractNode(string _text, string _bonId)
                    : base(_text)
                {
                        BonIdentifier = _bonId;
                }

                protected AIFAbstractNode(AbstractNamedObject _internalAbstractNamedObject, string text, string _bonId)
                        : base(text)
                {
                        // The object must be assigned before SetNodeImages runs below, because
                        // subclass overrides read it; ActionNode, for example, picks its icon from
                        // the wrapped action.
                        m_internalAbstractNamedObject = _internalAbstractNamedObject;
                        BonIdentifier = _bonId; 

                        // Tag holds the wrapped object's guid in string form.
                        Tag = m_internalAbstractNamedObject.Guid.ToString();
                        ToolTipText = m_internalAbstractNamedObject.Name;

                        if (base.Text == null)
                        {
                                base.Text = m_internalAbstractNamedObject.Name;
                        }

                        // Runs against the bounds the node has at construction time.
                        SetNodeSelectableArea();

                        Nodes.CollectionChanged += Nodes_CollectionChanged;
                        NodeActivated += AbstractNode_NodeActivated;

                        // This virtual call is made from the base constructor, so the subclass
                        // override runs before the subclass constructor body.
                        SetNodeImages();
                }

                #endregion


                #region abtract methods
                public abstract Biome.AIS.CDT.PresentationLayer.Enums.NodeTypeEnum NodeType { get; }
                public abstract void SetNodeImages();
                public abstract void RenderNode(bool showFullNodeMode, DrawTreeViewNodeEventArgs e);
                #endregion


                #region Properties

                public string StepNumberString { get; set; }

                /// <summary>
                /// Adapter for the base class's three-argument RenderNode. The second flag is
                /// ignored and drawing goes to the subclass's two-argument overload.
                /// </summary>
                internal override void RenderNode(bool _showFullNodeMode, bool _p, DrawTreeViewNodeEventArgs _e)
                {
                        RenderNode(_showFullNodeMode, _e);
                }

                /// <summary>
                /// Offset at which DrawThinNode draws the thin body image. Subclasses may override
                /// it, together with ThinNodeArrowPosition, to shift the thin layout.
                /// </summary>
                protected virtual Point ThinNodeStartPosition
                {
                        get { return new Point(4, 0); }
                }

                protected virtual int ThinNodeArrowPosition
                {
                        get { return 22; }
                }

                /// <summary>
                /// BonId is the IBonIdentified property if that's the object, otherwise it uses the string field
                /// </summary>
                public string BonIdentifier
                {
                    // When the wrapped object implements IBonIdentified, its identifier wins and
                    // the value given to the setter is not returned. Otherwise the stored string
                    // is returned.
                    get
                    {
                        if (m_internalAbstractNamedObject is IBonIdentified)
                            return ((IBonIdentified)m_internalAbstractNamedObject).BonIdentifier;
                        else
                            return m_bonIdentifier;
                    }
                    protected set { m_bonIdentifier = value; }
                }

                /// <summary>
                /// Returns the chain from the topmost AIFAbstractNode down to this node. This node
                /// is pushed first and each parent after it, so popping yields the root first. For
                /// Client &gt; Inspection &gt; Action, calling this on Action pops Client,
                /// Inspection, Action.
                /// </summary>
                public System.Collections.Generic.Stack<AIFAbstractNode> GetPathStack()
                {
                        Stack<AIFAbstractNode> returnStack = new Stack<AIFAbstractNode>();
                        AIFAbstractNode node = this;
                        while(node != null)
                        {
                                returnStack.Push(node);
                                // Each step goes through ParentNode, which casts Parent to
                                // AIFAbstractNode.
                                node = node.ParentNode;
                        }
                        return returnStack;
                }


                /// <summary>
                /// Gets the object-changed delegate only when the node sits in an AbstractTree;
                /// otherwise null is passed. It hands the delegate and this node to
                /// NodeManager.UpdateSequenceNumbers, then reports this node's own object through
                /// OnSequenceNumberChanged. The action argument is not used here.
                /// </summary>
                public  virtual void UpdateNode(NotifyCollectionChangedAction _action)
                {
                        NodeManager.InternalObjectChangedDelegate objectChangedDelegate = null;
                        if (TreeView is AbstractTree)
                                objectChangedDelegate = ((AbstractTree) TreeView).GetObjectChangedDelegate();

                        NodeManager.UpdateSequenceNumbers(this, objectChangedDelegate);
                        OnSequenceNumberChanged();
                }

                /// <summary>
                /// Setting the name writes it to the wrapped object and mirrors it into the base
                /// name, the tooltip and the base text.
                /// </summary>
                public virtual string Name
                {
                        get
                        {
                                return m_internalAbstractNamedObject.Name;
                        }
                        set
                        {
                                m_internalAbstractNamedObject.Name = value;
                                base.Name = value;
                                ToolTipText = value;  
                                base.Text = value;
                        }
                }

                /// <summary>
                /// Text always reads the wrapped object's name and the setter discards the value,
                /// so the displayed text changes only through Name or through the object itself.
                /// </summary>
                public override string Text
                {
                        get
                        {
                                return m_internalAbstractNamedObject.Name; 
                        }
                        set
                        {
                        }
                }

                public string Description
                {
                        get
                        {
                                return m_internalAbstractNamedObject.Description;
                        }
                        set
                        {
                                m_internalAbstractNamedObject.Description = value;
                                // After this setter the tooltip shows the description, replacing
                                // the name the constructor put there.
                                ToolTipText = value;
                        }
                }

                public Guid Guid
                {
                        get
                        {
                                return m_internalAbstractNamedObject.Guid;
                        }
                }


                /// <summary>
                /// Fallback store used when the wrapped object is not an ISequenceObject. The
                /// setter writes it in both cases.
                /// </summary>
                private int m_sequenceNumber;

                public virtual int SequenceNumber
                {
                        get
                        {
                                if( InternalAbstractNamedObject is ISequenceObject)
                                {
                                        return (InternalAbstractNamedObject as ISequenceObject).SequenceNumber;
                                }
                                else
                                {
                                        return m_sequenceNumber;
                                }
                        }
                        set
                        {
                                // For sequence objects the change is reported only when the new
                                // value differs from the stored one. With 3 stored, setting 3
                                // invokes nothing, while setting 4 calls OnSequenceNumberChanged
                                // and then stores 4.
                                if (InternalAbstractNamedObject is ISequenceObject)
                                {
                                        ISequenceObject seqObj = InternalAbstractNamedObject as ISequenceObject;
                                        if (value != seqObj.SequenceNumber)
                                        {
                                                OnSequenceNumberChanged();
                                        }

                                        seqObj.SequenceNumber = value;
                                }

                                m_sequenceNumber = value;
                        }
                }

                public AbstractNamedObject InternalAbstractNamedObject
                {
                        get
                        {
                                return m_internalAbstractNamedObject;
                        }
                        set
                        {
                                m_internalAbstractNamedObject = value;
                        }
                }

                /// <summary>
                /// Same field as InternalAbstractNamedObject, exposed through IInternalObject. The
                /// setter uses an as-cast, so a value that is not an AbstractNamedObject leaves the
                /// node with no object.
                /// </summary>
                public IBiomeObject InternalObject
                {
                        get
                        {
                                return m_internalAbstractNamedObject;
                        }
                        set
                        {
                                m_internalAbstractNamedObject = value as AbstractNamedObject;
                        }
                }

                /// <summary>
                /// Hides the base Visible but only forwards to it. GetPreviousActiveNode and
                /// GetNextActiveNode read it to skip hidden siblings.
                /// </summary>
                public new bool Visible
                {
                    get { return base.Visible; }
                    set { base.Visible = value; }
                }

                public AIFAbstractNode ParentNode
                {
                        get
                        {
                                return (AIFAbstractNode)Parent;
                        }
                }

                /// <summary>
                /// IsActive and Active both map to the wrapped object's Active flag. Active is
                /// declared with new, so it applies only when the node is referenced as
                /// AIFAbstractNode or a subclass.
                /// </summary>
                public bool IsActive
                {
                        get
                        {
                                return InternalAbstractNamedObject.Active;
                        }
                        set
                        {
                                InternalAbstractNamedObject.Active = value;
                        }
                }

                public new bool Active
                {
                        get
                        {
                                return InternalAbstractNamedObject.Active;
                        }
                        set
                        {
                                InternalAbstractNamedObject.Active = value;
                        }
                }

                /// <summary>
                /// Number shown by drawOrderNumberLarge and drawOrderNumberSmall; 3 is drawn as "3
                /// - ".
                /// </summary>
                public int OrderNumber { get; set; }

                public Rectangle NodeBounds
                {
                        get
                        {
                                return mNodeBounds;
                        }
                        set
                        {
                                mNodeBounds = value;
                        }
                }

                public Color NodeColor
                {
                        get
                        {
                                return mNodeColor;
                        }
                        set
                        {
                                mNodeColor = value;
                        }
                }

                private bool mAllAncestorsActive;
                /// <summary>
                /// Recomputed on every read by walking up the tree, so a value stored through the
                /// cached field or the protected setter lasts only until the next read.
                /// </summary>
                public virtual bool AllAncestorsActive
                {
                        get
                        {
                                mAllAncestorsActive = CheckAncestorActiveStatus(this);
                                return mAllAncestorsActive;
                        }
                        protected set
                        {
                                mAllAncestorsActive = value;
                        }
                }

                /// <summary>
                /// The thick image is stored in the base NodeImage rather than in a field of its
                /// own.
                /// </summary>
                protected Image ThickNodeImage
                {
                        get
                        {
                                return NodeImage;
                        }
                        set
                        {
                                NodeImage = value;
                        }
                }

                protected Image GhostThickNodeImage { get; set; }

                protected Image ShortNodeImage { get; set; }

                protected Image ThickDisabledNodeImage { get; set; }

                protected Image ThinDisabledNodeImage { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Fires when the node is activated.
        /// </summary>
        protected event NodeActivatedEventHandler NodeActivated;

        void AbstractNode_NodeActivated(object sender, NodeActivatedEventArgs e)
        {

        }

        /// <summary>
        /// Raises NodeActivated with this node as the argument. The object-taking constructor
        /// subscribes an empty handler, so nodes built that way always have a listener.
        /// </summary>
        protected void OnNodeActivated()
        {
            if (NodeActivated != null)
            {
                // Raise the event.
                NodeActivated(this, new NodeActivatedEventArgs(this));
            }
        }

        /// <summary>
        /// Passes the wrapped object to the owning AbstractTree's object-changed delegate. Nothing
        /// happens when the tree is not an AbstractTree or has no delegate.
        /// </summary>
        protected void OnSequenceNumberChanged()
        {
                if(TreeView is AbstractTree && ((AbstractTree)TreeView).GetObjectChangedDelegate() != null)
                    ((AbstractTree) TreeView).GetObjectChangedDelegate()(InternalAbstractNamedObject);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Picks the far-side extender image from the node width, with wider nodes getting the
        /// shorter extender. A width of 300 gives nodeExtenderShort, 200 gives nodeExtenderMedium
        /// and 100 gives nodeExtenderLong.
        /// </summary>
        private void SetNodeSelectableArea()
        {
            if (Bounds.Width > 275)
            {
                FarImage = ImageLibrary.GetImage("nodeExtenderShort");
            }
            else if (Bounds.Width > 150 && Bounds.Width <= 274)
            {
                FarImage = ImageLibrary.GetImage("nodeExtenderMedium");
            }
            else if (Bounds.Width <= 149)
            {
                FarImage = ImageLibrary.GetImage("nodeExtenderLong");
            }
        }


        /// <summary>
        /// Walks up through the parents until an override returns a document type, and the base
        /// returns null at the top. InspectionTypeNode returns its own object and ClientNode
        /// returns null, so the search stops at either of those.
        /// </summary>
        public virtual IDocumentType GetParentDocumentType()
        {
            if (ParentNode != null)
            {
                return ParentNode.GetParentDocumentType();
            }

            return null;
        }

        /// <summary>
        /// Draw the name of the node, both used on the full and small node
        /// </summary>
        /// <param name="e">The Event Args of the node being painted.</param>
        public void DrawNodeName(DrawTreeViewNodeEventArgs e, Color textColor)
        {

            // An inactive node, or an active node with an inactive ancestor, ignores the passed
            // color and draws its name in near-white (250, 250, 250).
            if (IsActive)
            {
                if (!AllAncestorsActive)
                {
                    textColor = Color.FromArgb(250, 250, 250);
                }
            }
            else
            {
                textColor = Color.FromArgb(250, 250, 250);
            }


            int xValue = 71;
            int height;
            // Rows 50 pixels high get a 32-pixel text box with room for more lines; any other
            // height gets a single 15-pixel line.
            if (e.NodeBounds.Height == 50)
            {
                height = 32;
            }
            else // normal node
            {
                height = 15;
            }

            // The text box starts at a fixed x of 71 and is 420 wide regardless of NodeBounds.X.
            // LineLimit drops partly visible lines and EllipsisWord trims overflow at a word
            // boundary.
            var nodeTextBounds = new Rectangle(xValue, e.NodeBounds.Y + 5, 420, height);
            var nodeTextFont = new Font("Tahoma", 8, FontStyle.Bold);
            var nodeTextFormat = new StringFormat
            {
                Trimming = StringTrimming.EllipsisWord,
                FormatFlags = StringFormatFlags.LineLimit
            };
            var paintedText = TreeNodePaintHelper.GetPaintedNodeText(this);

            e.Graphics.DrawString(paintedText, nodeTextBounds, nodeTextFont, textColor, ContentAlignment.TopLeft, nodeTextFormat, Orientation.Horizontal);

        }

        /// <summary>
        /// Draw the order number large, only to be called on full Nodes
        /// </summary>
        /// <param name="e">The Event Args of the node being painted.</param>
        public void drawOrderNumberLarge(DrawTreeViewNodeEventArgs e, Color textColor)
        {
            string orderNumber = String.Format("{0} - ", OrderNumber);
            // The offset uses AbstractNode.leftMargin, named explicitly, not this class's
            // leftMargin constant. The 65 by 30 box holds the 22-point number.
            var stepTextBounds = new Rectangle((NorreRex.UI.ControlLayer.TreeNodes.AbstractNode.leftMargin + e.NodeBounds.X) + 31, e.NodeBounds.Y + 4, 65, 30);
            var stepTextFont = new Font("Tahoma", 22, FontStyle.Bold);

            e.Graphics.DrawString(orderNumber, stepTextBounds, stepTextFont, textColor, ContentAlignment.TopLeft, StringFormat.GenericDefault, Orientation.Horizontal);
        }

        /// <summary>
        /// Draw the order number small, only to be called on small nodes
        /// </summary>
        /// <param name="e">The Event Args of the node being painted.</param>
        public void drawOrderNumberSmall(DrawTreeViewNodeEventArgs e, Color textColor)
        {
            string orderNumber = String.Format("{0} - ", OrderNumber);
            // Same layout as the large version, shifted 10 pixels left and 2 pixels higher, with a
            // 40 by 16 box for the 10-point font.
            var stepTextBounds = new Rectangle((NorreRex.UI.ControlLayer.TreeNodes.AbstractNode.leftMargin - 10 + e.NodeBounds.X) + 31, e.NodeBounds.Y + 2, 40, 16);
            var stepTextFont = new Font("Tahoma", 10, FontStyle.Bold);

            e.Graphics.DrawString(orderNumber, stepTextBounds, stepTextFont, textColor, ContentAlignment.TopLeft, StringFormat.GenericDefault, Orientation.Horizontal);
        }

        /// <summary>
        /// Draw the graphics of the small node.
        /// </summary>
        /// <param name="e">The Event Args of the node being painted.</param>
        public void DrawThinNode(DrawTreeViewNodeEventArgs e)
        {
            try
            {
                // Both body-drawing methods hold DrawNodeLock, so they also serialize with each
                // other. The finally block releases the lock even if drawing throws.
                Monitor.Enter(DrawNodeLock);

                Point startDrawingAt;
                int arrowPosition = ThinNodeArrowPosition;

                startDrawingAt = ThinNodeStartPosition;

                // An active node whose ancestors are all active gets the normal thin image. An
                // active node under an inactive ancestor, or an inactive node that has a disabled
                // image, gets the disabled thin image.
                if (IsActive)
                {
                    if(AllAncestorsActive)
                    {
                        e.Graphics.DrawImage(startDrawingAt, ThinNodeImage, true);
                    }
                    else
                    {
                        e.Graphics.DrawImage(startDrawingAt, ThinDisabledNodeImage, true);
                    }
                }
                else
                {
                    if(ThinDisabledNodeImage != null)
                        e.Graphics.DrawImage(startDrawingAt, ThinDisabledNodeImage, true);
                }

                // The thin layout places the icon at (6, 4). These margins must be set before
                // DrawIcon is called for this node.
                mImageXMargin = 6;
                mImageYMargin = 4;

                // paint the arrow for the selected node
                if (Selected)
                {
                    // The arrow position comes from ThinNodeArrowPosition, which is 22 unless
                    // overridden; the thick layout uses 40.
                    TreeNodePaintHelper.DrawSelectionArrow(e, arrowPosition);
                }
            }
            finally
            {

                Monitor.Exit(DrawNodeLock);
            }
        }

        /// <summary>
        /// Draw the graphics of the full node.
        /// </summary>
        /// <param name="e">The Event Args of the node being painted.</param>
        public void DrawThickNode(DrawTreeViewNodeEventArgs e)
        {
            try
            {
                Monitor.Enter(DrawNodeLock);

                // The thick body always starts at the node origin (0, 0), unlike the overridable
                // thin start position.
                Point startDrawingAt = new Point(0, 0);

                // draw the base image
                if (IsActive)
                {
                    if (AllAncestorsActive)
                    {
                        e.Graphics.DrawImage(startDrawingAt, ThickNodeImage, true);
                    }
                    else
                    {
                        e.Graphics.DrawImage(startDrawingAt, ThickDisabledNodeImage, true);
                        }
                }
                else
                {
                    if(ThickDisabledNodeImage != null)
                        e.Graphics.DrawImage(startDrawingAt, ThickDisabledNodeImage, true);
                }

                // The thick layout places the icon at (7, 7) for the following DrawIcon call.
                mImageXMargin = 7;
                mImageYMargin = 7;

                int arrowXPosition = 40;
                // paint the arrow for the selected node
                if (Selected)
                {
                    TreeNodePaintHelper.DrawSelectionArrow(e, arrowXPosition);
                }

            }
            finally
            {
                Monitor.Exit(DrawNodeLock);
            }

        }

        /// <summary>
        /// Draws an small icon on a node.
        /// </summary>
        /// <param name="e">The draw event args from the raw node.</param>
        /// <param name="image">The icon image to be drawn.</param>
        public static void DrawIcon(DrawTreeViewNodeEventArgs e, Image image)
        {
            // Draws at the margins left by the most recent DrawThinNode or DrawThickNode call, so
            // it must follow one of them.
            e.Graphics.DrawBitmap(image, mImageXMargin, mImageYMargin);
        }

        /// <summary>
        /// Checks only the ancestors of node, not node itself. The recursion returns true at a
        /// ClientNode, at the top of the tree or at a parent that is not an AIFAbstractNode, and
        /// false at the first inactive ancestor. For Client &gt; Inspection (inactive) &gt; Action,
        /// Action yields false; with Inspection active it yields true.
        /// </summary>
        protected bool CheckAncestorActiveStatus(AIFAbstractNode node)
        {
            if ((node is ClientNode) || node.Parent == null || !(node.Parent is AIFAbstractNode))
            {
                return true;
            }
            else
            {
                var parent = (AIFAbstractNode)node.Parent;
                if (parent.IsActive)
                {
                    return CheckAncestorActiveStatus(parent);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// When a node has been added to the child collection, the sequence numbers of the child nodes are updated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Nodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reacts only when the first new item is an AIFAbstractNode. Events with no new items
            // are ignored.
            if(e.NewItems != null && e.NewItems.Count > 0 && e.NewItems[0] is AIFAbstractNode)
            {
                UpdateNode(e.Action);
            }

        }

        /// <summary>
        /// Switch node position with the neighbouring visible sibling node
        /// </summary>
        /// <param name="moveDirection">pass in constants on whether the node is moving up or down in sequence</param>
        /// <returns>true if node can be moved, false otherwise</returns>
        public bool MoveNode(MoveDirections moveDirection)
        {
                // Client nodes cannot be moved.
            if (this is ClientNode)
            {
                return false;
            }

            // The swap happens in the parent's Nodes collection. MoveNode itself does not call
            // IsNodeMovePossible; NodeMovableUp and NodeMovableDown do that check.
            AIFAbstractNode parentNode = (AIFAbstractNode)Parent;
            AIFAbstractNode previousActiveNode = null; // the neighbouring visible node to swap with

            if(moveDirection == MoveDirections.MoveUp)
            {
                previousActiveNode = GetPreviousActiveNode(this);
            }
            else if(moveDirection == MoveDirections.MoveDown)
            {
                previousActiveNode = GetNextActiveNode(this);
            }

            if(previousActiveNode == null)
            {
                return false;
            }

            // Moves this node to the neighbour's index. With siblings A (0), hidden B (1) and C
            // (2), moving C up skips B and calls Move(2, 0), which puts C before A.
            parentNode.Nodes.Move(Index, previousActiveNode.Index);
            return true;
        }

        /// <summary>
        /// Given a particular node, this method finds the previous node in sequence that is also visible
        /// </summary>
        /// <param name="node">any node</param>
        /// <returns>the previous visible node in sequence to node</returns>
        public AIFAbstractNode GetPreviousActiveNode(AIFAbstractNode node)
        {
            // Hidden siblings are skipped recursively, and the result is null when no visible
            // sibling remains before the node. "Active" here means visible, not the Active flag.
            AIFAbstractNode previousNode = (AIFAbstractNode)node.PrevSiblingNode;
            if(previousNode == null)
            {
                return null;
            }
            
            if (previousNode.Visible)
            {
                return previousNode;
            }
            return GetPreviousActiveNode(previousNode);
        }

        /// <summary>
        /// Given a particular node, this method finds the next node in sequence that is also visible
        /// </summary>
        /// <param name="node">any node</param>
        /// <returns>the next visible node in sequence to node</returns>
        public AIFAbstractNode GetNextActiveNode(AIFAbstractNode node)
        {
            // Mirror of GetPreviousActiveNode going forward. It returns null once the last sibling
            // is passed without finding a visible one.
            AIFAbstractNode nextNode = (AIFAbstractNode)node.NextSiblingNode;
            if (nextNode == null)
            {
                return null;
            }

            if (nextNode.Visible)
            {
                return nextNode;
            }
            return GetNextActiveNode(nextNode);
        }

        /// <summary>
        /// Requires a visible neighbour and asks both nodes, because IsNodeMovePossible is virtual
        /// and either side's override may refuse. A null neighbour fails the first check, so the
        /// second call is never made on null.
        /// </summary>
        public bool NodeMovableUp()
        {
            AIFAbstractNode prevNode = GetPreviousActiveNode(this);

            if (IsNodeMovePossible(prevNode))
            {
                if (prevNode.IsNodeMovePossible(this))
                {
                    return true;
                }
            }

            return false;
        }

        public bool NodeMovableDown()
        {
            AIFAbstractNode nextNode = GetNextActiveNode(this);

            if (IsNodeMovePossible(nextNode))
            {
                if (nextNode.IsNodeMovePossible(this))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Indicates whether this node and the given node may swap positions.
        /// Nodes that come from the library cannot be moved.
        /// </summary>
        /// <param name="_node"></param>
        public virtual bool IsNodeMovePossible(AIFAbstractNode _node)
        {
            // A missing neighbour, or either node coming from the library, blocks the move.
            if (_node == null || _node.InternalAbstractNamedObject.FromLibrary || this.InternalAbstractNamedObject.FromLibrary)
                return false;

            return true;

        }
        #endregion
    }
}
