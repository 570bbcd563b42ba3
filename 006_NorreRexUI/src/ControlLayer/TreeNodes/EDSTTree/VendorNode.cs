using NorreRex.Localization.Providers;
using NorreRex.Objects;
using NorreRex.UILayer.ControlLayer.TreeNodes.ContextMenu;
using NorreRex.UILayer.ControlLayer.TreeNodes.SubNodes;
using NorreRex.Utilities.Localization;

namespace NorreRex.UI.ControlLayer.TreeNodes.EDSTTree {
   public class VendorNode : PartyNode {
       public VendorNode(Party party) : base(party) {
           // The base constructor has already set name, tooltip and active state; this adds the
           // vendor icon.
           setImages("sumt", "vendor");

           Text = party.Name;
           ToolTipText = party.Name;
       }
    }
}
