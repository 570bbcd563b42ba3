using NorreRex.Objects;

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
