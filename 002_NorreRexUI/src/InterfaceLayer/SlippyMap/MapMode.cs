/*
 * Map interaction modes; Move is 0 and is the default value.
 */
namespace NorreRex.UI.InterfaceLayer.SlippyMap
{
    public enum MapMode
    {
        Move, SelectPoint
    }
}
