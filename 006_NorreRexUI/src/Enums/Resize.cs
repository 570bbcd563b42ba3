namespace NorreRex.UI.Enums
{
    /// <summary>
    /// Determine which part of a component gets to be resized in case the GUI is rediemsensionned
    /// </summary>
    public enum Resize
    {
        HEIGHT,
        WIDTH,
        /// <summary>
        /// Values are 0, 1 and 2, not bit flags, so BOTH is its own value.
        /// </summary>
        BOTH
    }
}
