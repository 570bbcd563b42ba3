using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes;

namespace NorreRex.UI.Helpers
{
    /// <summary>
    /// Gives a tree node the images of its kind, by the same "aif" image keys that AbstractNode
    /// uses: a type shows its plain images, a query on that type shows the ghost (hashed) ones.
    /// </summary>
    public static class NodeTypeHelper
    {
        private const string PREFIX = "aif";

        public static void setToEnterprise(AbstractNode _node)
        {
            _node.useEnterpriseNode();
        }

        public static void SetToAssetType(AbstractNode _node)
        {
            SetImages(_node, "asset", false);
        }

        public static void setToAssetQuery(AbstractNode _node)
        {
            SetImages(_node, "asset", true);
        }

        public static void SetToFormType(AbstractNode _node)
        {
            SetImages(_node, "form", false);
        }

        public static void setToFormQuery(AbstractNode _node)
        {
            SetImages(_node, "form", true);
        }

        public static void SetToInspectionType(AbstractNode _node)
        {
            SetImages(_node, "inspection", false);
        }

        public static void setToInspectionQuery(AbstractNode _node)
        {
            SetImages(_node, "inspection", true);
        }

        public static void setToGroupQuery(AbstractNode _node)
        {
            SetImages(_node, "group", false);
        }

        public static void SetToFolder(AbstractNode _node)
        {
            SetImages(_node, "group", false);
        }

        public static void SetToFile(AbstractNode _node)
        {
            SetImages(_node, "form", false);
        }

        public static void SetToCrystalReportFile(AbstractNode _node)
        {
            SetImages(_node, "form", false);
        }

        public static void SetToDevExpressFile(AbstractNode _node)
        {
            SetImages(_node, "drillDown", false);
        }

        /// <summary>
        /// An application heads its settings, so it looks like the enterprise header.
        /// </summary>
        public static void setToSecurityApplication(AbstractNode _node, string _text)
        {
            setToEnterprise(_node);
            _node.ToolTipText = _text;
        }

        public static void setToSettingsType(AbstractNode _node, string _text)
        {
            SetImages(_node, "drillDown", false);
            _node.ToolTipText = _text;
        }

        /// <summary>
        /// Applications and clients head the tree; any other object is shown as a group.
        /// </summary>
        public static void SetByObjectType(object _nodeObject, AbstractNode _node)
        {
            if (_nodeObject is BiomeApplication || _nodeObject is Client)
                setToEnterprise(_node);
            else
                SetImages(_node, "group", false);
        }

        private static void SetImages(AbstractNode _node, string _type, bool _ghost)
        {
            _node.Image = ImageLibrary.GetImage(PREFIX + "Icon32_" + _type);
            _node.SmallImage = ImageLibrary.GetImage(PREFIX + "Icon16_" + _type);
            _node.NodeImage = ImageLibrary.GetImage(PREFIX + (_ghost ? "NodeGhost_" : "Node_") + _type);
            _node.ThinNodeImage = ImageLibrary.GetImage(PREFIX + (_ghost ? "NodeThinGhost_" : "NodeThin_") + _type);
            _node.GhostNodeImage = ImageLibrary.GetImage(PREFIX + "NodeGhost_" + _type);
            _node.GhostThinNodeImage = ImageLibrary.GetImage(PREFIX + "NodeThinGhost_" + _type);
            _node.isBaseNode = false;
        }
    }
}
