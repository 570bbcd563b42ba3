/*
 * List tree node wrapping a ListType. Its icon depends on the group type of the ListTypeGroup it
 * was created under. The group type is captured once, in the constructor, and SetNodeImages reads
 * it to choose a unit-of-measure icon or the hierarchical icon. The node draws itself with a black
 * name.
 */
using System.Drawing;

using Telerik.WinControls.UI;

using Biome.AIS.CDT.PresentationLayer.Enums;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.ControlLayer.TreeNodes.ListTree
{

	public class ListTypeNode : AIFAbstractNode 
	{
		/// <summary>
		/// Represents the group type that this list type is assigned to.
		/// </summary>
		private ListTypeGroupType m_listTypeGroupType;

		public ListTypeNode(ListType _listType, ListTypeGroup _listTypeGroup)
			: base(_listType, _listType.Name, _listType.BonIdentifier)
		{
			m_listTypeGroupType = _listTypeGroup.GroupType;
			InternalAbstractNamedObject = _listType;
			// SetNodeImages reads m_listTypeGroupType, so it must run after that field is assigned
			// above.
			SetNodeImages();
		}

		public override NodeTypeEnum NodeType
		{
			get { return NodeTypeEnum.ListNode; }
		}

		public ListType ListType
		{
			// Null when the wrapped object is not a ListType.
			get { return InternalAbstractNamedObject as ListType; }
			set { InternalAbstractNamedObject = value; }
		}

		public override void SetNodeImages()
		{
			setImages("aif", "list");
		    // Only UnitOfMeasure gets its own icons; every other group type falls to the
		    // hierarchical icons.
		    switch (m_listTypeGroupType)
		    {
                case ListTypeGroupType.UnitOfMeasure:
		            Image = (Image)ImageLibrary.GetImage("aifIcon32_listGroup_unitMeasure");
		            SmallImage = ImageLibrary.GetImage("aifIcon16_listGroup_unitMeasure");
		            break;
                default:
		            Image = (Image)ImageLibrary.GetImage("aifIcon32_hierarchical");
                    SmallImage = ImageLibrary.GetImage("aifIcon16_hierarchical");
		            break;
		    }
		}

        public override void RenderNode(bool showFullNodeMode, DrawTreeViewNodeEventArgs e)
        {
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
	}
}
