/*
 * Chooses between a Normal and a Hashed appearance for query tree nodes.
 */
namespace NorreRex.UI.ControlLayer.TreeNodes.QueryTree
{
    public enum NodeAppearance
    {
        Normal,
        Hashed
    }
}
