/*
 * Represents a list type group in a tree and draws the node itself. The constructor stores the
 * group as the node's named object, which the ListTypeGroup property casts back, and sets black
 * text. SetNodeImages picks the large and small icons from the group type. RenderNode draws one of
 * the two icons, depending on the display mode.
 */
using System.Drawing;
using Biome.AIS.CDT.PresentationLayer.Enums;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.Helpers;
using NorreRex.Objects;
using NorreRex.Enums;
using Telerik.WinControls.UI;


namespace NorreRex.UI.ControlLayer.TreeNodes.ListTree
{
  public class ListTypeGroupNode : AIFAbstractNode
  {
      #region "constructors"

      public ListTypeGroupNode(ListTypeGroup _listTypeGroup)
          : base(_listTypeGroup, _listTypeGroup.Name, _listTypeGroup.BonIdentifier)
      {
          InternalAbstractNamedObject = _listTypeGroup;
          TextColor = Color.Black;
      }
      #endregion

      #region "properties"

      public ListTypeGroup ListTypeGroup
      {
          get { return InternalAbstractNamedObject as ListTypeGroup; }
      }

      public bool IsSystemListGroup
      {
          // True only for groups whose type is System. Any other group type gives false.
          get { return (ListTypeGroup.GroupType == ListTypeGroupType.System) ? true : false; }
      }

      public Color TextColor { get; set; }

      public override NodeTypeEnum NodeType
      {
          get { return NodeTypeEnum.ListTypeGroupNode; }
      }

      #endregion
      #region Image Methods

      public override void SetNodeImages()
      {

          if (ListTypeGroup.GroupType != ListTypeGroupType.System)
          {
              setImages("aif", "listGroups_system");

              // This runs after setImages, so the unit-of-measure icons replace both the large and
              // the small image it just set.
              if (ListTypeGroup.GroupType == ListTypeGroupType.UnitOfMeasure)
              {
                  Image = ImageLibrary.GetImage("aifIcon32_listGroup_unitMeasure");
                  SmallImage = ImageLibrary.GetImage("aifIcon16_listGroup_unitMeasure");
              }
          }
          else
          {
              setImages("aif", "listGroup_userDefined");
          }

      }
      #endregion

      #region Render Methods
      public override void RenderNode(bool showFullNodeMode, DrawTreeViewNodeEventArgs e)
      {
          // With default drawing turned off, this method paints the whole node: its background,
          // icon and name.
          e.DrawDefault = false;

          // Full mode pairs the thick background with the large image. Compact mode pairs the thin
          // background with the small image.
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

          DrawNodeName(e, TextColor);

      }
      #endregion
  }
}
