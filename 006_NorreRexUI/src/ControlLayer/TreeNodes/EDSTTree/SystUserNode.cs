using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes.EDSTTree;

namespace NorreRex.UI.ControlLayer.TreeNodes.EDSTTree {
    /// <summary>
    /// Tree node representing a <see cref="SystemUser"/> object that comprises the <see cref="Party"/> object
    /// represented by the <see cref="PartyNode"/> node.
    /// </summary>
    public class SystUserNode : GenericNode<SystemUser> {


        /// <summary>
        /// Assigns the family name and the given name of the <see cref="SystemUser"/> object to 
        /// the Text property of the tree node.
        /// </summary>
        /// <param name="suser">The system user represented by the node</param>
        /// <param name="party">The party the user belongs to</param>
        public SystUserNode(SystemUser suser, Party party) {

            // Family name first, then a comma and two spaces: "FamilyName,  GivenName".
            Text = string.Format("{0},  {1}", suser.FamilyName, suser.GivenName);
            ToolTipText = Text;
            active = suser.Active;
            setImages("sumt", "deptUser");

            // The user is not passed to a base constructor, so it is stored here; Guid throws
            // before this line.
            InternalObject = suser;

            // The party role picks the icon: vendor and customer get their own, every other role
            // gets the department user icon. A null party throws here.
            if (party.PartyRole == PartyRole.Vendor) {
                setImages("sumt", "vendorUser");
            }
            else if (party.PartyRole == PartyRole.Customer) {
                setImages("sumt", "clientUser");
            }
            else {
                setImages("sumt", "deptUser");
            }
        }
    }
}
