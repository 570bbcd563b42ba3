/*
 * Builds a group-query header node with one child per query, each made by NodeFactory, in list
 * order; an empty list gives a header with no children.
 */
using System.Collections.Generic;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Factories;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.ControlLayer.TreeNodes.QueryTree
{
	public class QueryDestinationNode : AbstractNode
	{
		public QueryDestinationNode(List<NorreRex.Objects.Query> queries, string text)
		{
			this.Text = text;
			
			NodeTypeHelper.setToGroupQuery(this);
			foreach (NorreRex.Objects.Query query in queries)
			{
				AbstractNode node = NodeFactory.CreateQueryNode(query);

				this.Nodes.Add(node);
			}
		}
	}
}
