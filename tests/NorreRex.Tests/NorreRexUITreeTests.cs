/*
 * Builds the desktop UI's trees from core objects in memory and checks their node layout. The
 * enterprise tree gets a client, parties passed out of order and two users, with the customer and
 * vendor kinds turned off. The list tree gets three groups of different kinds and one list type.
 * The create-object dialog is shown and accepted with its default name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.ControlLayer.TreeNodes.EDSTTree;
using NorreRex.UI.ControlLayer.TreeNodes.ListTree;
using NorreRex.UI.InterfaceLayer.DialogBoxes;
using NorreRex.UI.InterfaceLayer.Trees;
using Telerik.WinControls.UI;
using Xunit;

namespace NorreRex.Tests
{
    /// <summary>The desktop UI library's trees, built from core objects, and its create-object dialog.</summary>
    public class NorreRexUITreeTests
    {
        /// <summary>
        /// Every party made here is active, so only its role, parent and sequence number decide
        /// where it lands.
        /// </summary>
        private static Party MakeParty(string _name, PartyRole _role, Guid _parent, int _sequence)
        {
            return new Party { Name = _name, PartyRole = _role, ParentPartyGuid = _parent, Active = true, SequenceNumber = _sequence };
        }

        [Fact]
        public void EnterpriseTreeHangsUsersAndPartiesUnderTheirParents()
        {
            Client client = new Client { Name = "Northwind" };
            Party operations = MakeParty("Operations", PartyRole.Department, client.Guid, 1);
            Party city = MakeParty("City", PartyRole.Customer, client.Guid, 2);
            Party cityWorks = MakeParty("City works", PartyRole.Department, city.Guid, 1);
            Party vendor = MakeParty("Supplier", PartyRole.Vendor, client.Guid, 3);
            SystemUser admin = new SystemUser { Username = "admin", PartyGuid = client.Guid, Active = true };
            SystemUser crew = new SystemUser { Username = "crew1", PartyGuid = operations.Guid, Active = true };

            EdstTree tree = new EdstTree();
            // Customers and vendors are turned off: the city stays as a ghost for its department,
            // the vendor has nothing shown below it and is hidden.
            tree.loadClient(client, new List<Party> { vendor, cityWorks, city, operations }, new List<SystemUser> { admin, crew },
                false, true, false, false, true, true, true, true);

            // The client becomes the single root node.
            RadTreeNode enterprise = tree.Nodes.Cast<RadTreeNode>().Single();
            Assert.IsType<EnterpriseNode>(enterprise);
            List<RadTreeNode> children = enterprise.Nodes.Cast<RadTreeNode>().ToList();
            // The user attached straight to the client comes before the party nodes.
            Assert.IsType<SystUserNode>(children[0]);
            // The expected order Operations, City, Supplier matches sequence numbers 1, 2 and 3,
            // even though the list was passed as vendor, City works, City, Operations.
            Assert.Equal(new[] { "Operations", "City", "Supplier" }, children.OfType<PartyNode>().Select(n => ((Party)n.InternalObject).Name));
            // The customer node is read as a PartyNode, so customer, department and vendor nodes
            // all count under OfType<PartyNode> above.
            PartyNode cityNode = children.OfType<CustomerNode>().Single();
            Assert.True(cityNode.isGhost);
            Assert.IsType<DepartmentNode>(cityNode.Nodes.Cast<RadTreeNode>().Single());
            Assert.False(children.OfType<VendorNode>().Single().Visible);
            // The user whose PartyGuid is Operations hangs under that department node.
            Assert.IsType<SystUserNode>(children.OfType<DepartmentNode>().Single().Nodes.Cast<RadTreeNode>().Single());
        }

        [Fact]
        public void ListTreeSortsGroupsUnderSystemAndUserNodes()
        {
            Client client = new Client { Name = "Northwind" };
            // Three groups of three kinds are loaded, yet only the unit-of-measure and
            // user-defined groups appear in the sections, so the compatibility group is not shown.
            ListTypeGroup units = new ListTypeGroup { Name = "Units", GroupType = ListTypeGroupType.UnitOfMeasure, ParentGroupGuid = client.Guid, Active = true };
            ListTypeGroup materials = new ListTypeGroup { Name = "Materials", GroupType = ListTypeGroupType.UserDefined, ParentGroupGuid = client.Guid, Active = true };
            ListTypeGroup legacy = new ListTypeGroup { Name = "Legacy", GroupType = ListTypeGroupType.Compatibility, ParentGroupGuid = client.Guid, Active = true };
            ListType wood = new ListType { Name = "Pole material", ParentObjectGuid = materials.Guid, Active = true };
            BiomeDictionary<ListTypeGroup> groups = new BiomeDictionary<ListTypeGroup>();
            groups.Add(units);
            groups.Add(materials);
            groups.Add(legacy);
            BiomeDictionary<ListType> types = new BiomeDictionary<ListType>();
            types.Add(wood);

            ListTree tree = new ListTree();
            tree.LoadTree(client, groups, types);

            // Nodes[0] is the client root, and its two children are the section for system groups
            // followed by the one for user groups.
            List<RadTreeNode> sections = tree.Nodes[0].Nodes.Cast<RadTreeNode>().ToList();
            Assert.Equal(2, sections.Count);
            ListTypeGroupNode system = Assert.IsType<ListTypeGroupNode>(sections[0].Nodes.Cast<RadTreeNode>().Single());
            Assert.Same(units, system.ListTypeGroup);
            ListTypeGroupNode user = Assert.IsType<ListTypeGroupNode>(sections[1].Nodes.Cast<RadTreeNode>().Single());
            Assert.Same(materials, user.ListTypeGroup);
            // Assert.IsType returns the node already cast, so its ListType can be compared
            // directly.
            Assert.Same(wood, Assert.IsType<ListTypeNode>(user.Nodes.Cast<RadTreeNode>().Single()).ListType);
        }

        [Fact]
        public void CreateObjectDialogAcceptsATrimmedName()
        {
            // The display name "Asset Type" supplies both the window title and the default object
            // name.
            using (frmCreateNewObject dialog = new frmCreateNewObject(NorreRex.UI.Enums.NodeInsertionTypeEnum.CHILD, NorreRex.Objects.Constants.BiomeObjectTypeID.ItemType, "Asset Type"))
            {
                Assert.Equal("Insert Asset Type", dialog.Text);
                Assert.Equal("New Asset Type", dialog.InternalObjectName);
                // The form is shown first because Windows Forms PerformClick does nothing on a
                // button that cannot be selected, and a button on a hidden form cannot be.
                dialog.Show();
                ((Button)dialog.AcceptButton).PerformClick();
                // Accepting the default name, which has no surrounding spaces, leaves the dialog
                // result OK.
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }
    }
}
