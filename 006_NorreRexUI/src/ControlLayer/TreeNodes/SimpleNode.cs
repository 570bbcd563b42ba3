/*
 * Defines a basic node that can carry an AbstractObject; built from a Node, it gets the fixed
 * "APPLICATIONS" header, white text and a type setting picked from node.NodeObject.
 */
using NorreRex.Objects;
using NorreRex.UI.Helpers;
using System.Drawing;

namespace NorreRex.UI.ControlLayer.TreeNodes
{
    public class SimpleNode : AbstractNode 
    {
        public AbstractObject InternalObject { get; set; }

        public SimpleNode()
        {
        }

        public SimpleNode(Node node)
        {
            GenericNodeConstructorMethod(node);
           
        }


        public void GenericNodeConstructorMethod(Node node)
        {
            string Header = "APPLICATIONS";

            this.Text = Header;
            NodeTextColor = Color.White;
            NodeTypeHelper.SetByObjectType(node.NodeObject, this);
        }
    }
}
