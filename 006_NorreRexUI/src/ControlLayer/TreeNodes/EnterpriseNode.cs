using NorreRex.Localization.Providers;
using NorreRex.Objects;
using NorreRex.UILayer.ControlLayer.TreeNodes.ContextMenu;
using NorreRex.UILayer.ControlLayer.TreeNodes.SubNodes;
using NorreRex.Utilities.Localization;

namespace NorreRex.UI.ControlLayer.TreeNodes {
    /// <summary>
    /// Represents an <see cref="Enterprise"/> object in the business domain layer.
    /// </summary>
    public class EnterpriseNode : GenericNode<Client> {

        /// <summary>
        /// The base stores the client first, so a null client throws only at Name.
        /// </summary>
        public EnterpriseNode(Client internalObject) :base(internalObject) {

            useEnterpriseNode();
        
            Text = internalObject.Name;
            ToolTipText = internalObject.Name;
        }
    }
}
