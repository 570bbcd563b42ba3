using NorreRex.Objects;

namespace NorreRex.UI.ControlLayer.TreeNodes.EDSTTree{
    /// <summary>
    /// Tree node representing a <see cref="Party"/> object that holds a collection of <see cref="SystemUser"/> objects.
    /// </summary>
    public class PartyNode : GenericNode<Party> {


        public PartyNode() { }

        /// <summary>
        /// A null party throws at prt.Name after the base has already stored it as the internal
        /// object.
        /// </summary>
        public PartyNode(Party prt)  :base (prt) {
            
            Text = prt.Name;
            active = prt.Active;
            ToolTipText = prt.Name;
        }
    }
}
