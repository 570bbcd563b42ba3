/*
 * Defines the asset query node, which reuses QueryNode construction and picks its node type by
 * appearance: Normal gives the asset type setting, Hashed (the default) the asset query setting.
 */
using NorreRex.UI.Constants;
using NorreRex.Objects;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.ControlLayer.TreeNodes.QueryTree
{
    public class AssetQueryNode : QueryNode
    {
        public AssetQueryNode(NorreRex.Objects.Query query, NodeAppearance _appearance = NodeAppearance.Hashed, bool _noData = false)
            : base(query, _appearance, _noData)
        {
        }

        protected override void SetAppearance(NodeAppearance _appearance)
        {
            // Any other appearance value leaves the node type untouched.
            switch (_appearance)
            {
                case NodeAppearance.Normal:
                    NodeTypeHelper.SetToAssetType(this);
                    break;
                case NodeAppearance.Hashed:
                    NodeTypeHelper.setToAssetQuery(this);
                    break;
            }
        }
    }
}
