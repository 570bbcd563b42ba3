using Android.Graphics;

using Android.Content;

using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using Android;
using Android.Widget;
using Android.Util;
using NorreRex.UI.Helpers;
using Java.Interop;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
	/// <summary>
	/// Brv form instance fake.
	/// </summary>
	public class brvFormInstanceFake : brvDocumentInstanceFake
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvFormInstanceFake"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Attrs.</param>
		public brvFormInstanceFake (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvFormInstanceFake"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public brvFormInstanceFake (Context context) : base (context)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvFormInstanceFake"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="_bExpanded">If set to <c>true</c> _b expanded.</param>
		public brvFormInstanceFake (Context context, bool _bExpanded) : base (context, _bExpanded)
		{
		}

		/// <summary>
		/// Sets up FormInstance documents
		/// </summary>
		protected override void InitializeExpanded ()
		{
			// Red over black marks form rows; the order matters because the base builds the bar
			// from these properties.
			LeftTopColor = Android.Graphics.Color.Red;
			LeftBottomColor = Android.Graphics.Color.Black;
			ShowIncompleteIcon = true;
			
			base.InitializeExpanded ();
			
			// Assigned after base initialisation so it takes precedence over the base's title
			// colour.
			StandardText1Color = Android.Graphics.Color.Red;
		}
		
		/// <summary>
		/// Sets up FormInstance documents
		/// </summary>
		protected override void InitializeStandard ()
		{
			LeftTopColor = Android.Graphics.Color.Red;
			LeftBottomColor = Android.Graphics.Color.Black;
			ShowIncompleteIcon = true;
			
			base.InitializeStandard ();
			
			StandardText1Color = Android.Graphics.Color.Red;
		}
	}
}
