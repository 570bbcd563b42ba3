namespace NorreRex.UI.InterfaceLayer.ImageBox
{
    /// <summary>
    /// Defines a shape to give
    /// </summary>
    public enum Shape
    {
        /// <summary>
        /// A circle
        /// </summary>
        Circle,
        /// <summary>
        /// A square
        /// </summary>
        Square,
        /// <summary>
        /// A line
        /// </summary>
        Line,
        /// <summary>
        /// An arrow
        /// </summary>
        Arrow
    };
}
