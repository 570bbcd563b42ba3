/*
 * Tree node for an item parameter that reuses the shared asset-tree drawing and refuses every
 * move. The same text is passed for both text arguments of the base node. SetNodeImages loads its
 * icons and backgrounds, and RenderNode draws the full or compact form with the name in white.
 * Each update is forwarded to the parent so the ancestors refresh too.
 */
using Telerik.WinControls.UI;

using Biome.AIS.CDT.PresentationLayer.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.Helpers;
using NorreRex.UI.Interfaces;
using System.Drawing;

namespace NorreRex.UI.ControlLayer.TreeNodes.AssetTree
{
    public class ItemParameterNode : AIFAbstractNode
    {
        private NodeTypeEnum m_nodeType;
        private int m_sequenceNumber;
        private bool m_isActive;

        public ItemParameterNode(AbstractNamedObject internalObject, string text)
            : base(internalObject, text, text)
        {
        }

        public override void UpdateNode(Telerik.WinControls.Data.NotifyCollectionChangedAction _action)
        {
            // The base update runs first, then the same action goes to the parent; the chain
            // climbs as far as each ancestor's UpdateNode forwards it, and the null check ends it
            // at a root node.
            base.UpdateNode(_action);
            if (ParentNode != null)
                ParentNode.UpdateNode(_action);
        }

        public override NodeTypeEnum NodeType
        {
            get { return NodeTypeEnum.ItemParameterNode; }
        }
        
        public override void SetNodeImages()
        {
            this.Image = ImageLibrary.GetImage("aifIcon32_assetProperties");
            this.SmallImage = ImageLibrary.GetImage("aifIcon16_assetProperties");

            this.ThickNodeImage = ImageLibrary.GetImage("aifNode_assetProperties");
            this.ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_assetProperties");

            this.GhostThickNodeImage = ImageLibrary.GetImage("aifNodeGhost_enterprise");
            this.GhostThinNodeImage = ImageLibrary.GetImage("aifNodeThinGhost_enterprise");

            ThickDisabledNodeImage = ImageLibrary.GetImage("aifNode_disabled1");
            ThinDisabledNodeImage = ImageLibrary.GetImage("aifNodeThin_disabled1");
        }

        public override void RenderNode(bool showFullNodeMode, DrawTreeViewNodeEventArgs e)
        {
            e.DrawDefault = false;
            if (showFullNodeMode)
            {
                DrawThickNode(e);
                DrawIcon(e, this.Image);
            }
            else
            {
                DrawThinNode(e);
                DrawIcon(e, this.SmallImage);
            }
            DrawNodeName(e, Color.White);

        }

        /// <summary>
        /// Returns false for any node passed in, so no move involving this node is allowed.
        /// </summary>
        public override bool IsNodeMovePossible(AIFAbstractNode _node)
        {
            return false;
        }
    }
}
