/*
 * Top-level client node of the asset tree, wrapping a Client. Both upward searches in the base
 * class end here: GetParentDocumentType returns null, and the ancestor-active check stops at a
 * ClientNode. Rendering draws the body and icon, then the name in white.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.Helpers;
using Telerik.WinControls.UI;
using Biome.AIS.CDT.PresentationLayer.Enums;

namespace NorreRex.UI.ControlLayer.TreeNodes.AssetTree
{
        public class ClientNode : AIFAbstractNode
        {
            public override Biome.AIS.CDT.PresentationLayer.Enums.NodeTypeEnum NodeType { get { return Biome.AIS.CDT.PresentationLayer.Enums.NodeTypeEnum.ClientNode; } }
            /// <summary>
            /// The getter uses a direct cast, so an object that is not a Client throws
            /// InvalidCastException.
            /// </summary>
            public Client Client  { get { return (Client)InternalAbstractNamedObject; } set { InternalAbstractNamedObject = value; } }
            public ClientNode (Client client) : base(client, client.Name, client.Name) { }

            public override IDocumentType GetParentDocumentType()
            {
                // Stops the recursive document-type lookup of any descendant that reaches this
                // node.
                return null;
            }

            /// <summary>
            /// Unlike the base constructor's other callers, this override also sets ghost images
            /// and uses the first disabled image set.
            /// </summary>
            public override void SetNodeImages()
            {
                Image = ImageLibrary.GetImage("aifIcon32_enterprise");
                SmallImage = ImageLibrary.GetImage("CDT___Company_icon__16_x_16_"); 
                ThickNodeImage = ImageLibrary.GetImage("aifNode_enterprise");
                ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_enterprise");
                GhostThickNodeImage = ImageLibrary.GetImage("aifNodeGhost_enterprise");
                GhostThinNodeImage = ImageLibrary.GetImage("aifNodeThinGhost_enterprise");
                ThickDisabledNodeImage = ImageLibrary.GetImage( "aifNode_disabled1");
                ThinDisabledNodeImage = ImageLibrary.GetImage( "aifNodeThin_disabled1");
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

                // Drawn after the body and icon. White is kept unless DrawNodeName switches to
                // near-white for an inactive state.
                DrawNodeName(e, Color.White);

            }
        }
}
