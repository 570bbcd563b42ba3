using Android.Graphics;
using Android.Content;
using Android.Util;

using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
	/// <summary>
	/// Brv inspection instance fake.
	/// </summary>
	public class brvInspectionInstanceFake : brvDocumentInstanceFake
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvInspectionInstanceFake"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Attrs.</param>
		public brvInspectionInstanceFake (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvInspectionInstanceFake"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public brvInspectionInstanceFake (Context context) : base (context)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvInspectionInstanceFake"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="_bExpanded">If set to <c>true</c> _b expanded.</param>
		public brvInspectionInstanceFake (Context context, bool _bExpanded) : base (context, _bExpanded)
		{
		}

		/// <summary>
		/// Sets up Inspection instance documents.
		/// </summary>
		protected override void InitializeExpanded ()
		{
			// Red over gold bands; the colours must be set before the base call, which creates the
			// bar from them.
			LeftTopColor = Android.Graphics.Color.Red;
			LeftBottomColor = Android.Graphics.Color.Rgb (255, 215, 0);
			ShowIncompleteIcon = true;
			
			base.InitializeExpanded ();
			
			// Set after the base call so the base cannot replace the title colour.
			StandardText1Color = Android.Graphics.Color.Red;
		}
		
		/// <summary>
		/// Sets up Inspection instance documents.
		/// </summary>
		protected override void InitializeStandard ()
		{
			LeftTopColor = Android.Graphics.Color.Red;
			LeftBottomColor = Android.Graphics.Color.Rgb (255, 215, 0);
			ShowIncompleteIcon = true;
			
			base.InitializeStandard ();
			
			StandardText1Color = Android.Graphics.Color.Red;
		}
	}
}
