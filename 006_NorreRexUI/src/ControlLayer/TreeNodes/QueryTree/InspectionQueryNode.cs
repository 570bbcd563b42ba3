/*
 * Defines the inspection query node: QueryNode construction, black text, and a node type chosen by
 * appearance, with Normal giving the inspection type setting and Hashed, the default, giving the
 * inspection query setting.
 */
using NorreRex.Objects;
using NorreRex.Helpers;
using NorreRex.UI.Constants;
using System.Drawing;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.ControlLayer.TreeNodes.QueryTree
{
    public class InspectionQueryNode : QueryNode
    {
        public InspectionQueryNode(NorreRex.Objects.Query query, NodeAppearance _appearance = NodeAppearance.Hashed, bool _noData = false)
            : base(query, _appearance, _noData)
        {
            // Set after the base constructor has run, so it overrides any text color applied
            // there.
            this.NodeTextColor = Color.Black;
        }

        protected override void SetAppearance(NodeAppearance _appearance)
        {
            switch (_appearance)
            {
                case NodeAppearance.Normal:
                    NodeTypeHelper.SetToInspectionType(this);
                    break;
                case NodeAppearance.Hashed:
                   NodeTypeHelper.setToInspectionQuery(this);
                    break;
            }
        }
    }
}
