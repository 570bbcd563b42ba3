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
	/// Multi doc instance.
	/// </summary>
	public class brvMultiDocInstance : brvSelectableDocInstance
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvMultiDocInstance"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Attrs.</param>
		public brvMultiDocInstance (Context context, IAttributeSet attrs): base (context, attrs)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvMultiDocInstance"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		public brvMultiDocInstance (Context context) : base (context)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvMultiDocInstance"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="_bExpanded">If set to <c>true</c> b expanded.</param>
		public brvMultiDocInstance (Context context, bool _bExpanded) : base (context, _bExpanded)
		{
		}
		
		/// <summary>
		/// Populate the specified _bdr.
		/// </summary>
		/// <param name="_bdr">_bdr.</param>
		public override void Populate (BiomeDataRow _bdr)
		{
			// Same order as the single-select row: the base populates first, then the checkbox
			// image replaces whatever the left image held.
			base.Populate (_bdr);
			
			// Clearing first keeps a reused row from keeping a stale tick when the next load
			// fails.
			m_ivStandardLeftImage.SetImageBitmap (null);
			
			// The selected column must parse as a boolean string; other values throw rather than
			// falling back to unchecked.
			if (Boolean.Parse (_bdr [COL_DOCUMENT_SELECTED].ToString ()))
			{
				m_ivStandardLeftImage.SetImageBitmap ((Bitmap)LoadComponent ("Common\\Lists\\RowView\\Standard\\DocumentInstance\\Images\\img_Checked"));
			}
			else
			{
				m_ivStandardLeftImage.SetImageBitmap ((Bitmap)LoadComponent ("Common\\Lists\\RowView\\Standard\\DocumentInstance\\Images\\img_Unchecked"));
			}
		}
		
		/// <summary>
		/// Selects.
		/// </summary>
		public override void Select ()
		{
			base.Select ();
			
			// The checked and unchecked images differ from the single-select row's selected and
			// unselected pair, which is the only thing that separates the two classes.
			m_ivStandardLeftImage.SetImageBitmap ((Bitmap)LoadComponent ("Common\\Lists\\RowView\\Standard\\DocumentInstance\\Images\\img_Checked", true));
		}
		
		/// <summary>
		/// Uns the select.
		/// </summary>
		public override void UnSelect ()
		{
			base.UnSelect ();
			
			m_ivStandardLeftImage.SetImageBitmap ((Bitmap)LoadComponent ("Common\\Lists\\RowView\\Standard\\DocumentInstance\\Images\\img_Unchecked", true));
		}
	}
}
