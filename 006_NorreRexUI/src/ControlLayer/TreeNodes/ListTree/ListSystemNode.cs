/*
 * Root-level list tree node for a client, wrapping a new ListSystemGroupShell built from the
 * client and the given text. It holds its own display text, which takes priority over the base
 * text, and a flag that says whether groups may be created under it. Its images come from the
 * "listGroup" set, and its name is drawn in black.
 */
using System.Drawing;

using Telerik.WinControls.UI;

using Biome.AIS.CDT.PresentationLayer.Enums;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.Helpers;
using NorreRex.UI.Objects.Shells;

namespace NorreRex.UI.ControlLayer.TreeNodes.ListTree
{

	public class ListSystemNode : AIFAbstractNode
	{
        /// <summary>
        /// Display text that the Text getter returns in place of the base text whenever it is not
        /// empty.
        /// </summary>
        private string m_displayText;

        /// <summary>
        /// Gets/Sets can create groups on this list system node.
        /// </summary>
        public bool CanCreateGroups { get; set; }


        /// <summary>
        /// Constructor.
        /// </summary>
		public ListSystemNode(Client _client, string _text, bool _canCreateGroups)
            : base(new ListSystemGroupShell(_client, _text), _text, _text)
		{
            m_displayText = _text;
            CanCreateGroups = _canCreateGroups;
            // The thick image is taken from NodeImage during construction, before SetNodeImages is
            // called.
            ThickNodeImage = NodeImage;
        }

        #region AbstractNode

        /// <summary>
        /// Gets/Sets the display text of the node.
        /// </summary>
        public override string Text
        {
            get
            {
                // If the text is set to null or "", the getter falls back to base.Text, which the
                // setter has also just set to that value.
                if (!string.IsNullOrEmpty(m_displayText))
                {
                    return m_displayText;
                }
                return base.Text;
            }
            set
            {
                m_displayText = value;
                base.Text = value;
            }
        }

		public override NodeTypeEnum NodeType
		{
            get { return NodeTypeEnum.SystemGroupNode; }
		}

		public override void SetNodeImages()
        {
            setImages("aif", "listGroup");
		}

        public override void RenderNode(bool showFullNodeMode, DrawTreeViewNodeEventArgs e)
        {
            // The thick background with the 32 pixel icon in full mode, or the thin background
            // with the 16 pixel icon otherwise.
            e.DrawDefault = false;

            if (showFullNodeMode)
            {
                DrawThickNode(e);
                DrawIcon(e, Image);
            }
            else
            {
                DrawThinNode(e);
                DrawIcon(e, SmallImage);
            }

            DrawNodeName(e, Color.Black);
        }

        #endregion

    }
}
