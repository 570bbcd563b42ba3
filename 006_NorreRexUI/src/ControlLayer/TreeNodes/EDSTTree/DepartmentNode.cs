/*
 * Tree node for a department party, shown with the department image and labelled and tooltipped
 * with the party name.
 */
using NorreRex.Objects;

namespace NorreRex.UI.ControlLayer.TreeNodes.EDSTTree {
    public class DepartmentNode : PartyNode {
        public DepartmentNode(Party party)
            : base(party) {

            setImages("sumt", "department");

            this.Text = party.Name;
            this.ToolTipText = party.Name;
        }
    }
}
