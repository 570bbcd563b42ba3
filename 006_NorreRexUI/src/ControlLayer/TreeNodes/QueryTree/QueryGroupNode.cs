/*
 * Declares an internal AbstractNode subclass with only an empty constructor.
 */
namespace NorreRex.UI.ControlLayer.TreeNodes.QueryTree
{
    class QueryGroupNode : AbstractNode
    {
        public QueryGroupNode()
        {

        }
    }
}
