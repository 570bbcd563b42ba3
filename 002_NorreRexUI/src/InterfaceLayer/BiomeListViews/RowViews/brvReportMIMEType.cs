using Android.Graphics;

using Android.Content;

using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using Android;
using Android.Views;
using Android.Widget;
using Android.Util;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
	/// <summary>
	/// Report MIME type.
	/// </summary>
	public class brvReportMIMEType : brvMediaFile
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvReportMIMEType"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Attrs.</param>
		public brvReportMIMEType (Context context, IAttributeSet attrs): base (context, attrs)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvReportMIMEType"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public brvReportMIMEType (Context context) : base (context)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvReportMIMEType"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="_bExpandedView">If set to <c>true</c> _b expanded view.</param>
		public brvReportMIMEType (Context context, bool _bExpandedView) : base (context, _bExpandedView)
		{
		}
		
		/// <summary>
		/// Standards the create right image.
		/// </summary>
		/// <param name="_layStandardRightContainer">_lay standard right container.</param>
		protected override void StandardCreateRightImage (FrameLayout _layStandardRightContainer)
		{
			// The base builds the right image first, and it is then hidden with Invisible rather
			// than Gone, so it still takes up its space and the columns stay aligned.
			base.StandardCreateRightImage (_layStandardRightContainer);
			m_sivRight.Visibility = ViewStates.Invisible;
		}
	}
}
