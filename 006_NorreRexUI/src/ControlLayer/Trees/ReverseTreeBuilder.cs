using System;
using System.Collections.Generic;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.ControlLayer.Factories;

namespace NorreRex.UI.ControlLayer.Trees
{
    /// <summary>
    /// This class has a static method that will take the given list of AbstractNamedObject's
    /// </summary>
    public static class ReverseTreeBuilder
    {
        #region Fields
        /// <summary>
        /// Maps an object's Guid to the node already placed for it. It is static, so every call
        /// shares it until the next buildTree resets it.
        /// </summary>
        private static Dictionary<Guid, BaseNode> _placedNodeLookup;
        #endregion

        #region Public Static Methods
        /// <summary>
        /// Creates a node for each object in the given list and attaches it
        /// below the node built for that object.
        /// </summary>
        public static List<BaseNode> buildTree(List<AbstractNamedObject> items, bool displayDeactivated)
        {
            // A fresh lookup per call, so nodes from an earlier build are never reused.
            _placedNodeLookup = new Dictionary<Guid, BaseNode>();

            // people most care about what was sent down,
            // as such, these root nodes will be given their actual
            // object - better function for user.
            BaseNode root;
            BaseNode node;
            foreach (AbstractNamedObject obj in items)
            {
                root = NodeFactory.createNode(obj);
                node = recursiveReverseBuild(obj);
                // Each list item gets two nodes: the one from recursiveReverseBuild, and a second
                // one made here and attached below it.
                node.Nodes.Add(root);
            }

            return null;
        }
        #endregion

        #region Private Static Methods
        private static BaseNode recursiveReverseBuild(AbstractNamedObject obj)
        {
            // An object already placed returns its existing node, so a shared ancestor appears
            // only once.
            if (_placedNodeLookup.ContainsKey(obj.Guid))
            {
                return _placedNodeLookup[obj.Guid];
            }
            else
            {
                BaseNode node = NodeFactory.createNode(obj);
                BaseNode p = recursiveReverseBuild(obj);
                p.Nodes.Add(node);
                _placedNodeLookup.Add(obj.Guid, node);
                return node;
            }
        }
        #endregion
    }
}
