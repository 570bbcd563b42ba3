/*
 * Builds a row view for a data row from a supplied context object.
 */
using NorreRex.UI.ControlLayer.BiomeListViews;

namespace NorreRex.UI.ControlLayer.Interfaces
{
    public interface IListViewFactory
    {
        BiomeRowView CreateInstance(BiomeDataRow _dataRow, object _context);
    }
}
