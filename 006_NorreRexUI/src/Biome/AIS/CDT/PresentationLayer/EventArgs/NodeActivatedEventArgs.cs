/*
 * Event data carrying an asset tree node, whose activation flag is read from that node.
 */
using System;

using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;

namespace Biome.AIS.CDT.PresentationLayer.EventArgs
{
    public class NodeActivatedEventArgs : System.EventArgs
    {
        public NodeActivatedEventArgs(AIFAbstractNode node)
        {
            Node = node;
        }

        public AIFAbstractNode Node { get; private set; }
        public bool Activated
        {
            get
            {
                // Read live on each access rather than captured at construction, so it reflects
                // the node's current state.
                return Node.IsActive;
            }
        }

    }
}
