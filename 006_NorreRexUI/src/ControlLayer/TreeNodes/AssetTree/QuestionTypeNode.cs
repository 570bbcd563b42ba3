/*
 * Asset-tree nodes for question groups and question/answer pairs. QuestionTypeGroupNode wraps a
 * QuestionTypeGroup and QuestionTypeNode wraps a QuestionType; both pass updates up to their
 * parent node. When drawn, each shows a step number if it and all its ancestors are active, and
 * its name otherwise. QuestionTypeNode takes its node backgrounds from the parent document type in
 * SetNodeImage and its icons from its input method's answer type and subtype in SetQAPairIcons.
 * SetNodeImages runs them in that order so the workflow case can replace the backgrounds.
 * Assigning QuestionTypeObject re-runs only the icon selection.
 */
using System;
using System.Drawing;

using Telerik.WinControls.UI;
using Telerik.WinControls.Data;

using Biome.AIS.CDT.PresentationLayer.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.Objects.InputMethods.Workflow;
using NorreRex.UI;
using NorreRex.UI.Helpers;

using NodePaintHelper = NorreRex.UI.Helpers.TreeNodePaintHelper;

namespace NorreRex.UI.ControlLayer.TreeNodes.AssetTree
{
    public class QuestionTypeGroupNode : AIFAbstractNode
    {
        public QuestionTypeGroup QuestionTypeGroup
        {
            // The direct cast throws InvalidCastException if the stored object is not a
            // QuestionTypeGroup.
            get { return (QuestionTypeGroup)InternalAbstractNamedObject; }
            set { InternalAbstractNamedObject = value; }
        }

        public override void UpdateNode(NotifyCollectionChangedAction _action)
        {
            base.UpdateNode(_action);
            // After its own update the group passes the same action to its parent node so the
            // parent refreshes as well.
            this.ParentNode.UpdateNode(_action);
        }

        public override NodeTypeEnum NodeType
        {
            get { return NodeTypeEnum.QuestionTypeGroupNode; }
        }

        /// <summary>
        /// The group name is used for both text arguments of the base node.
        /// </summary>
        public QuestionTypeGroupNode(QuestionTypeGroup group) 
            : base(group, group.Name, group.Name)
        {
        }

        public override void SetNodeImages()
        {
            this.Image = ImageLibrary.GetImage("aifIcon32_group");
            this.SmallImage = ImageLibrary.GetImage("aifIcon16_group");

            this.ThickNodeImage = ImageLibrary.GetImage("aifNode_group");
            this.ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_group");

            this.GhostThickNodeImage = ImageLibrary.GetImage("aifNodeGhost_group");
            this.GhostThinNodeImage = ImageLibrary.GetImage("aifNodeThin_group");

            ThickDisabledNodeImage = ImageLibrary.GetImage("aifNode_disabled2");
            ThinDisabledNodeImage = ImageLibrary.GetImage("aifNodeThin_disabled2");
        }

        public override void RenderNode(bool showFullNodeMode, DrawTreeViewNodeEventArgs e)
        {
            // Default drawing is turned off; the node is drawn thick with the 32-pixel icon in
            // full mode and thin with the 16-pixel icon otherwise, then labelled.
            e.DrawDefault = false;
            if (showFullNodeMode)
            {
                DrawThickNode(e);
                DrawIcon(e, this.Image);

                // A step number is drawn only when this node and every ancestor are active; an
                // active group under an inactive parent shows its name instead.
                if (IsActive && AllAncestorsActive)
                {
                    // Group step numbers are always black, while question nodes colour theirs by
                    // whether the question is required.
                    NodePaintHelper.DrawStepNumberLarge(e, Color.Black, this);
                }
                else
                {
                    // The helper receives a zero size plus the current display mode, so the same
                    // call serves both branches.
                    NodePaintHelper.DrawNodeName(e, new Size(0, 0), this, showFullNodeMode);
                }
            }
            else
            {
                DrawThinNode(e);
                DrawIcon(e, this.SmallImage);

                if (IsActive && AllAncestorsActive)
                {
                    NodePaintHelper.DrawStepNumberSmall(e, Color.Black, this);
                }
                else
                {
                    // Same fallback as in full mode, with showFullNodeMode passed as false so the
                    // helper can lay the name out for the thin node.
                    NodePaintHelper.DrawNodeName(e, new Size(0, 0), this, showFullNodeMode);
                }
            }

        }
    }

    public class QuestionTypeNode : AIFAbstractNode
    {
        /// <summary>
        /// Recomputed on every render from QuestionType.Required, so it always matches the
        /// question's current flag.
        /// </summary>
        private Color m_requiredColor;

        public override NodeTypeEnum NodeType
        {
            get { return NodeTypeEnum.QuestionTypeNode; }
        }

        public QuestionType QuestionTypeObject
        {
            // The as cast yields null rather than throwing when the stored object is not a
            // QuestionType.
            get { return InternalAbstractNamedObject as QuestionType; }
            set
            {
                InternalAbstractNamedObject = value;
                // Re-running icon selection makes a newly assigned question show its own
                // answer-type icon; the background images from SetNodeImage are only refreshed by
                // a later SetNodeImages call.
                SetQAPairIcons();
            }
        }

        public override void UpdateNode(NotifyCollectionChangedAction _action)
        {
            base.UpdateNode(_action);
            // The null check stops the upward forwarding at a node that has no parent.
            if (ParentNode != null)
                ParentNode.UpdateNode(_action);
        }

        public bool HasDependentProgressionAnswers
        {
            get;
            set;
        }

        /// <summary>
        /// The name and BonIdentifier become the two text arguments of the base node.
        /// </summary>
        public QuestionTypeNode(QuestionType question) 
            : base(question, question.Name, question.BonIdentifier)
        {
        }

        /// <summary>
        /// Picks the 32- and 16-pixel icons from the answer type and subtype of the question's
        /// input method. The disabled images are set first, so they are assigned on every path. A
        /// question without a BiomeDataType falls back to the generic Q/A pair icons.
        /// </summary>
        private void SetQAPairIcons()
        {
          
            ThickDisabledNodeImage = ImageLibrary.GetImage("aifNode_disabled2");
            ThinDisabledNodeImage = ImageLibrary.GetImage("aifNodeThin_disabled2");
            if (QuestionTypeObject.BiomeDataType != null)
            {
                // The input method carries both strings the switches below compare against.
                AbstractInputMethod inputMethod = QuestionTypeObject.BiomeDataType.InputMethod;

                // C# string switches compare ordinally and case-sensitively, so an answer type
                // spelled in any other case, such as "text entry", falls through to the default
                // icons.
                switch (inputMethod.AnswerType)
                {
                    case "Text Entry":
                        this.Image = ImageLibrary.GetImage("CDT_QAP___TEXT__unformatted___32X32_");
                        this.SmallImage = ImageLibrary.GetImage("CDT_QAP___TEXT__unformatted___16x16_");
                        break;
                    case "Numerical Value Entry":
                        // Only the three listed subtypes set icons; any other numerical subtype
                        // leaves Image and SmallImage as they were before this call.
                        switch (inputMethod.AnswerSubType)
                        {
                            case "Integer":
                                {
                                    this.Image = ImageLibrary.GetImage("aifIconQAP32_integer");
                                    this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_integer");
                                }
                                break;
                            case "Decimal":
                                {
                                    this.Image = ImageLibrary.GetImage("aifIconQAP32_decimal");
                                    this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_decimal");
                                }
                                break;
                            case "Long":
                                {
                                    this.Image = ImageLibrary.GetImage("aifIconQAP32_timeElapsed");
                                    this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_timeElapsed");
                                }
                                break;
                        }
                        break;
                    case "Single Pick List":
                        // The default branch means every single-pick subtype other than
                        // "Hierarchical List" gets the plain pick-list icons.
                        switch (inputMethod.AnswerSubType)
                        {
                            case "Hierarchical List":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_splHierarchical");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_splHierarchical");
                                break;

                            default:
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_spl");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_spl");
                                break;
                        }
                        break;
                    case "Multi-Pick List":
                        // Same pattern as single pick: hierarchical lists get their own icons and
                        // all other subtypes the plain multi-pick ones.
                        switch (inputMethod.AnswerSubType)
                        {
                            case "Hierarchical List":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_mplHierarchical");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_mplHierarchical");
                                break;

                            default:
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_mpl");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_mpl");
                                break;
                        }
                        break;
                    // The escaped literal matches the text Date\Time with a single backslash, not
                    // a forward slash.
                    case "Date\\Time":
                        // Only the three listed subtypes set icons; any other subtype leaves the
                        // icons unchanged.
                        switch (inputMethod.AnswerSubType)
                        {
                            case "Date only":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_date");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_date");
                                break;

                            case "Time only":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_time");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_time");
                                break;

                            case "Date and Time":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_dateTime");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_dateTime");
                                break;
                        }
                        break;
                    case "Photograph":
                        // Only "Single" and "Multiple" are handled; any other photograph subtype
                        // leaves the icons unchanged.
                        switch (inputMethod.AnswerSubType)
                        {
                            case "Single":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_photo");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_photo");
                                break;

                            case "Multiple":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_photoMulti");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_photoMulti");
                                break;
                        }
                        break;
                    case "Video":
                        this.Image = ImageLibrary.GetImage("aifIconQAP32_video");
                        this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_video");
                        break;
                    case "Audio":
                        this.Image = ImageLibrary.GetImage("aifIconQAP32_audio");
                        this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_audio");
                        break;
                    case "Signature":
                        // "On Graphic" gets the photo-signature icons and every other subtype the
                        // text-signature ones.
                        switch (inputMethod.AnswerSubType)
                        {
                            case "On Graphic":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_signaturePhoto");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_signaturePhoto");
                                break;

                            default:
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_signatureText");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_signatureText");
                                break;
                        }
                        break;

                    case "Summary":
                        this.Image = ImageLibrary.GetImage("aifIconQAP32_formattedDataGrid");
                        this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_formattedDataGrid");
                        break;

                    case "Free Draw":
                        // Free Draw reuses the signature icons; with no default branch, a subtype
                        // other than the two listed leaves the icons unchanged.
                        switch (inputMethod.AnswerSubType)
                        {
                            case "On Graphic":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_signaturePhoto");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_signaturePhoto");
                                break;

                            case "Simple":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_signatureText");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_signatureText");
                                break;

                        }
                        break;

                    case "Boolean":
                        // Two-value booleans; a subtype other than "Yes/No" or "True/False" sets
                        // no icon.
                        switch (inputMethod.AnswerSubType)
                        {
                            case "Yes/No":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_y_n");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_y_n");
                                break;

                            case "True/False":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_t_f");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_t_f");
                                break;
                        }
                        break;

                    case "Boolean_NA":
                        // Three-value booleans with an NA option, matched on the exact subtype
                        // strings; others set no icon.
                        switch (inputMethod.AnswerSubType)
                        {
                            case "Yes/No/NA":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_y_n_na");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_y_n_na");
                                break;

                            case "True/False/NA":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_t_f_na");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_t_f_na");
                                break;
                        }
                        break;

                    case "Math":
                        this.Image = ImageLibrary.GetImage("aifIconQAP32_math");
                        this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_math");
                        break;

                    case "Informational":
                        // Text and photo informational items get separate icons; any other subtype
                        // leaves the icons unchanged.
                        switch (inputMethod.AnswerSubType)
                        {
                            case "Text":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_information");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_information");
                                break;

                            case "Photo":
                                this.Image = ImageLibrary.GetImage("aifIconQAP32_informationPhoto");
                                this.SmallImage = ImageLibrary.GetImage("aifIconQAP16_informationPhoto");
                                break;
                        }
                        break;

                    case "File":
                        this.Image = ImageLibrary.GetImage("FileBucketIcon32");
                        this.SmallImage = ImageLibrary.GetImage("FileBucketIcon");
                        break;

                    case "Workflow":
                        // Workflow steps also replace the thick and thin backgrounds chosen by
                        // SetNodeImage. This only holds because SetNodeImages calls SetNodeImage
                        // first; the ghost images keep the values SetNodeImage chose.
                        this.ThickNodeImage = ImageLibrary.GetImage("aifNode_workflowstep");
                        this.ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_workflowstep");
                        
                        // The runtime type of the input method decides the icon, and the first
                        // matching check wins. If none matches, the icons stay unchanged while the
                        // backgrounds above have still been switched.
                        if (inputMethod is PersistanceWorkflowStep)
                        {
                            this.Image = ImageLibrary.GetImage("aifIconWFS32_persistance");
                            this.SmallImage = ImageLibrary.GetImage("aifIconWFS16_persistance");
                        }
                        else if (inputMethod is BlobPersistanceWorkflowStep)
                        {
                            this.Image = ImageLibrary.GetImage("aifIconWFS32_persistance");
                            this.SmallImage = ImageLibrary.GetImage("aifIconWFS16_persistance");
                        }
                        else if (inputMethod is CacheBuildWorkflowStep)
                        {
                            this.Image = ImageLibrary.GetImage("FileBucketIcon32");
                            this.SmallImage = ImageLibrary.GetImage("FileBucketIcon");
                        }
                        else if (inputMethod is CustomWorkflowStep)
                        {
                            this.Image = ImageLibrary.GetImage("aifIconWFS32_custom");
                            this.SmallImage = ImageLibrary.GetImage("aifIconWFS16_custom");
                        }
                        else if (inputMethod is ListWorkflowStep)
                        {
                            this.Image = ImageLibrary.GetImage("aifIconWFS32_custom");
                            this.SmallImage = ImageLibrary.GetImage("aifIconWFS16_custom");
                        }
                        else if (inputMethod is EmailWorkflowStep)
                        {
                            this.Image = ImageLibrary.GetImage("aifIconWFS32_email");
                            this.SmallImage = ImageLibrary.GetImage("aifIconWFS16_email");
                        }
                        else if (inputMethod is IncrementalCacheWorkflowStep)
                        {
                            this.Image = ImageLibrary.GetImage("aifIconWFS32_persistance");
                            this.SmallImage = ImageLibrary.GetImage("aifIconWFS16_persistance");
                        }
                        else if (inputMethod is InstantiationWorkflowStep)
                        {
                            this.Image = ImageLibrary.GetImage("aifIconWFS32_instantiation");
                            this.SmallImage = ImageLibrary.GetImage("aifIconWFS16_instantiation");
                        }
                        else if (inputMethod is ReportGenerationWorkflowStep)
                        {
                            this.Image = ImageLibrary.GetImage("aifIconWFS32_generation");
                            this.SmallImage = ImageLibrary.GetImage("aifIconWFS16_generation");
                        }
                        else if (inputMethod is ReportingMediaRequestWorkflowStep)
                        {
                            this.Image = ImageLibrary.GetImage("aifIconWFS32_reportPersistance");
                            this.SmallImage = ImageLibrary.GetImage("aifIconWFS16_reportPersistance");
                        }
                        else if (inputMethod is ReportRenderWorkflowStep)
                        {
                            this.Image = ImageLibrary.GetImage("aifIconWFS32_reportPersistance");
                            this.SmallImage = ImageLibrary.GetImage("aifIconWFS16_reportPersistance");
                        }
                        break;

                    default:
                        // Any answer type not listed above gets the generic Q/A pair icons.
                        this.Image = ImageLibrary.GetImage("CDT___Q_A_Pair__32_x_32_");
                        this.SmallImage = ImageLibrary.GetImage("CDT__QAPAIR_16_X_16");
                        break;
                }
            }
            else
            {
                // Same generic icons as the default case, used when the question has no data type
                // to inspect.
                this.Image = ImageLibrary.GetImage("CDT___Q_A_Pair__32_x_32_");
                this.SmallImage = ImageLibrary.GetImage("CDT__QAPAIR_16_X_16");
            }
        }

        public override void SetNodeImages()
        {        
            // Order matters: backgrounds are set first so that SetQAPairIcons can overwrite them
            // for workflow steps.
            SetNodeImage();
            SetQAPairIcons();
        }

        public override void RenderNode(bool showFullNodeMode, DrawTreeViewNodeEventArgs e)
        {
            // Default drawing is turned off; the required flag then picks red or blue, and that
            // colour is used only for the step number.
            e.DrawDefault = false;

            // Set the required color.
            if (QuestionTypeObject.Required)
                m_requiredColor = Color.Red;
            else
                m_requiredColor = Color.Blue;

            // Draw the node accordingly.
            if (showFullNodeMode)
            {
                DrawThickNode(e);
                DrawIcon(e, this.Image);

                // Required questions get a red step number and others a blue one; if this node or
                // any ancestor is inactive, the name is drawn instead and the colour is not used.
                if (IsActive && AllAncestorsActive)
                {
                    NodePaintHelper.DrawStepNumberLarge(e, m_requiredColor, this);
                }
                else
                {
                    NodePaintHelper.DrawNodeName(e, new Size(0, 0), this, showFullNodeMode);
                }
            }
            else
            {
                DrawThinNode(e);
                DrawIcon(e, this.SmallImage);

                // Thin-node counterpart of the check above, using the small step-number drawing.
                if (IsActive && AllAncestorsActive)
                {
                    NodePaintHelper.DrawStepNumberSmall(e, m_requiredColor, this);
                }
                else
                {
                    NodePaintHelper.DrawNodeName(e, new Size(0, 0), this, showFullNodeMode);
                }
            }
        }

        /// <summary>
        /// Chooses the node background images from the document type returned by
        /// GetParentDocumentType: one set for an ItemType and another for every other case.
        /// </summary>
        public void SetNodeImage()
        {
            // If this is an Asset Property we need to show a different image
            IDocumentType parentDocumentType = GetParentDocumentType();

            // For item types the normal images are reused as the ghost images, so ghost and normal
            // nodes look the same.
            if (parentDocumentType is ItemType)
            {
                this.ThickNodeImage = ImageLibrary.GetImage("aifNode_assetPropQAPair");
                this.ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_assetPropQAPair");

                this.GhostThickNodeImage = ImageLibrary.GetImage("aifNode_assetPropQAPair");
                this.GhostThinNodeImage = ImageLibrary.GetImage("aifNodeThin_assetPropQAPair");
            }
            else
            {
                // Any other document type, including a null result, gets the Q/A pair backgrounds
                // with separate ghost variants.
                this.ThickNodeImage = ImageLibrary.GetImage("aifNode_QAPair_ADQs");
                this.ThinNodeImage = ImageLibrary.GetImage("aifNodeThin_QAPair_ADQs");

                this.GhostThickNodeImage = ImageLibrary.GetImage("aifNodeGhost_QAPair_ADQs");
                this.GhostThinNodeImage = ImageLibrary.GetImage("aifNodeThinGhost_QAPair_ADQs");
            }
        }
    }
}
