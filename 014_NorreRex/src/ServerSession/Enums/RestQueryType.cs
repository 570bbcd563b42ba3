/*
 * Kinds of REST query: all items, a list, or a geographic box.
 */
namespace NorreRex.ServerSession.Enums
{
    public enum RestQueryType
    {
        All = 0, 
        List = 1,
        Geobox = 2,
    }
}
