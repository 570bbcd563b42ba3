#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.ControlLayer.TreeNodes.ListTree;
using NorreRex.UI.Enums;
using NorreRex.UI.Managers;
using Telerik.WinControls.UI;
using NorreRex.Helpers;

#endregion

namespace NorreRex.UI.InterfaceLayer.Trees
{
    /// <summary>
    /// Tree of a client's list groups and list types that can report the selected list type and
    /// build new nodes.
    /// </summary>
    public class ListTree : AbstractTree
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ListTree()
        {
            m_nodeManager = new NodeManager(this, null);
        }

        #endregion

        #region methods

        /// <summary>
        /// Loads the list tree with the given list groups and list types based on the given client.
        /// </summary>
        /// <param name="_client">the client</param>
        /// <param name="_listGroups">the list groups</param>
        /// <param name="_listTypes">the list types</param>
        public void LoadTree(Client _client, BiomeDictionary<ListTypeGroup> _listGroups, BiomeDictionary<ListType> _listTypes)
        {
            //Determine the list groups that are in the hierarchy
            m_listTypeGroupsInHierarchy =  ListTypeGroupHelper.GetListTypesWithHierarchy(_client.Guid, _listGroups, _listTypes);
            // Adds the groups found for Guid.Empty to the client's own groups, so both sets are
            // sorted together by sequence and placed under the same two top-level nodes.
            m_listTypeGroupsInHierarchy.AddRange(ListTypeGroupHelper.GetListTypesWithHierarchy(Guid.Empty, _listGroups, _listTypes));

            //Setup the root client node
            NorreRex.UI.ControlLayer.TreeNodes.AssetTree.ClientNode clientNode = new NorreRex.UI.ControlLayer.TreeNodes.AssetTree.ClientNode(_client);
            // Nodes is not cleared here, so each call adds another client root.
            Nodes.Add(clientNode);

            //Setup the system groups list node
            ListSystemNode systemNodes = new ListSystemNode(_client, "System Groups - Organized by Groups", false);
            systemNodes.Image = Images.aifIcon32_listGroups_system;
            systemNodes.SmallImage = Images.aifIcon16_groups_system;
            clientNode.Nodes.Add(systemNodes);

            //Setup the user-defined list groups list node
            ListSystemNode userDefinedGroupsNode = new ListSystemNode(_client, "User-Defined Lists - Organized by Groups", true);
            userDefinedGroupsNode.Image = Images.aifIcon32_groups_userDefined;
            userDefinedGroupsNode.SmallImage = Images.aifIcon16_groups_userDefined;
            clientNode.Nodes.Add(userDefinedGroupsNode);

            //Populate the system groups and user defined groups nodes with the appropriate hierarchical list group and lists
            foreach (ListTypeGroup g in ListHelper.GetListSortedBySequence(m_listTypeGroupsInHierarchy))
            {
                // Inactive and Compatibility groups are left out at this level, along with their
                // whole subtree. Nested groups are only filtered on Active, not on type.
                if (g.Active && g.GroupType != ListTypeGroupType.Compatibility)
                {
                    ListTypeGroupNode node = new ListTypeGroupNode(g);

                    // Every group type other than UserDefined goes under the system node.
                    if (g.GroupType != ListTypeGroupType.UserDefined)
                    {
                        systemNodes.Nodes.Add(node);
                    }
                    else
                    {
                        userDefinedGroupsNode.Nodes.Add(node);
                    }

                    node.Nodes.AddRange(GetChildNodes(g));
                }
            }

            // Selection is set only after the tree is fully built.
            SelectedNode = clientNode;
        }
        
        /// <summary>
        /// Gets the child nodes of the given list type group.
        /// </summary>
        /// <param name="_listTypeGroup">the list type group.</param>
        /// <returns>returns the nodes of the active child groups and list types, sorted by sequence.</returns>
        public IEnumerable<RadTreeNode> GetChildNodes(ListTypeGroup _listTypeGroup)
        {
            List<RadTreeNode> nodes = new List<RadTreeNode>();
            // Child groups and list types are merged into one ISequenceObject list so a single
            // sort by sequence interleaves them rather than listing groups before lists.
            List<ISequenceObject> sequenceObjects = _listTypeGroup.ListTypeGroups.GetList().ConvertListToType<ISequenceObject, ListTypeGroup>();
            sequenceObjects.AddRange(_listTypeGroup.ListTypes.GetList().ConvertListToType<ISequenceObject, ListType>());
            
            foreach (ISequenceObject o in ListHelper.GetListSortedBySequence<ISequenceObject>(sequenceObjects))
            {
                if (o is ListTypeGroup)
                {
                    ListTypeGroup group = o as ListTypeGroup;
                    // An inactive group hides its whole subtree, even active groups and lists
                    // below it.
                    if (group.Active)
                    {
                        ListTypeGroupNode node = new ListTypeGroupNode(group);
                        nodes.Add(node);
                        // Recurses once per nesting level, so the tree depth follows the group
                        // nesting.
                        node.Nodes.AddRange(GetChildNodes(group));
                    }
                }
                else if (o is ListType)
                {
                    ListType listType = o as ListType;

                    if (listType.Active)
                    {
                        // The list node is given the group being expanded as its parent group.
                        ListTypeNode node = new ListTypeNode(listType, _listTypeGroup);
                        nodes.Add(node);
                    }
                }
            }

            return nodes;
        }

        /// <summary>
        /// Initializes a new node.
        /// </summary>
        /// <param name="_o">The object to determine the needed node.</param>
        /// <param name="_type">The type of insertion.</param>
        /// <param name="_node">The node the insertion reference is based from.</param>
        /// <returns>returns the new node.</returns>
        public AIFAbstractNode InitializeNewNode(AbstractNamedObject _o, NodeInsertionTypeEnum _type, AbstractNode _node)
        {
            return m_nodeManager.InitializeNewNode(_o, _type, _node);
        }

        /// <summary>
        /// Gets the selected list type.
        /// </summary>
        /// <returns>returns the selected list type. if there is none, null is returned.</returns>
        public ListType GetSelectedListType()
        {
            ListType listType = null;

            // Is null when nothing is selected or when the selection is a client, system or group
            // node.
            ListTypeNode listNode = SelectedNode as ListTypeNode;
            if (listNode != null)
            {
                listType = listNode.ListType;
            }

            return listType;
        }
        
        #endregion

        #region local variables

        /// <summary>
        /// The list type groups in the root hierarchy.
        /// </summary>
        private BiomeDictionary<ListTypeGroup> m_listTypeGroupsInHierarchy;

        /// <summary>
        /// The node manager that initializes new nodes for the tree.
        /// </summary>
        private NodeManager m_nodeManager;
        #endregion
    }
}
