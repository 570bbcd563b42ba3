using Android.Graphics;

using Android.Content;

using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using Android;
using Android.Widget;
using Android.Util;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
	/// <summary>
	/// Brv report request.
	/// </summary>
	public class brvReportRequest : brvMediaFile
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvReportRequest"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Attrs.</param>
		public brvReportRequest (Context context, IAttributeSet attrs): base (context, attrs)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvReportRequest"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public brvReportRequest (Context context) : base (context)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvReportRequest"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="_bExpandedView">If set to <c>true</c> _b expanded view.</param>
		public brvReportRequest (Context context, bool _bExpandedView) : base (context, _bExpandedView)
		{
		}
		
		/// <summary>
		/// Populate the specified _bdr.
		/// </summary>
		/// <param name="_bdr">_bdr.</param>
		public override void Populate (BiomeDataRow _bdr)
		{
			base.Populate (_bdr);
			
			// Both colours are fetched from the skin on every populate, whichever one is then
			// used.
			Android.Graphics.Color colorPending = (Android.Graphics.Color)SkinManager.Instance.LoadComponentValue ("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pReportRequestList\\color_Pending", true);
			Android.Graphics.Color colorComplete = (Android.Graphics.Color)SkinManager.Instance.LoadComponentValue ("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pReportRequestList\\color_Complete", true);
			// This is an exact, case-sensitive comparison against the text the base populated; any
			// other status, including an empty one, gets the complete colour.
			if (m_tvStandardText2.Text == "PENDING")
			{
				m_tvStandardText2.SetTextColor (colorPending);
			} else
			{
				m_tvStandardText2.SetTextColor (colorComplete);
			}
		}
	}
}
