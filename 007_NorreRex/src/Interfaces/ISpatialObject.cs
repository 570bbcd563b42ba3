/*
 * Converts a spatial object to geometry text and parses it back.
 */
namespace NorreRex.Interfaces
{
    public interface ISpatialObject
    {
        string GetGeometryText();
        void ParseGeometryText(string geometryText);
    }
}
