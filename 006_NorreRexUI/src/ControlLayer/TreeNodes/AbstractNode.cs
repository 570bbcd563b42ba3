/*
 * Owner-draws a Telerik tree node at full or thin height, with an optional settings check box, and
 * reports check box changes to its tree and to an optional callback. RenderNode takes a lock
 * shared by all nodes, then draws the node background image, then the icon, then the name, so the
 * text ends up on top. Check box state lives in four bool properties that are changed through
 * SetCheckBoxState. Both the context menu and a click on the check box area go through
 * SetCheckBoxState and then checkBoxStatusHasChanged. The image setters fill the image fields by
 * building ImageLibrary keys from a prefix and type.
 */
#region

using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using NorreRex.UI.ControlLayer.TreeNodes.SettingTree;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer.Trees;
using NorreRex.UI.Objects;
using Telerik.WinControls.Paint;
using Telerik.WinControls.UI;
using GraphicsWrapper = NorreRex.UI.Objects.GraphicsWrapper;
using Orientation = System.Windows.Forms.Orientation;

#endregion

namespace NorreRex.UI.ControlLayer.TreeNodes
    {
    public abstract class AbstractNode : BaseNode
        {
        #region Data members

        /// <summary>
        /// leftMargin, arrowSize and CheckBoxWidth add up to the x offset of the node name in
        /// drawNodeName (40 + 37 + 16 = 93 past the node's left edge).
        /// </summary>
        protected const int                      leftMargin          = 40;
        protected const int                      arrowSize           = 37;
        /// <summary>
        /// Passed to both draw methods on each render; usePointAssetNode and both setImages
        /// overloads change it to blue.
        /// </summary>
        protected       Color                    buttonColor         = Color.FromArgb( 122, 19, 18 );
        protected const int                      CheckBoxWidth       = 16;
        protected const int                      CheckBoxHeight      = 16;
        /// <summary>
        /// Top-left corner of the check box, relative to the node; CheckForCheckBoxClick hit-tests
        /// against this point with CheckBoxWidth and CheckBoxHeight.
        /// </summary>
        protected readonly Point                 CheckBoxLocation    = new Point( -4, 5 );
        /// <summary>
        /// Only the width and height of these two rectangles are read, to size the bitmap made by
        /// GetNodeAsBitmap (500x46 full, 500x23 thin).
        /// </summary>
        protected readonly Rectangle             FullNodeRectangle   = new Rectangle( 0, 0, 500, 46 );
        protected readonly Rectangle             ThinNodeRectangle   = new Rectangle( 0, 0, 500, 23 );
        protected       static int               mImageXMargin;
        protected       static int               mImageYMargin;
        protected       static Rectangle         mNodeBounds;
        public          Image                    SmallImage;
        public          Image                    NodeImage;
        public          Image                    GhostNodeImage;
        public          Image                    GhostThinNodeImage;
        public          Image                    InActiveNodeImage;
        public          Image                    InActiveThinNodeImage;
        /// <summary>
        /// Read by RenderNode to choose between the normal and the inactive background images.
        /// </summary>
        public          bool                     active              = true;
        public          Color                    NodeTextColor;
        private         NodeChangedEventHandler  _nodeChanged;
        /// <summary>
        /// Holds the last choice made from the context menu; cycling by clicking the check box does
        /// not update it.
        /// </summary>
        public          Enums.CheckBoxesTypes    enumCheckBoxSelected;
        /// <summary>
        /// Static, so one lock object is shared by every node of every subclass, and at most one
        /// thread renders any node at a time.
        /// </summary>
        public static   object                   DrawNodeLock        = new object();

        public delegate void NodeChangedEventHandler( object sender, System.EventArgs eventArgs );
        #endregion

        #region Properties

        public bool isBaseNode { get; set; }

        public int OrderNumber { get; set; }

        public bool isGhost { get; set; }

        public bool isNodeWithCheckBox { get; set; }

        public Image ThinNodeImage { get; set; }

        #endregion

        public event NodeChangedEventHandler NodeChanged
            {
            add
                {
                // Lock-free add: read the current delegate, build the combined one, and swap it in
                // only if no other thread replaced it in between; otherwise retry with the value
                // that was found.
                NodeChangedEventHandler nodeChangedEventHandler = _nodeChanged;
                NodeChangedEventHandler initialValue;
                do
                    {
                    initialValue = nodeChangedEventHandler;
                    NodeChangedEventHandler value2 = ( NodeChangedEventHandler )
                        Delegate.Combine( initialValue, value );
                    nodeChangedEventHandler = Interlocked.CompareExchange(
                        ref _nodeChanged, value2, initialValue );
                    }
                while ( ( object )nodeChangedEventHandler != ( object )initialValue );
                }
            remove
                {
                // Same compare-and-swap loop as add, using Delegate.Remove, so concurrent
                // subscribe and unsubscribe calls cannot lose each other's changes.
                NodeChangedEventHandler nodeChangedEventHandler = _nodeChanged;
                NodeChangedEventHandler initialValue;
                do
                    {
                    initialValue = nodeChangedEventHandler;
                    NodeChangedEventHandler value2 = ( NodeChangedEventHandler )
                        Delegate.Remove( initialValue, value );
                    nodeChangedEventHandler = Interlocked.CompareExchange(
                        ref _nodeChanged, value2, initialValue );
                    }
                while ( ( object )nodeChangedEventHandler != ( object )initialValue );
                }
            }

        #region CheckBoxes Properties

        public bool checkBoxInheritedEmpty { get; set; }

        public bool checkBoxGrantedChecked { get; set; }

        public bool checkBoxDenied { get; set; }

        public bool checkBoxInheritedChecked { get; set; }

        public bool bAllowedFromInheritance { get; set; }

        #endregion

        #region CheckBoxHandling

        /// <summary>
        /// Optional callback run by checkBoxStatusHasChanged with the new state; when it is null,
        /// only the tree subscription happens.
        /// </summary>
        public SettingTypeNode.CheckBoxStatusHasChanged RequiredSettingChangedDelegate { get; set; }

        public void checkBoxStatusHasChanged( Enums.CheckBoxesTypes enumCheckBoxSelected )
            {
            // When the node sits in an AbstractTree, each call subscribes that tree's
            // OnNodeChanged to this node's NodeChanged, before the callback is run.
            var treeView = TreeView as AbstractTree;
            if ( treeView != null )
                {
                NodeChanged += treeView.OnNodeChanged;
                }

            if ( RequiredSettingChangedDelegate != null )
                {
                RequiredSettingChangedDelegate( enumCheckBoxSelected );
                }
            }

        #endregion

        #region Constructors

        public AbstractNode()
            {
            // Only this constructor sets these defaults and picks a far image; the text
            // constructor only passes the text to BaseNode, so NodeTextColor stays the default
            // Color there.
            isGhost = false;
            isBaseNode = true;
            InitializeComponent();
            NodeTextColor = Color.Black;
            LoadedOnDemand = true;
            }

        public AbstractNode( string _text ) : base( _text )
            {
            }

        #endregion

        #region Methods

        /// <summary>
        /// Picks the extender image from the width of Bounds at construction time, e.g. width 300
        /// gives the short image, 200 the medium one and 100 the long one.
        /// </summary>
        private void InitializeComponent()
            {
            if ( Bounds.Width > 275 )
                {
                FarImage = ImageLibrary.GetImage( "nodeExtenderShort" );
                }
            else if ( Bounds.Width > 150 && Bounds.Width <= 274 )
                {
                FarImage = ImageLibrary.GetImage( "nodeExtenderMedium" );
                }
            else if ( Bounds.Width <= 149 )
                {
                FarImage = ImageLibrary.GetImage( "nodeExtenderLong" );
                }
            }

        #region CheckBox Methods

        /// <summary>
        /// Rebuilt on every SetCheckBoxState call, so the first item follows the value of
        /// bAllowedFromInheritance at the last state change. All items share one click handler,
        /// which tells them apart by Text.
        /// </summary>
        private void InitializeContextMenu()
            {
            //Telerik Context Menu
            var contextMenu = new RadContextMenu();

            // Exactly one inherited item is added: the denied form when inheritance is not
            // allowed, the checked form when it is.
            if ( !bAllowedFromInheritance )
                {
                var inheritedDenied = new RadMenuItem();
                inheritedDenied.Text = "Inherited (Denied)";
                inheritedDenied.Image = ImageLibrary.GetImage( "checkbox_xGray" );
                inheritedDenied.Click += contextMenuItem_Click;
                contextMenu.Items.Add( inheritedDenied );
                }
            else if ( bAllowedFromInheritance )
                {
                var inheritedGranted = new RadMenuItem();
                inheritedGranted.Text = "Inherited (Checked)";
                inheritedGranted.Image = ImageLibrary.GetImage( "checkbox_checkGray" );
                inheritedGranted.Click += contextMenuItem_Click;
                contextMenu.Items.Add( inheritedGranted );
                }

            var granted = new RadMenuItem();
            granted.Text = "Granted";
            granted.Image = ImageLibrary.GetImage( "checkbox_checkGreen" );
            granted.Click += contextMenuItem_Click;
            contextMenu.Items.Add( granted );

            var denied = new RadMenuItem();
            denied.Text = "Denied";
            denied.Image = ImageLibrary.GetImage( "checkbox_xRed" );
            denied.Click += contextMenuItem_Click;
            contextMenu.Items.Add( denied );

            ContextMenu = contextMenu;
            }

        /// <summary>
        /// Does nothing for nodes without a check box. The menu texts must match the switch cases,
        /// because "Inherited (Denied)" and any other unmatched text fall to the default branch and
        /// become INHERITEDEMPTY.
        /// </summary>
        private void contextMenuItem_Click( object sender, System.EventArgs e )
            {
            if ( isNodeWithCheckBox )
                {
                var item = sender as RadMenuItem;

                switch ( item.Text )
                    {
                    case "Inherited (Checked)":
                        enumCheckBoxSelected = Enums.CheckBoxesTypes.INHERITEDCHECKED;
                        break;
                    case "Granted":
                        enumCheckBoxSelected = Enums.CheckBoxesTypes.GRANTEDCHECKED;
                        break;
                    case "Denied":
                        enumCheckBoxSelected = Enums.CheckBoxesTypes.DESELECTED;
                        break;
                    default:
                        enumCheckBoxSelected = Enums.CheckBoxesTypes.INHERITEDEMPTY;
                        break;
                    }

                // The flags and the menu are updated before listeners are told, so a handler that
                // reads the node sees the new state; the invalidate then repaints the tree with
                // the new check box image.
                SetCheckBoxState( enumCheckBoxSelected );

                checkBoxStatusHasChanged( enumCheckBoxSelected );

                TreeView.Invalidate();
                }
            }

        /// <summary>
        ///     Method to calculate correct Image to be drawn as the CheckBox
        /// </summary>
        /// <param name="enumChkBoxStates"></param>
        public void SetCheckBoxState( Enums.CheckBoxesTypes enumChkBoxStates )
            {
            // All four flags are cleared first, so afterwards at most one is true; a value not
            // matched by the switch leaves all four false.
            checkBoxInheritedEmpty = false;
            checkBoxInheritedChecked = false;
            checkBoxDenied = false;
            checkBoxGrantedChecked = false;

            switch ( enumChkBoxStates )
                {
                case Enums.CheckBoxesTypes.INHERITEDEMPTY:
                    checkBoxInheritedEmpty = true;
                    break;
                case Enums.CheckBoxesTypes.INHERITEDCHECKED:
                    checkBoxInheritedChecked = true;
                    break;
                case Enums.CheckBoxesTypes.GRANTEDCHECKED:
                    checkBoxGrantedChecked = true;
                    break;
                case Enums.CheckBoxesTypes.DESELECTED:
                    checkBoxDenied = true;
                    break;
                }
            // Rebuilding the menu here keeps its inherited item in line with
            // bAllowedFromInheritance whenever the state changes.
            InitializeContextMenu();
            }

        /// <summary>
        ///     Method to handle state machine for CheckBox
        /// </summary>
        /// <param name="mouseLocation"></param>
        public void CheckForCheckBoxClick( Point mouseLocation )
            {
            if ( isNodeWithCheckBox )
                {
                // The hit area spans x from -4 to 11 and y from 5 to 20, e.g. a point (3, 10)
                // toggles the box and (12, 10) does not.
                var checkBoxRectangle = new Rectangle( CheckBoxLocation, new Size( CheckBoxWidth, CheckBoxHeight ) );

                if ( checkBoxRectangle.Contains( mouseLocation ) )
                    {
                    checkBoxStatusHasChanged( cycleCheckBoxState() );
                    }
                }
            }

        /// <summary>
        /// Cycles inherited (empty or checked) to granted, granted to denied, and denied back to
        /// inherited, checked when bAllowedFromInheritance is set and empty otherwise. With all
        /// flags false it goes to INHERITEDCHECKED. Each branch applies the state through
        /// SetCheckBoxState before returning it.
        /// </summary>
        private Enums.CheckBoxesTypes cycleCheckBoxState()
            {
            Enums.CheckBoxesTypes newCBState;
            if ( checkBoxInheritedEmpty || checkBoxInheritedChecked )
                {
                newCBState = Enums.CheckBoxesTypes.GRANTEDCHECKED;
                SetCheckBoxState( newCBState );
                }
            else if ( checkBoxGrantedChecked )
                {
                newCBState = Enums.CheckBoxesTypes.DESELECTED;
                SetCheckBoxState( newCBState );
                }
            else if ( checkBoxDenied )
                {
                newCBState = bAllowedFromInheritance
                    ? Enums.CheckBoxesTypes.INHERITEDCHECKED
                    : Enums.CheckBoxesTypes.INHERITEDEMPTY;
                SetCheckBoxState( newCBState );
                }
            else //default
                {
                newCBState = Enums.CheckBoxesTypes.INHERITEDCHECKED;
                SetCheckBoxState( newCBState );
                }

            return newCBState;
            }

        #endregion

        /// <summary>
        /// Renders the node off-screen into a new 500-pixel-wide bitmap, 46 or 23 pixels high,
        /// using the node's current Bounds as its bounds. The caller owns the returned bitmap.
        /// </summary>
        public Bitmap GetNodeAsBitmap( bool makeFullNode )
            {
            var width = FullNodeRectangle.Width;
            var height = makeFullNode ? FullNodeRectangle.Height : ThinNodeRectangle.Height;

            var bitmap = new Bitmap( width, height );

            var graphics = Graphics.FromImage( bitmap );
            var graphicsWrapper = new GraphicsWrapper( graphics );

            RenderNode( makeFullNode, true,
                new DrawTreeViewNodeEventArgs( this, graphicsWrapper, Bounds ) );

            return bitmap;
            }

        public void drawFullNode( bool isActive, bool showImages, DrawTreeViewNodeEventArgs e, Color borderColor,
            Color nodeColor )
            {
            // The check box and the icon are drawn only when NodeImage is set; the selection arrow
            // below is drawn even when it is not.
            if ( NodeImage != null )
                {
                if ( isNodeWithCheckBox )
                    {
                    var newLocation = CheckBoxLocation;
                    // Priority is granted, then denied, then inherited checked; everything else,
                    // including inherited empty, is drawn as the gray cross.
                    if ( checkBoxGrantedChecked )
                        {
                        e.Graphics.DrawImage( newLocation, ImageLibrary.GetImage( "checkbox_checkGreen" ), true );
                        }
                    else if ( checkBoxDenied )
                        {
                        e.Graphics.DrawImage( newLocation, ImageLibrary.GetImage( "checkbox_xRed" ), true );
                        }
                    else if ( checkBoxInheritedChecked )
                        {
                        e.Graphics.DrawImage( newLocation, ImageLibrary.GetImage( "checkbox_checkGray" ), true );
                        }
                    else
                        {
                        e.Graphics.DrawImage( newLocation, ImageLibrary.GetImage( "checkbox_xGray" ), true );
                        }

                    // With a check box, the icon is shifted to x 27 and isActive is ignored, so
                    // inactive check box nodes still show the normal or ghost image.
                    Point iconLocation = new Point( 27, 0 );

                    if ( isGhost )
                        {
                        e.Graphics.DrawImage( iconLocation, GhostNodeImage, true );
                        }
                    else
                        {
                        e.Graphics.DrawImage( iconLocation, NodeImage, true );
                        }
                    }
                else
                    {
                    Point iconLocation = new Point( 20, 0 );
                    // Without a check box, an inactive node shows InActiveNodeImage if one is set
                    // and otherwise shows no image here.
                    if ( isActive )
                        {
                        if ( isGhost )
                            {
                            e.Graphics.DrawImage( iconLocation, GhostNodeImage, true );
                            }
                        else if ( NodeImage != null )
                            {
                            e.Graphics.DrawImage( iconLocation, NodeImage, true );
                            }
                        }
                    else if ( !isActive && InActiveNodeImage != null )
                        {
                        e.Graphics.DrawImage( iconLocation, InActiveNodeImage, true );
                        }
                    }
                }
            // In full mode, ghost nodes never get the selection arrow; it sits further left (x 60)
            // when a check box takes the first columns.
            if ( Selected && !isGhost )
                {
                if ( !isNodeWithCheckBox )
                    {
                    e.Graphics.DrawBitmap( ImageLibrary.GetImage( "aifIcon32_arrow" ), 73, 5 );
                    }
                else
                    {
                    e.Graphics.DrawBitmap( ImageLibrary.GetImage( "aifIcon32_arrow" ), 60, 5 );
                    }
                }
            }

        /// <summary>
        /// Fires only when at least one handler is subscribed. It then also calls the owning
        /// AbstractTree's OnNodeChanged directly.
        /// </summary>
        public virtual void OnNodeChanged( object sender, System.EventArgs eventArgs )
            {
            if ( _nodeChanged != null )
                {
                _nodeChanged( sender, eventArgs );
                var treeView = TreeView as AbstractTree;
                if ( treeView != null )
                    {
                    treeView.OnNodeChanged( sender, eventArgs );
                    }
                }
            }

        /// <summary>
        /// Drawing is done entirely here: DrawDefault is switched off so the control's default
        /// drawing is skipped. The finally block releases the shared lock even if a draw call
        /// throws.
        /// </summary>
        internal virtual void RenderNode( bool showFullNodeMode, bool p, DrawTreeViewNodeEventArgs e )
            {
            try
                {
                Monitor.Enter( DrawNodeLock );
                e.DrawDefault = false;

                if ( showFullNodeMode )
                    {
                    // Full mode draws the 32-pixel Image; slim mode below draws SmallImage
                    // instead.
                    drawFullNode( active, false, e, Color.Black, buttonColor );

                    drawIcon( e, Image );
                    }
                else
                    {
                    drawSlimNode( active, false, e, Color.Black, buttonColor );

                    drawIcon( e, SmallImage );
                    }

                drawNodeName( Text, e, NodeTextColor );
                }
            finally
                {
                Monitor.Exit( DrawNodeLock );
                }
            }

        public void drawSlimNode( bool isActive, bool showImages, DrawTreeViewNodeEventArgs e, Color borderColor,
            Color nodeColor )
            {
            // Mirrors drawFullNode for thin nodes, using ThinNodeImage as the gate and tighter
            // icon offsets.
            if ( ThinNodeImage != null )
                {
                if ( isNodeWithCheckBox )
                    {
                    var newLocation = CheckBoxLocation;
                    if ( checkBoxGrantedChecked )
                        {
                        e.Graphics.DrawImage( newLocation, ImageLibrary.GetImage( "checkbox_checkGreen" ), true );
                        }
                    else if ( checkBoxDenied )
                        {
                        e.Graphics.DrawImage( newLocation, ImageLibrary.GetImage( "checkbox_xRed" ), true );
                        }
                    else if ( checkBoxInheritedChecked )
                        {
                        e.Graphics.DrawImage( newLocation, ImageLibrary.GetImage( "checkbox_checkGray" ), true );
                        }
                    else
                        {
                        e.Graphics.DrawImage( newLocation, ImageLibrary.GetImage( "checkbox_xGray" ), true );
                        }

                    // With a check box, the ghost case draws GhostNodeImage rather than
                    // GhostThinNodeImage.
                    var iconLocation = new Point( 15, 2 );
                    if ( isGhost )
                        {
                        e.Graphics.DrawImage( iconLocation, GhostNodeImage, true );
                        }
                    else
                        {
                        e.Graphics.DrawImage( iconLocation, ThinNodeImage, true );
                        }
                    }
                else
                    {
                    // Each slim draw of a node without a check box removes its context menu, so
                    // such nodes show no menu after being drawn thin.
                    ContextMenu = null;
                    Point iconLocation = new Point( 20, 1 );
                    if ( isActive )
                        {
                        if ( isGhost )
                            {
                            e.Graphics.DrawImage( iconLocation, GhostThinNodeImage, true );
                            }
                        else if ( ThinNodeImage != null )
                            {
                            e.Graphics.DrawImage( iconLocation, ThinNodeImage, true );
                            }
                        }
                    else if ( !isActive && InActiveThinNodeImage != null )
                        {
                        e.Graphics.DrawImage( iconLocation, InActiveThinNodeImage, true );
                        }
                    }
                }
            // Unlike full mode, the slim selection arrow is also drawn for ghost nodes.
            if ( Selected )
                {
                if ( !isNodeWithCheckBox )
                    {
                    e.Graphics.DrawBitmap( ImageLibrary.GetImage( "aifIcon24_arrow" ), 54, 1 );
                    }
                else
                    {
                    e.Graphics.DrawBitmap( ImageLibrary.GetImage( "aifIcon24_arrow" ), 51, 1 );
                    }
                }
            }

        /// <summary>
        ///     Creates the text for the node to be displayed underneath the icon image
        /// </summary>
        /// <param name="name">name of the node</param>
        /// <param name="e"></param>
        /// <param name="color"></param>
        private void drawNodeName( string name, DrawTreeViewNodeEventArgs e, Color color )
            {
            if ( isNodeWithCheckBox )
                {
                Rectangle titleBorder;
                // Thin nodes use a fixed rectangle; full nodes are offset from NodeBounds, e.g.
                // bounds at (0, 46) give a title at (93, 51) with a check box and (110, 51)
                // without, 356x16 in both cases.
                if ( e.NodeBounds.Height == Constants.Trees.ThinNodeHeight )
                    {
                    titleBorder = new Rectangle( 93, 7, 356, 16 );
                    }
                else
                    {
                    titleBorder = new Rectangle( leftMargin + e.NodeBounds.X + arrowSize + CheckBoxWidth,
                        e.NodeBounds.Y + 5, 356, 16 );
                    }

                // A new bold Tahoma 8-point font is created on every draw.
                Font titleFont = new Font( "Tahoma", 8f, FontStyle.Bold );
                e.Graphics.DrawString( name, titleBorder, titleFont, color, ContentAlignment.TopLeft,
                    StringFormat.GenericDefault, Orientation.Horizontal, false );
                }
            else
                {
                Rectangle titleBorder;
                if ( e.NodeBounds.Height == Constants.Trees.ThinNodeHeight )
                    {
                    titleBorder = new Rectangle( 89, 7, 356, 16 );
                    }
                else
                    {
                    titleBorder = new Rectangle(
                        leftMargin + e.NodeBounds.X + arrowSize + CheckBoxWidth + 17, e.NodeBounds.Y + 5, 356, 16 );
                    }

                Font titleFont = new Font( "Tahoma", 8f, FontStyle.Bold );
                e.Graphics.DrawString( name, titleBorder, titleFont, color, ContentAlignment.TopLeft,
                    StringFormat.GenericDefault, Orientation.Horizontal, false );
                }
            }

        /// <summary>
        /// Writes the shared static mImageXMargin. The Y margin is a local that hides the static
        /// field of the same name, so the static Y margin keeps its old value. The icon goes to
        /// (20, 5) with a check box and (24, 7) without.
        /// </summary>
        public void drawIcon( DrawTreeViewNodeEventArgs e, Image image )
            {
            mImageXMargin = 20;
            var mImageYMargin = 7;

            // A null image draws nothing.
            if ( image != null )
                {
                if ( isNodeWithCheckBox )
                    {
                    e.Graphics.DrawBitmap( image, mImageXMargin, mImageYMargin - 2 );
                    }
                else
                    {
                    e.Graphics.DrawBitmap( image, mImageXMargin + 4, mImageYMargin );
                    }
                }
            }

        /// <summary>
        /// Enterprise nodes get white text and stay base nodes; no inactive images are set here, so
        /// inactive enterprise nodes drawn without a check box show no background.
        /// </summary>
        protected internal void useEnterpriseNode()
            {
            Image = ImageLibrary.GetImage( "aifIcon32_enterprise" );
            SmallImage = ImageLibrary.GetImage( "sumtIcon16_enterprise" );
            NodeImage = ImageLibrary.GetImage( "aifNode_enterprise" );
            ThinNodeImage = ImageLibrary.GetImage( "aifNodeThin_enterprise" );
            GhostNodeImage = ImageLibrary.GetImage( "aifNodeGhost_enterprise" );
            GhostThinNodeImage = ImageLibrary.GetImage( "aifNodeThinGhost_enterprise" );
            isBaseNode = true;
            NodeTextColor = Color.White;
            }

        /// <summary>
        /// Point asset nodes use fixed asset image keys, a blue button colour and are marked as
        /// non-base nodes; no inactive images are set.
        /// </summary>
        protected void usePointAssetNode()
            {
            Image = ImageLibrary.GetImage( "aifIcon32_asset_point" );
            SmallImage = ImageLibrary.GetImage( "aifIcon16_asset_point" );
            buttonColor = Color.Blue;
            NodeImage = ImageLibrary.GetImage( "aifNode_asset" );
            ThinNodeImage = ImageLibrary.GetImage( "aifNodeThin_asset" );
            GhostNodeImage = ImageLibrary.GetImage( "aifNodeGhost_asset" );
            GhostThinNodeImage = ImageLibrary.GetImage( "aifNodeThinGhost_asset" );
            isBaseNode = false;
            }

        /// <summary>
        /// Keys are built by concatenation, e.g. prefix "x", type "User", subType "a" give
        /// "xIcon32_User_a" and "xIcon16_User_a". The node images use only prefix and type.
        /// </summary>
        protected void setImages( string prefix, string type, string subType )
            {
            Image = ImageLibrary.GetImage( prefix + "Icon32_" + type + "_" + subType );
            SmallImage = ImageLibrary.GetImage( prefix + "Icon16_" + type + "_" + subType );
            buttonColor = Color.Blue;
            setNonSubTypeImages( prefix, type );
            }

        protected void setImages( string prefix, string type )
            {
            Image = ImageLibrary.GetImage( prefix + "Icon32_" + type );
            SmallImage = ImageLibrary.GetImage( prefix + "Icon16_" + type );
            buttonColor = Color.Blue;
            setNonSubTypeImages( prefix, type );
            }

        /// <summary>
        /// With prefix "x" and type "User" this loads "xNode_User", "xNodeThin_User",
        /// "xNodeGhost_User" and "xNodeThinGhost_User".
        /// </summary>
        private void setNonSubTypeImages( string prefix, string type )
            {
            NodeImage = ImageLibrary.GetImage( prefix + "Node_" + type );
            ThinNodeImage = ImageLibrary.GetImage( prefix + "NodeThin_" + type );
            GhostNodeImage = ImageLibrary.GetImage( prefix + "NodeGhost_" + type );
            GhostThinNodeImage = ImageLibrary.GetImage( prefix + "NodeThinGhost_" + type );

            // A type that contains "User" (case-sensitive) gets the disabled2 inactive images;
            // every other type gets disabled1.
            if ( type.IndexOf( "User" ) != -1 )
                {
                InActiveNodeImage = ImageLibrary.GetImage( prefix + "Node_disabled2" );
                InActiveThinNodeImage = ImageLibrary.GetImage( prefix + "NodeThin_disabled2" );
                }
            else
                {
                InActiveNodeImage = ImageLibrary.GetImage( prefix + "Node_disabled1" );
                InActiveThinNodeImage = ImageLibrary.GetImage( prefix + "NodeThin_disabled1" );
                }

            // Any node set up through setImages is marked as non-base.
            isBaseNode = false;
            }

        #region Search

        public void setToolTip()
            {
            // Clears the tooltip by setting it to an empty string.
            ToolTipText = "";
            }

        public virtual bool SearchNode( string text )
            {
            // The search text is escaped, so characters such as "." or "(" are matched literally.
            // A null search text makes Regex.Escape throw ArgumentNullException.
            text = Regex.Escape( text );
            // The \w* on each side can match nothing, so this is a case-sensitive substring test,
            // e.g. "cat" matches "Concatenate" but "Cat" does not. An empty search text matches
            // every node.
            var expression = new Regex( string.Format( "\\w*{0}\\w*", text ) );
            return expression.IsMatch( Text );
            }

        #endregion

        #endregion
        }
    }
