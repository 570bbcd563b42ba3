using System;

using Android.Graphics;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Java.Interop;

using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
	/// <summary>
	/// Brv asset instance fake.
	/// </summary>
	public class brvAssetInstanceFake : brvDocumentInstanceFake
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvAssetInstanceFake"/> class.
		/// </summary>
		/// <param name="_handle">_handle.</param>
		/// <param name="_java">_java.</param>
		public brvAssetInstanceFake (IntPtr _handle, JniHandleOwnership _java) : base (_handle, _java)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvAssetInstanceFake"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Attrs.</param>
		public brvAssetInstanceFake (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvAssetInstanceFake"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public brvAssetInstanceFake (Context context) : base (context)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvAssetInstanceFake"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="_bExpanded">If set to <c>true</c> _b expanded.</param>
		public brvAssetInstanceFake (Context context, bool _bExpanded) : base (context, _bExpanded)
		{
		}
		
		/// <summary>
		/// Sets up Asset instance documents
		/// </summary>
		protected override void InitializeStandard ()
		{
			// Both bands are blue, so asset rows show one solid bar; the colours are set before
			// base initialisation, which builds the bar.
			LeftTopColor = Color.Blue;
			LeftBottomColor = Color.Blue;
			// The incomplete marker is only shown for subclasses that set this flag.
			ShowIncompleteIcon = true;
			
			base.InitializeStandard ();
			
			// The text colour is set after the base call, so it overrides any value the base
			// initialisation assigns.
			StandardText1Color = Color.Blue;
		}
		
		/// <summary>
		/// Sets up Asset instance documents
		/// </summary>
		protected override void InitializeExpanded ()
		{
			LeftTopColor = Color.Blue;
			LeftBottomColor = Color.Blue;
			ShowIncompleteIcon = true;
			
			base.InitializeExpanded ();
			
			StandardText1Color = Color.Blue;
		}
	}
}
