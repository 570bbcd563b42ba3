using NorreRex.Localization.Providers;
using NorreRex.Objects;
using NorreRex.UILayer.ControlLayer.TreeNodes.ContextMenu;
using NorreRex.UILayer.ControlLayer.TreeNodes.SubNodes;
using NorreRex.Utilities.Localization;

namespace NorreRex.UI.ControlLayer.TreeNodes.EDSTTree {
    public class CustomerNode : PartyNode {
        public CustomerNode(Party party)
            : base(party) {

            // The base constructor has already set name, tooltip and active state; this adds the
            // customer icon.
            setImages("sumt", "client");

            Text = party.Name;
            ToolTipText = party.Name;
       }
    }
}
