namespace NorreRex.UI.Enums
{
    /// <summary>
    /// Use this enums for the MoveTreeNode function to move nodes in any of 4 directions
    /// </summary>
    public enum MoveDirections
    {
        /// <summary>
        /// MoveUp is zero, so it is the default for an unassigned value.
        /// </summary>
        MoveUp,
        MoveDown,
        MoveLeft,
        MoveRight
    }
}
