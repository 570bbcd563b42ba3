using System.Drawing;

namespace NorreRex.UI.InterfaceLayer.RescoCells
{
    /// <summary>
    /// Provides the information about the editor's controls dimensions.
    /// Usefull in case the exact editing location must be retrieved
    /// </summary>
    public interface ICellAlignable
    {
        /// <summary>
        /// Returns the dimensions of the control in the windows referential
        /// </summary>
        Rectangle GetFinalDimensions();
    }
}
