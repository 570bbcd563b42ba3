/*
 * Suite application that can also supply a bitmap for its tile.
 */
using System.Drawing;

namespace NorreRex.Interfaces
{
    public interface IPluginSuiteApplication : ISuiteApplication
    {
        Bitmap GetTileIcon();
    }
}
