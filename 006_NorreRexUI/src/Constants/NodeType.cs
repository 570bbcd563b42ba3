/*
 * Holds string constants whose values equal their own names. They match the NodeTypeEnum member
 * names except AbstractNode and ActionNode, so a string compared with one of these gives the same
 * result as comparing it with that enum member's ToString().
 */
namespace NorreRex.UI.Constants
{
    /// <summary>
    /// Being const, each value is copied into calling assemblies at compile time, so changing one
    /// needs those callers rebuilt.
    /// </summary>
    public static class NodeType
    {
        public const string ClientNode = "ClientNode";
        public const string ItemTypeNode = "ItemTypeNode";
        public const string ItemParameterNode = "ItemParameterNode";
        public const string DocumentGroupNode = "DocumentGroupNode";
        public const string InspectionTypeNode = "InspectionTypeNode";
        public const string FormTypeNode = "FormTypeNode";
        public const string QuestionTypeGroupNode = "QuestionTypeGroupNode";
        public const string QuestionTypeNode = "QuestionTypeNode";
        public const string DependentProgressionNode = "DependentProgressionNode";
        public const string SystemGroupNode = "SystemGroupNode";
        public const string SubSystemGroupNode = "SubSystemGroupNode";
        public const string ListTypeGroupNode = "ListTypeGroupNode";
        public const string ListNode = "ListNode";
        public const string FormattedTextEntryNode = "FormattedTextEntryNode";
        public const string FormattedTextGroupNode = "FormattedTextGroupNode";
        public const string FormattedTextSystemGroupNode = "FormattedTextSystemGroupNode";
        public const string TriggerNode = "TriggerNode";
    }
}
