/*
 * Action node of the asset tree, wrapping an AbstractAction and using the action's name both as
 * its text and as its fallback BonIdentifier. Its images are set by the base constructor's
 * SetNodeImages call, which also picks an icon from the concrete action type. Rendering draws the
 * thick or thin body, then the icon, then either the step number or the name depending on the
 * active state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Biome.AIS.CDT.PresentationLayer.Enums;
using NorreRex.Interfaces.Actions;
using NorreRex.Objects;
using NorreRex.UI.Helpers;
using Telerik.WinControls.UI;

namespace NorreRex.UI.ControlLayer.TreeNodes.AssetTree
{
        public class ActionNode : AIFAbstractNode
        {        
                public IAction Action
                {
                        get
                        {
                                // Uses an as-cast, so the result is null when the wrapped object
                                // does not implement IAction.
                                return InternalAbstractNamedObject as IAction;
                        }
                }

                public ActionNode(AbstractAction internalObject) : base(internalObject, internalObject.Name, internalObject.Name)
                {
                }

                public override Biome.AIS.CDT.PresentationLayer.Enums.NodeTypeEnum NodeType { get { return Biome.AIS.CDT.PresentationLayer.Enums.NodeTypeEnum.ActionNode; } }

                public override void SetNodeImages()
                {
                        ThickNodeImage = ImageLibrary.GetImage("aifNode_action");
                        ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_action");
                        // Actions use the second disabled image set, the same one
                        // InspectionTypeNode uses, while ClientNode uses the first set.
                        ThickDisabledNodeImage = ImageLibrary.GetImage("aifNode_disabled2");
                        ThinDisabledNodeImage = ImageLibrary.GetImage("aifNodeThin_disabled2");
                        SetNodeIcon();
                }

                /// <summary>
                /// Chooses icons by the concrete action type. A null Action or an action of any
                /// other type leaves Image and SmallImage unchanged. Pull-from-parent and
                /// scan-lookup-and-push actions share one icon pair.
                /// </summary>
                public void SetNodeIcon()
                {
                        if (Action != null)
                        {
                                if (Action is SaveAction)
                                {
                                        SmallImage = ImageLibrary.GetImage("aifIcon16_saveActon");
                                        Image = ImageLibrary.GetImage("aifIcon32_saveAction");
                                }
                                else if (Action is UINavAction)
                                {
                                        SmallImage = ImageLibrary.GetImage("aifIcon16_uiAction");
                                        Image = ImageLibrary.GetImage("aifIcon32_uiAction");
                                }
                                else if (Action is StatusAction)
                                {
                                        SmallImage = ImageLibrary.GetImage("aifIcon16_statusAction");
                                        Image = ImageLibrary.GetImage("aifIcon32_statusAction");
                                }
                                else if (Action is PullFromParentAction || Action is ScanLookupAndPushAction)
                                {
                                        SmallImage = ImageLibrary.GetImage("Pull_From_Parent_16x16");
                                        Image = ImageLibrary.GetImage("Pull_From_Parent_32x32");
                                }
                        }
                }

                public override void RenderNode(bool showFullNodeMode, DrawTreeViewNodeEventArgs e)
                {
                        // override todraw our own node image and text
                        e.DrawDefault = false;

                        // set the text color
                        Color textColor;
                        // Black for active nodes and dark gray for inactive ones. This color is
                        // passed only to the step-number drawing.
                        if (IsActive)
                        {
                                textColor = Color.Black;
                        }
                        else
                        {
                                textColor = Color.DarkGray;
                        }

                        if (showFullNodeMode)
                        {
                                // The body is drawn first because it sets the icon margins that
                                // DrawIcon uses next.
                                DrawThickNode(e);

                                DrawIcon(e, this.Image);

                                // A step number is shown only when this node and all its ancestors
                                // are active; otherwise the helper draws the node name.
                                if (IsActive && AllAncestorsActive)
                                {
                                        TreeNodePaintHelper.DrawStepNumberLarge(e, textColor, this);
                                }
                                else
                                {
                                        TreeNodePaintHelper.DrawNodeName(e, new Size(0, 0), this, showFullNodeMode);
                                }
                        }
                        else
                        {
                                DrawThinNode(e);

                                // Thin mode draws the 16-pixel SmallImage at the thin-layout
                                // margins.
                                DrawIcon(e, this.SmallImage);

                                if (IsActive && AllAncestorsActive)
                                {
                                        TreeNodePaintHelper.DrawStepNumberSmall(e, textColor, this);
                                }
                                else
                                {
                                        TreeNodePaintHelper.DrawNodeName(e, new Size(0, 0), this, showFullNodeMode);
                                }
                        }
                }
        }
}
