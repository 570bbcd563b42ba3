/*
 * Defines two asset-tree nodes that wrap document objects and draw themselves: DocumentGroupNode
 * wraps a DocumentTypeGroup and FormTypeNode wraps a FormType. Each keeps its object in the base
 * node's InternalAbstractNamedObject and reads it back through a typed property that casts it.
 * SetNodeImages loads the icons and node backgrounds from ImageLibrary. RenderNode then draws with
 * those images: the large icon on the thick node in full mode, the small icon on the thin node
 * otherwise. Images therefore need to be set before the node is rendered.
 */
using System.Drawing;

using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

using Biome.AIS.CDT.PresentationLayer.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.Helpers;
using NorreRex.UI.Interfaces;

using NodePaintHelper = NorreRex.UI.Helpers.TreeNodePaintHelper;

namespace NorreRex.UI.ControlLayer.TreeNodes.AssetTree
{
    public class DocumentGroupNode : AIFAbstractNode
    {
        private Color mColor;
        private Color mTextColor;

        public override NodeTypeEnum NodeType
        {
            get { return NodeTypeEnum.DocumentGroupNode; }
        }

        public DocumentTypeGroup DocumentGroup
        {
            // The direct cast throws InvalidCastException if the stored object is not a
            // DocumentTypeGroup; it does not return null.
            get { return (DocumentTypeGroup)InternalAbstractNamedObject; }
            set { InternalAbstractNamedObject = value; }
        }

        /// <summary>
        /// ftg.Name is passed as both text arguments of the base node; a null ftg throws
        /// NullReferenceException before the base constructor runs.
        /// </summary>
        public DocumentGroupNode(DocumentTypeGroup ftg)
            : base(ftg, ftg.Name, ftg.Name)
        {
        }    

        public override void SetNodeImages()
        {
            ThickDisabledNodeImage = ImageLibrary.GetImage("aifNode_disabled2");
            ThinDisabledNodeImage = ImageLibrary.GetImage("aifNodeThin_disabled2");

            this.Image = ImageLibrary.GetImage("aifIcon32_drillDown");
            this.SmallImage = ImageLibrary.GetImage("aifIcon16_drillDown");

            this.ThickNodeImage = ImageLibrary.GetImage("aifNode_drillDown");
            this.ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_drillDown");

            this.GhostThickNodeImage = ImageLibrary.GetImage("aifNodeGhost_drillDown");
            this.GhostThinNodeImage = ImageLibrary.GetImage("aifNodeThinGhost_drillDown");

            mColor = Color.PaleGoldenrod;
            // mTextColor is the colour RenderNode passes to DrawNodeName, so group names are drawn
            // in black.
            mTextColor = Color.Black;
        }

        /// <summary>
        /// True only when the immediate Parent is itself a DocumentGroupNode; ancestors above the
        /// parent are not examined, and a node with no parent gives false.
        /// </summary>
        public bool hasInspectionAncestor
        {
            get
            {
                if (Parent is DocumentGroupNode)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Scans only the direct children and stops at the first match; with no children the result
        /// stays false.
        /// </summary>
        public bool hasChildFormTypes
        {
            get
            {
                bool res = false;

                // The foreach casts every child to AIFAbstractNode, so a child of any other type
                // would throw InvalidCastException here.
                foreach (AIFAbstractNode node in base.Nodes)
                {
                    // Exact type comparison: a child whose type derives from FormTypeNode does not
                    // count as a match.
                    if (node.GetType() == typeof(FormTypeNode))
                    {
                        res = true;
                        break;
                    }
                }
                return res;
            }
        }

        public override void RenderNode(bool showFullNodeMode, DrawTreeViewNodeEventArgs e)
        {
            // Turns off the default drawing so the node shape, icon and name painted below are
            // what appears.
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

            DrawNodeName(e, mTextColor);
        }
    }


    public class FormTypeNode : AIFAbstractNode, IContainsDocumentType
    {

        public FormType FormType
        {
            get { return (FormType)InternalAbstractNamedObject; }
            set { InternalAbstractNamedObject = value; }
        }

        public override NodeTypeEnum NodeType
        {
            get { return NodeTypeEnum.FormTypeNode; }
        }

        /// <summary>
        /// Unlike the group node, the second text argument is BonIdentifier rather than the name.
        /// </summary>
        public FormTypeNode(FormType formType) 
            : base(formType, formType.Name, formType.BonIdentifier)
        {
        }

        public override IDocumentType GetParentDocumentType()
        {
            // Returns the node's own FormType as the parent document type; the as cast yields null
            // if it does not implement IDocumentType.
            return FormType as IDocumentType;
        }
 
        public override void SetNodeImages()
        {
            this.Image = ImageLibrary.GetImage("aifIcon32_form");
            this.SmallImage = ImageLibrary.GetImage("aifIcon16_form");

            this.ThickNodeImage = ImageLibrary.GetImage("aifNode_form");
            this.ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_form");

            this.GhostThickNodeImage = ImageLibrary.GetImage("aifNodeGhost_form");
            this.GhostThinNodeImage = ImageLibrary.GetImage("aifNodeThinGhost_form");

            ThickDisabledNodeImage = ImageLibrary.GetImage("aifNode_disabled2");
            ThinDisabledNodeImage = ImageLibrary.GetImage("aifNodeThin_disabled2");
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

        public IDocumentType DocumentType
        {
            get { return FormType; }
            // The as cast stores null for any value that is not a FormType, rather than throwing.
            set { FormType = (value as FormType);}
        }
    }


}
