/*
 * Demo list row built as a skinned button from brvButtonList. SetupButtonParam applies the skin
 * and fixes the button's height. ButtonPopulation then writes two cell strings from each data row
 * into the button's skin text.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews {
	public class brvDemo : brvButtonList {
		public const string COL_PROPERTY_1 = "COL_PROPERTY_1";
		public const string COL_PROPERTY_2 = "COL_PROPERTY_2";
		/// <summary>
		/// Unscaled base height. SetupButtonParam passes it through GetRowHeight and then ScaledInt
		/// before it becomes pixels.
		/// </summary>
		private int m_nRowHeight = 70;
		#region Constructors/Destructors

		public brvDemo(Context context, IAttributeSet attrs)
			: base(context, attrs) {
		}

		public brvDemo(Context context)
			: base(context) {
		}

		public brvDemo(Context context, bool _bExpandedView)
			: base(context, _bExpandedView) {
		}
		#endregion
		#region ButtonList Implementation
		protected override void ButtonPopulation(BiomeDataRow _bdr) {
			// All three cells must exist, even though COL_PROPERTY_2 is never read here. If any of
			// them is missing, the button text is left as it was.
			if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_1) && _bdr.Cells.ContainsKey(COL_PROPERTY_1) && _bdr.Cells.ContainsKey(COL_PROPERTY_2)) {
				m_btn.SkinTextOverride((string)_bdr.Cells[COL_STANDARD_TEXT_1], (string)_bdr.Cells[COL_PROPERTY_1]);
			}
		}

		protected override void SetupButtonParam(ref LinearLayout.LayoutParams _param) {
			m_btn.Skin("PageBase\\pLoginDemo\\btn_DemoList");
			// A width of -1 means match the parent's width. The height is the adjusted row height
			// converted to pixels for this context.
			_param = new LinearLayout.LayoutParams(-1, GuiUtility.ScaledInt(brvButtonList.GetRowHeight(Context, m_nRowHeight), Context));
		}
		#endregion
	}
}
