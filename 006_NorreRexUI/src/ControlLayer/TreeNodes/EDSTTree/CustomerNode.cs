/*
 * Tree node for a customer party, shown with the client image and labelled and tooltipped with the
 * party name.
 */
using NorreRex.Objects;

namespace NorreRex.UI.ControlLayer.TreeNodes.EDSTTree {
    public class CustomerNode : PartyNode {
        public CustomerNode(Party party)
            : base(party) {

            setImages("sumt", "client");

            Text = party.Name;
            ToolTipText = party.Name;
       }
    }
}
