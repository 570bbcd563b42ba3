namespace NorreRex.UI.InterfaceLayer.ImageBox
{
    /// <summary>
    /// Defines pen's action on schema
    /// </summary>
    public enum PenMode
    {
        /// <summary>
        /// Move mode where it tests any point on schema and moves it
        /// </summary>
        Move,
        /// <summary>
        /// Draw mode where it may modify the schema
        /// </summary>
        Draw,
        /// <summary>
        /// Crop mode where it may crop the schema
        /// </summary>
        Crop,
        /// <summary>
        /// Shapes mode where it may put a shape on the schema
        /// </summary>
        Shapes,
        /// <summary>
        /// None mode where it does nothing
        /// </summary>
        None
    };
}
