/*
 * Inspection-type node wrapping an InspectionType, which also serves as the node's document type
 * through IContainsDocumentType. GetParentDocumentType returns the node's own object, so
 * document-type lookups from descendants end here. Images and colors are set in SetNodeImages
 * during base construction, and RenderNode draws the body, the icon and the name in black.
 */
using NorreRex.Objects;
using NorreRex.UI.Helpers;
using System;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Interfaces;
using NorreRex.UI.InterfaceLayer.Trees;
using NorreRex.UI.Interfaces;
using Telerik.WinControls.UI;
using Biome.AIS.CDT.PresentationLayer.Enums;

namespace NorreRex.UI.ControlLayer.TreeNodes.AssetTree
{
        public class InspectionTypeNode : AIFAbstractNode, IContainsDocumentType
        {
                public override Biome.AIS.CDT.PresentationLayer.Enums.NodeTypeEnum NodeType { get { return Biome.AIS.CDT.PresentationLayer.Enums.NodeTypeEnum.InspectionTypeNode; } }
                public InspectionType InspectionType { get { return (InspectionType)(InternalAbstractNamedObject); } set { InternalAbstractNamedObject = value; } }

                private Color mColor;
                private Color mTextColor;

                /// <summary>
                /// True only when the direct parent is a DocumentGroupNode; grandparents are not
                /// checked.
                /// </summary>
                public bool hasInspectionAncestor
                {
                    get
                    {
                        if (Parent is DocumentGroupNode)
                            return true;
                        else
                            return false;
                    }
                }

                /// <summary>
                /// Stops at the first child whose exact type is FormTypeNode, so subclasses of
                /// FormTypeNode do not count. A node with no children gives false.
                /// </summary>
                public bool hasChildFormTypes
                {
                    get
                    {
                        bool rVal = false;
                        // The foreach casts each child to AIFAbstractNode.
                        foreach (AIFAbstractNode childrenNode in this.Nodes)
                        {
                            if (childrenNode.GetType() == typeof(FormTypeNode))
                            {
                                rVal = true;
                                break;
                            }

                        }

                        return rVal;


                    }
                }

                /// <summary>
                /// Passes the inspection type's own BonIdentifier as the fallback string, unlike
                /// the other node types, which pass the name.
                /// </summary>
                public InspectionTypeNode(InspectionType it)
                        : base(it, it.Name, it.BonIdentifier)
                {
                }

                public override IDocumentType GetParentDocumentType()
                {
                        return InspectionType;
                }

                public override void SetNodeImages()
                {
                        ThickDisabledNodeImage = ImageLibrary.GetImage("aifNode_disabled2");
                        ThinDisabledNodeImage = ImageLibrary.GetImage("aifNodeThin_disabled2");

                        Image = ImageLibrary.GetImage("aifIcon32_inspection");
                        SmallImage = ImageLibrary.GetImage("aifIcon16_inspection");
                        ThickNodeImage = ImageLibrary.GetImage("aifNode_inspection");
                        ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_inspection");
                        GhostThickNodeImage = ImageLibrary.GetImage("aifNodeGhost_inspection");
                        GhostThinNodeImage = ImageLibrary.GetImage("aifNodeThinGhost_inspection");

                        // Assigned during the base constructor's SetNodeImages call, before this
                        // class's constructor body runs, so mTextColor is already black when
                        // RenderNode uses it.
                        mColor = Color.Yellow;
                        mTextColor = Color.Black;

                }

                /// <summary>
                /// Draw the prefered graphics of a Document Type Node.
                /// </summary>
                /// <param name="showFullNodeMode">true if the full node should be drawn, false if the small node should be drawn.</param>
                /// <param name="e">The raw node event arguments.</param>
                public override void RenderNode(bool showFullNodeMode, DrawTreeViewNodeEventArgs e)
                {
                        // override todraw our own node image and text
                        e.DrawDefault = false;

                        if (showFullNodeMode)
                        {
                                DrawThickNode(e);

                                // draw icon
                                DrawIcon(e, this.Image);
                        }
                        else
                        {
                                DrawThinNode(e);

                                // draw icon
                                DrawIcon(e, this.SmallImage);
                        }

                        // The name is drawn last, after the body and icon; inactive states still
                        // switch it to near-white inside DrawNodeName.
                        DrawNodeName(e, mTextColor);
                }

                /// <summary>
                /// The setter uses an as-cast, so a document type that is not an InspectionType
                /// leaves the node with no object.
                /// </summary>
                public IDocumentType DocumentType { get { return InspectionType; } set { InspectionType = value as InspectionType; } }
        }
}
