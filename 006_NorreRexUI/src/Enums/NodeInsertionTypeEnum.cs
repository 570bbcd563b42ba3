namespace NorreRex.UI.Enums
{
    /// <summary>
    /// This enumeration defines the type of insertion of siblings in a tree view tool
    /// </summary>
    public enum NodeInsertionTypeEnum
    {
        /// <summary>
        /// Tells to insert the newly created element as a child (den down tree)
        /// </summary>
        CHILD,
        /// <summary>
        /// Tells to insert the newly created element as a sibling (next to the selected element)
        /// </summary>
        SIBLING,
        /// <summary>
        /// Tells to insert the newly created element as a dependent (Under the selected element)
        /// </summary>
        DEPENDENT,
        /// <summary>
        /// Tells to insert the newly created element as a child at the end of the selected node list
        /// </summary>
        ADD
    } ;
}
