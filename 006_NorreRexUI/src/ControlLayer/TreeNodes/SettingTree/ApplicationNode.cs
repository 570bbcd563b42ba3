/*
 * Builds a settings-tree node for a BiomeApplication carried in a Node, showing the application's
 * name as white text and as the tooltip, without a checkbox.
 */
using NorreRex.Controllers;
using NorreRex.Objects;
using NorreRex.UI.Constants;
using NorreRex.UI.Enums;
using NorreRex.UI.Helpers;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Windows.Forms;

namespace NorreRex.UI.ControlLayer.TreeNodes.SettingTree
{
    public class ApplicationNode : SimpleNode
    {
        public BiomeApplication bApp { get; set; }
        private SettingNode sNode { get; set; }

        public ApplicationNode(Node node)
        {
            // Is null when node is not a SettingNode.
            sNode = node as SettingNode;
            this.isNodeWithCheckBox = false;
            this.NodeTextColor = Color.White;
            // The node must hold a BiomeApplication; otherwise bApp is null and reading Name
            // throws.
            bApp = node.NodeObject as BiomeApplication;
            this.Text = bApp.Name;
            this.ToolTipText = bApp.Name;
            NodeTypeHelper.setToSecurityApplication(this, this.Text);
        }

        public delegate void CheckBoxStatusHasChanged(CheckBoxesTypes checkBoxStatus);
    }
}
