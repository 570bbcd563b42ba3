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
	/// Brv report.
	/// </summary>
	public class brvReport : brvMediaFile
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvReport"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Attrs.</param>
		public brvReport (Context context, IAttributeSet attrs): base (context, attrs)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvReport"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public brvReport (Context context) : base (context)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvReport"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="_bExpandedView">If set to <c>true</c> _b expanded view.</param>
		public brvReport (Context context, bool _bExpandedView) : base (context, _bExpandedView)
		{
		}
	}
}
