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
	/// Selectable doc instance.
	/// </summary>
	public class brvSelectableDocInstance : brvDocumentInstance
	{
		/// <summary>
		/// Raises the selected event.
		/// </summary>
		public event EventHandler OnSelected;
		
		/// <summary>
		/// Raises the un selected event.
		/// </summary>
		public event EventHandler UnSelected;

		/// <summary>
		/// The lay left top color.
		/// </summary>
		protected LinearLayout m_layLeftTopColor;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvSelectableDocInstance"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Attrs.</param>
		public brvSelectableDocInstance (Context context, IAttributeSet attrs): base (context, attrs)
		{
			// Initialize runs after the base constructor, so the flags and colours it sets apply
			// once the base object exists, and it then rebuilds the standard view.
			Initialize ();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvSelectableDocInstance"/> class using the following parameters.
		/// </summary>
		/// <param name="context">Activity Context.</param>
		public brvSelectableDocInstance (Context context) : base (context)
		{
			Initialize ();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews.brvSelectableDocInstance"/> class using the following parameters.
		/// </summary>
		/// <param name="context">Activity Context.</param>
		/// <param name="_bExpandedView">Shows the expaned view if true.</param>
		public brvSelectableDocInstance (Context context, bool _bExpandedView) : base (context, _bExpandedView)
		{
			Initialize ();
		}
		
		/// <Docs>Initializes controls.</Docs>
		/// <summary>
		/// Initialize
		/// </summary>
		public void Initialize ()
		{
			
			ShowLeftSide = true;
			ShowRightButton = true;
			ShowPushPin = true;
			// Unlike the fake document rows, pin numbers and the top-right image are turned off
			// here.
			ShowPushPinNumbers = false;
			ShowTopRightImage = false;
			MultiClickDelay = false;
			
			// These are only defaults for building the bar; Populate recolours the top band for
			// each row by document type.
			LeftTopColor = Android.Graphics.Color.Blue;
			LeftBottomColor = Android.Graphics.Color.White;
			
			// SetupStandardView is called after the flags and colours are assigned so the rebuilt
			// view uses them.
			SetupStandardView ();
		}
		
		/// <Docs>Select is fired in select/deselected listview and shows what document/set has been selected.</Docs>
		/// <summary>
		/// Selects.
		/// </summary>
		public virtual void Select ()
		{
			// Handlers are optional; with no subscriber, Select only does what the override does.
			if (OnSelected != null)
			{
				OnSelected (this, new EventArgs ());
			}
		}
		
		/// <Docs> UnSelect is fired in select/deselected listview and removes document/set from the selected state.</Docs>
		/// <summary>
		/// Uns the select.
		/// </summary>
		public virtual void UnSelect ()
		{
			// An UnSelect with no subscriber raises nothing.
			if (UnSelected != null)
			{
				UnSelected (this, new EventArgs ());
			}
		}
		
		/// <Docs>Left container of row views.</Docs>
		/// <summary>
		/// Standards the create left side|.
		/// </summary>
		/// <param name="_layStandardLeftContainer">_lay standard text.</param>
		protected override void StandardCreateLeftSide (RelativeLayout _layStandardLeftContainer)
		{
			// Create status indicator linear layout.
			LinearLayout lLayout = new LinearLayout(this.Context);
			lLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);
			lLayout.Orientation = Android.Widget.Orientation.Vertical;

			// Create inner layouts.
			m_layLeftTopColor = new LinearLayout(this.Context);
			LinearLayout innerLayoutBottom = new LinearLayout(this.Context);

			// Set distributions for inner layouts.
			LinearLayout.LayoutParams paramsTop = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.28f);
			LinearLayout.LayoutParams paramsBottom = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.72f);

			// Setup colors.
			m_layLeftTopColor.SetBackgroundColor(LeftTopColor);
			// The bottom band uses LeftTopColor, not LeftBottomColor, so it stays the initial top
			// colour even after Populate recolours the top band.
			innerLayoutBottom.SetBackgroundColor(LeftTopColor);

			// Add layouts to containing layout.
			lLayout.AddView(m_layLeftTopColor, paramsTop);
			lLayout.AddView(innerLayoutBottom, paramsBottom);
			
			// Set the padding on our containing view.
			_layStandardLeftContainer.SetPadding (GuiUtility.ScaledInt (1, this.Context), GuiUtility.ScaledInt (5, this.Context), GuiUtility.ScaledInt (1, this.Context), GuiUtility.ScaledInt (5, this.Context));

			RelativeLayout.LayoutParams prmLeftImage = new RelativeLayout.LayoutParams (LayoutParams.MatchParent, LayoutParams.MatchParent);

			// Add the status indicator layout to our containing view.
			_layStandardLeftContainer.AddView (lLayout, prmLeftImage);
		}
		
		//Creates the center view (usually has two lines)
		/// <Docs>Central area of document instance.</Docs>
		/// <summary>
		/// Create the center
		/// </summary>
		/// <param name="_layStandardText">_lay standard text.</param>
		protected override void StandardCreateCenter (LinearLayout _layStandardText)
		{
			// The container view for the left image and text.
			RelativeLayout layCenterText = new RelativeLayout(this.Context);
			// A RelativeLayout lets the faded selection image sit underneath the stacked text.
			_layStandardText.AddView (layCenterText);
			
			m_ivStandardLeftImage = new SimpleImageView(this.Context);
			m_ivStandardLeftImage.DisposeOnSet = true;
			m_ivStandardLeftImage.SetScaleType (ImageView.ScaleType.FitStart);
			// The image is drawn at 60% opacity so the text laid over it stays readable.
			m_ivStandardLeftImage.Alpha = 0.6f;
			RelativeLayout.LayoutParams prmImageView = new RelativeLayout.LayoutParams (LayoutParams.MatchParent, LayoutParams.MatchParent);
			prmImageView.SetMargins (GuiUtility.ScaledInt (5, this.Context), GuiUtility.ScaledInt (5, this.Context), GuiUtility.ScaledInt (5, this.Context), GuiUtility.ScaledInt (5, this.Context));
			// Add the image to the containing view.
			layCenterText.AddView (m_ivStandardLeftImage, prmImageView);

			LinearLayout layStacked = new LinearLayout(this.Context);
			// The text stack is added after the image so it is drawn on top.
			layCenterText.AddView (layStacked);

			base.StandardCreateCenter (layStacked);
		}
		
		/// <summary>
		/// Populate the specified _bdr.
		/// </summary>
		/// <param name="_bdr">_bdr.</param> 
		public override void Populate (BiomeDataRow _bdr)
		{
			base.Populate (_bdr);
			
			// The type text must match exactly and is case-sensitive; any other value, including
			// empty, falls back to blue. ToString throws if the cell is null.
			if (_bdr [COL_DOCUMENT_AIF].ToString () == "Inspection")
			{
				this.m_layLeftTopColor.SetBackgroundColor (Android.Graphics.Color.Yellow);
			} else if (_bdr [COL_DOCUMENT_AIF].ToString () == "Form")
			{
				this.m_layLeftTopColor.SetBackgroundColor (Android.Graphics.Color.Black);
			} else
			{
				this.m_layLeftTopColor.SetBackgroundColor (Android.Graphics.Color.Blue);
			}
		}
	}
}
