/*
 * Maps a boolean onto DevExpress layout visibility, so an item is either always shown or never
 * shown, with no other LayoutVisibility state used.
 */
namespace NorreRex.UI.Helpers
{
    public static class LayoutHelper
    {

        public static void SetVisibility(this DevExpress.XtraLayout.BaseLayoutItem _layoutItem, bool _visible)
        {
            if (_visible)
                _layoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            else
                _layoutItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }
    }
}
