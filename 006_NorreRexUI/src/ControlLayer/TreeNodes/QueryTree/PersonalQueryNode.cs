/*
 * Declares an internal class whose only member is an empty constructor.
 */
using NorreRex.Managers;

namespace NorreRex.UI.ControlLayer.TreeNodes.QueryTree
{
    class PersonalQueryNode
    {
        public PersonalQueryNode()
        {

        }
    }
}
