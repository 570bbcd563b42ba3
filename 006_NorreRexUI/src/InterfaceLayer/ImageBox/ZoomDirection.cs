namespace NorreRex.UI.InterfaceLayer.ImageBox
{
    /// <summary>
    /// Enumeration of zoom direction
    /// </summary>
    public enum ZoomDirection
    {
        /// <summary>
        /// In zoom
        /// </summary>
        In,
        /// <summary>
        /// Out zoom
        /// </summary>
        Out
    };
}
