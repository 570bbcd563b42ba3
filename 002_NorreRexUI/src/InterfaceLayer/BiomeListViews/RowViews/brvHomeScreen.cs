/*
 * Shows one home-screen entry as a single skinned button: ButtonPopulation copies a data row's
 * text, optional left bitmap and hide flag onto the button, and SetupButtonParam skins the button
 * and gives it a full-width layout whose height comes from m_nRowHeight.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
    public class brvHomeScreen : brvButtonList
    {
        public const string COL_SCREEN_ENTRY = "COL_SCREEN_ENTRY";
        public const string COL_HIDE_BUTTON = "COL_HIDE_BUTTON";

        private int m_nRowHeight = 70;

        #region Con/Destructors
        public brvHomeScreen(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public brvHomeScreen(Context context) : base(context) { }
        public brvHomeScreen(Context context, bool _bExpandedView) : base(context, _bExpandedView) { }
        #endregion

        #region Overrides
        protected override void ButtonPopulation(BiomeDataRow _bdr)
        {
            if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_1))
                ((TextView)m_btn).Text = (string)_bdr.Cells[COL_STANDARD_TEXT_1];
            else
                ((TextView)m_btn).Text = "";

            // Any earlier drawable is disposed here, because every repopulation wraps the row's
            // bitmap in a new BitmapDrawable.
            if (m_btn.Image != null)
                m_btn.Image.Dispose();
            if (_bdr.Cells.ContainsKey("COL_STANDARD_LEFT_IMAGE") && _bdr.Cells["COL_STANDARD_LEFT_IMAGE"] != null)
            {
                m_btn.Image = null;

                m_btn.Image = new BitmapDrawable((Bitmap)_bdr.Cells["COL_STANDARD_LEFT_IMAGE"]); 
            }
            else
            {
                m_btn.Image = null;
            }

            // COL_HIDE_BUTTON is cast to bool without a ContainsKey check, so each row must carry
            // it; Invisible hides the row but keeps its space.
            if ((bool)_bdr.Cells[COL_HIDE_BUTTON])
                Visibility = ViewStates.Invisible;
            else
                Visibility = ViewStates.Visible;
        }

        protected override void SetupButtonParam(ref LinearLayout.LayoutParams _param)
        {
            m_btn.Skin("PageBase\\pHomeBase\\pHomeCustom\\btn_List");
            // A width of -1 is Android's MATCH_PARENT.
            _param = new LinearLayout.LayoutParams(-1, GuiUtility.ScaledInt(GetRowHeight(Context, m_nRowHeight), Context));
        }
        #endregion
    }
}
