/*
 * Tree node wrapping an ItemType in the asset tree. Its 32 and 16 pixel icons follow the item
 * type's geospatial type when the node is constructed. Its background images are chosen later in
 * SetNodeImages, depending on whether the parent node reports a parent document type. The node
 * reports its own ItemType as the parent document type, so a nested item type node gets the child
 * variant of the images.
 */
using System.Drawing;

using Telerik.WinControls.UI;

using Biome.AIS.CDT.PresentationLayer.Enums;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.Helpers;
using NorreRex.UI.Interfaces;
using NorreRex.UI.Objects.Shells;

namespace NorreRex.UI.ControlLayer.TreeNodes.AssetTree
{
    public class ItemTypeNode :
        AIFAbstractNode,
        IContainsDocumentType
    {
        public ItemType ItemType
        {
            // A direct cast, so it throws if the wrapped object is not an ItemType; the
            // DocumentType setter below uses "as" instead and stores null for other types.
            get { return (ItemType) InternalAbstractNamedObject; }
            set { InternalAbstractNamedObject = value; }
        }

        /// <summary>
        /// GetItemParameterNode searches the child nodes and does not read this property.
        /// </summary>
        public ItemParameterNode ParameterNode { get; set; }

        public override NodeTypeEnum NodeType
        {
            get { return NodeTypeEnum.ItemTypeNode; }
        }

        public override IDocumentType GetParentDocumentType()
        {
            // Child nodes that ask for their parent document type receive this node's ItemType,
            // which is non-null.
            return ItemType;
        }

        public ItemTypeNode(ItemType it)
            : base(it, it.Name, it.BonIdentifier)
        {
            // Only the icons are set here; the background images wait for SetNodeImages because
            // they depend on the node's Parent.
            SetSmallAndLargeIcons(it.GeospatialType);
        }

        public override void SetNodeImages()
        {
            SetNodeImage();
        }

        /// <summary>
        /// Only direct children are searched, and the first ItemParameterNode found is returned, or
        /// null if there is none.
        /// </summary>
        public ItemParameterNode GetItemParameterNode()
        {
            foreach (RadTreeNode node in Nodes)
            {
                if (node is ItemParameterNode)
                {
                    var n = node as ItemParameterNode;
                    return n;
                }
            }

            return null;
        }

        public override void RenderNode(bool showFullNodeMode, DrawTreeViewNodeEventArgs e)
        {
            // Turning off default drawing leaves all painting to this method: the thick background
            // with the 32 pixel Image in full mode, or the thin background with SmallImage
            // otherwise, then the name in white.
            e.DrawDefault = false;

            if (showFullNodeMode)
            {
                DrawThickNode(e);
                DrawIcon(e, Image);
            }
            else
            {
                DrawThinNode(e);
                DrawIcon(e, SmallImage);
            }

            DrawNodeName(e, Color.White);
        }

        /// <summary>
        /// Sets the node images based on the geo type of the AssetType
        /// </summary>
        public void SetSmallAndLargeIcons(GeospatialTypes geospatialType)
        {
            // The disabled images are the same for every geospatial type.
            ThickDisabledNodeImage = ImageLibrary.GetImage("aifNode_disabled1");
            ThinDisabledNodeImage = ImageLibrary.GetImage("aifNodeThin_disabled1");

            // There is no default case, so a value not listed here leaves Image and SmallImage as
            // they were.
            switch (geospatialType)
            {
                case GeospatialTypes.SinglePoint:
                    Image = (Image) ImageLibrary.GetImage("aifIcon32_asset_point");
                    SmallImage = ImageLibrary.GetImage("aifIcon16_asset_point");
                    break;

                case GeospatialTypes.Polyline:
                    Image = (Image) ImageLibrary.GetImage("aifIcon32_asset_polyLine");
                    SmallImage = ImageLibrary.GetImage("aifIcon16_asset_polyLine");
                    break;

                case GeospatialTypes.Polygon:
                    Image = (Image) ImageLibrary.GetImage("aifIcon32_asset_polygon");
                    SmallImage = ImageLibrary.GetImage("aifIcon16_asset_polygon");
                    break;

                case GeospatialTypes.NotGeospatial:
                    Image = (Image) ImageLibrary.GetImage("aifIcon32_asset_nonGeo");
                    SmallImage = ImageLibrary.GetImage("aifIcon16_asset_nonGeo");
                    break;
            }
        }

        /// <summary>
        /// Set Node images - based on whether the parent node has a parent document type
        /// </summary>
        public void SetNodeImage()
        {
            if (Parent != null)
            {
                // For example, when the parent is another ItemTypeNode it returns that ItemType
                // (non-null), so this node takes the assetChild images.
                var itemTypeParent = ParentNode.GetParentDocumentType();
                if (itemTypeParent != null)
                {
                    ThickNodeImage = ImageLibrary.GetImage("aifNode_assetChild");
                    ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_assetChild");

                    GhostThickNodeImage = ImageLibrary.GetImage("aifNodeGhost_assetChild");
                    GhostThinNodeImage = ImageLibrary.GetImage("aifNodeThinGhost_assetChild");
                }
                else
                {
                    ThickNodeImage = ImageLibrary.GetImage("aifNode_asset");
                    ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_asset");

                    GhostThickNodeImage = ImageLibrary.GetImage("aifNodeGhost_asset");
                    GhostThinNodeImage = ImageLibrary.GetImage("aifNodeThinGhost_asset");
                }
            }
            else
            {
                ThickNodeImage = ImageLibrary.GetImage("aifNode_asset");
                ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_asset");

                GhostThickNodeImage = ImageLibrary.GetImage("aifNodeGhost_asset");
                GhostThinNodeImage = ImageLibrary.GetImage("aifNodeThinGhost_asset");

            }
        }

        #region IContainsDocumentType Members

        public IDocumentType DocumentType
        {
            get { return ItemType; }
            // Any value that is not an ItemType is stored as null.
            set { ItemType = value as ItemType; }
        }

        #endregion
    }
}
