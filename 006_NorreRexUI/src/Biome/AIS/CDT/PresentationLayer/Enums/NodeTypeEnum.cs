/*
 * Lists the node kinds the presentation layer tells apart. Members take values 0 upward in
 * declaration order, so inserting or reordering members shifts their numbers.
 */
namespace Biome.AIS.CDT.PresentationLayer.Enums
{
    public enum NodeTypeEnum
    {
        AbstractNode,
        ClientNode,
        DependentProgressionNode,
        InspectionTypeNode,

        DocumentGroupNode,
        FormTypeNode,

        QuestionTypeGroupNode,
        QuestionTypeNode,
        ItemTypeNode,
        ItemParameterNode,

        ListNode,
        ListTypeGroupNode,

        SubSystemGroupNode,
        SystemGroupNode,

        FormattedTextSystemGroupNode,
        FormattedTextGroupNode,
        FormattedTextEntryNode,
        TriggerNode,
        /// <summary>
        /// ActionNode and AbstractNode have no matching string in NorreRex.UI.Constants.NodeType.
        /// </summary>
        ActionNode
    }
}
