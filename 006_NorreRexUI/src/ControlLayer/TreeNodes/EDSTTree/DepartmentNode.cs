using NorreRex.Localization.Providers;
using NorreRex.Objects;
using NorreRex.UILayer.ControlLayer.TreeNodes.SubNodes;
using NorreRex.Utilities.Localization;

namespace NorreRex.UI.ControlLayer.TreeNodes.EDSTTree {
    public class DepartmentNode : PartyNode {
        public DepartmentNode(Party party)
            : base(party) {

            // The base constructor has already set name, tooltip and active state; this adds the
            // department icon.
            setImages("sumt", "department");

            this.Text = party.Name;
            this.ToolTipText = party.Name;
        }
    }
}
