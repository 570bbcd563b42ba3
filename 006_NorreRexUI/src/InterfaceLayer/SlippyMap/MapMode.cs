namespace NorreRex.UI.InterfaceLayer.SlippyMap
{
    /// <summary>
    /// Defines the Mode of use of the slippy map
    /// </summary>
    public enum MapMode
    {
        /// <summary>
        /// It is currently in move mode : You can move the map on the drawing board
        /// </summary>
        Move,
        /// <summary>
        /// It is currently in View Selection mode
        /// </summary>
        ViewSelection,
        /// <summary>
        /// It is currently in select mode
        /// </summary>
        Select,
        /// <summary>
        /// Check mode can select zones on map
        /// </summary>
        Check
    }
}
