/*
 * Asset tree node that holds a BiomeTrigger, always labelled "Condition". It picks an
 * asset-specific image set when the owning document type is an ItemType and a generic progression
 * set otherwise. It draws a step number when the node and all its ancestors are active, and the
 * name otherwise. Updates to this node are passed on to its parent node.
 */
using System.Drawing;

using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

using Biome.AIS.CDT.PresentationLayer.Enums;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.ControlLayer.TreeNodes.AssetTree
{
    /// <summary>
    /// Trigger Node -
    /// Holds a BiomeTrigger.
    /// </summary>
    public class TriggerNode : AIFAbstractNode
    {
        internal BiomeTrigger m_trigger
        {
            // Null when the wrapped object is not a BiomeTrigger.
            get { return InternalAbstractNamedObject as BiomeTrigger; }
        }

        protected override Point ThinNodeStartPosition
        {
            // Fixed thin-mode start offset of 17 horizontally and 0 vertically, replacing the base
            // value.
            get { return new Point(17, 0); }
        }

        protected override int ThinNodeArrowPosition
        {
            get { return 1; }
        }

        public TriggerNode(BiomeTrigger internalObject, string text)
            : base(internalObject, "Condition", "Condition")
        {
        }

        public override void UpdateNode(NotifyCollectionChangedAction _action)
        {
            base.UpdateNode(_action);
            // The parent node receives the same action after this node updates, so ParentNode must
            // be set before UpdateNode is called.
            ParentNode.UpdateNode(_action);
        }

        public TriggerNode(BiomeTrigger _trigger)
            : this(_trigger, _trigger.Name)
        {
        }

        public override NodeTypeEnum NodeType
        {
            get { return NodeTypeEnum.TriggerNode; }
        }

        public override void SetNodeImages()
        {
            var triggerParent = GetParentDocumentType();
            // A trigger owned by an ItemType gets the asset progression images; any other owner,
            // or null, gets the generic ones.
            if (triggerParent is ItemType)
            {
                ThickNodeImage = ImageLibrary.GetImage("aifNode_assetProgressionAnswer");
                ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_assetProgressionAnswer");
                GhostThickNodeImage = ImageLibrary.GetImage("aifNode_assetProgressionAnswerDisabled");
                GhostThinNodeImage = ImageLibrary.GetImage("aifNodeThin_progressionAnswerDisabled");
            }
            else
            {
                ThickNodeImage =
                    ImageLibrary.GetImage("aifNode_progressionAnswer");
                ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_progressionAnswer");
                ThickDisabledNodeImage = ImageLibrary.GetImage("aifNode_progressionAnswerDisabled");
                ThinDisabledNodeImage = ImageLibrary.GetImage("aifNodeThin_progressionAnswerDisabled");
            }
            // ShortNodeImage is the same thin progression image in both cases.
            ShortNodeImage = ImageLibrary.GetImage("aifNodeThin_progressionAnswer");
        }

        /// <summary>
        /// Render how the node appears to the user
        /// </summary>
        public override void RenderNode(bool showFullNodeMode, DrawTreeViewNodeEventArgs e)
        {
            e.DrawDefault = false;

            // The colour is used only for the step number; the name branches do not use it.
            var nodeColor = IsActive
                ? Color.White
                : Color.Black;

            if (showFullNodeMode)
            {
                DrawThickNode(e);
                // The step number needs this node and every ancestor to be active; if any is
                // inactive, the node shows its name instead.
                if(IsActive && AllAncestorsActive)
                {
                    TreeNodePaintHelper.DrawStepNumberLarge(e, nodeColor, this);
                }
                else
                {
                    TreeNodePaintHelper.DrawNodeName(e, new Size(0, 0), this, showFullNodeMode);
                }
            }
            else
            {
                DrawThinNode(e);
                if (IsActive && AllAncestorsActive)
                {
                    TreeNodePaintHelper.DrawStepNumberSmall(e, nodeColor, this);
                }
                else
                {
                    TreeNodePaintHelper.DrawNodeName(e, new Size(0, 0), this, showFullNodeMode);
                }
            }
        }
    }
}
