using System;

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
	/// Single doc instance.
	/// </summary>
	public class brvSingleDocInstance : brvSelectableDocInstance
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvSingleDocInstance"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Attrs.</param>
		public brvSingleDocInstance (Context context, IAttributeSet attrs): base (context, attrs)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvSingleDocInstance"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public brvSingleDocInstance (Context context) : base (context)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvSingleDocInstance"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="_bExpanded">If set to <c>true</c> b expanded.</param>
		public brvSingleDocInstance (Context context, bool _bExpanded) : base (context, _bExpanded)
		{
		}
		
		/// <summary>
		/// Populate the specified _bdr.
		/// </summary>
		/// <param name="_bdr">_bdr.</param>
		public override void Populate (BiomeDataRow _bdr)
		{
			// The base fills the row first, so the left image set below is the last word on it.
			base.Populate (_bdr);
			
			// The image is cleared before the selected state is read, so a recycled row never
			// shows its previous bitmap if loading fails.
			m_ivStandardLeftImage.SetImageBitmap (null);	
			
			// Boolean.Parse accepts only "True" or "False" (any case, trimmed); any other text, or
			// a missing column, throws here.
			if (Boolean.Parse (_bdr [COL_DOCUMENT_SELECTED].ToString ()))
			{
				m_ivStandardLeftImage.SetImageBitmap ((Bitmap)LoadComponent ("Common\\Lists\\RowView\\Standard\\DocumentInstance\\Images\\img_Selected"));
			}
			else
			{
				m_ivStandardLeftImage.SetImageBitmap ((Bitmap)LoadComponent ("Common\\Lists\\RowView\\Standard\\DocumentInstance\\Images\\img_Unselected"));
			}
		}
		
		/// <summary>
		/// Selects.
		/// </summary>
		public override void Select ()
		{
			base.Select ();
			
			// Select and UnSelect swap the image straight away without waiting for the next
			// Populate; the extra true argument is the only difference from the Populate load.
			m_ivStandardLeftImage.SetImageBitmap ((Bitmap)LoadComponent ("Common\\Lists\\RowView\\Standard\\DocumentInstance\\Images\\img_Selected", true));
		}
		
		/// <summary>
		/// Uns the select.
		/// </summary>
		public override void UnSelect ()
		{
			base.UnSelect ();
			
			m_ivStandardLeftImage.SetImageBitmap ((Bitmap)LoadComponent ("Common\\Lists\\RowView\\Standard\\DocumentInstance\\Images\\img_Unselected", true));
		}
	}
}
