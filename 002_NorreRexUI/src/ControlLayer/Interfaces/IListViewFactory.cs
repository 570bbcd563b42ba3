using NorreRex.UI.ControlLayer.NormelorListViews;

namespace NorreRex.UI.ControlLayer.Interfaces
{
    /// <summary>
    /// Builds a row view for a data row. The context is passed as an untyped object.
    /// </summary>
    public interface IListViewFactory
    {
        NormelorRowView CreateInstance(NormelorDataRow _dataRow, object _context);
    }
}
