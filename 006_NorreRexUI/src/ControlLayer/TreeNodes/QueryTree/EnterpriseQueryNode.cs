/*
 * Builds an enterprise-level node named after a client and, when asked to load children, adds one
 * "Desktop Queries" child holding the party manager's queries sorted by SequenceNumber.
 */
using System.Linq;
using NorreRex.Controllers;
using NorreRex.Objects;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.ControlLayer.TreeNodes.QueryTree
{
    public class EnterpriseQueryNode : AbstractNode
    {
        public Client mClient;

        public EnterpriseQueryNode(Client client, bool loadGroupsAndChildren)
        {
            mClient = client;

            this.Text = client.Name;
            NodeTypeHelper.setToEnterprise(this);
            if (loadGroupsAndChildren)
            {
                var pm = MobileCoreController.GetInstance().PartyManager;
                // OrderBy is ascending and stable, so queries with equal SequenceNumber keep their
                // list order; for example 3, 1a, 1b becomes 1a, 1b, 3.
                BiomeDictionary<NorreRex.Objects.Query> queries = pm.GetQueries();
                //add this node's child groups
                var destinationNode = new QueryDestinationNode(queries.GetList().OrderBy(l => l.SequenceNumber).ToList(),
                                                               "Desktop Queries");
                this.Nodes.Add(destinationNode);
            }
        }
    }
}
