/*
 * Tree node for a vendor party, shown with the vendor image and labelled and tooltipped with its
 * name.
 */
using NorreRex.Objects;

namespace NorreRex.UI.ControlLayer.TreeNodes.EDSTTree {
   public class VendorNode : PartyNode {
       public VendorNode(Party party) : base(party) {
           setImages("sumt", "vendor");

           Text = party.Name;
           ToolTipText = party.Name;
       }
    }
}
