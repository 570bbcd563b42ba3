using System;

using Android.Graphics;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Java.Interop;

using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
	/// <summary>
	/// Brv document instance fake.
	/// </summary>
	public class brvDocumentInstanceFake : brvStandardFake
	{
		#region Column Names
		/// <summary>
		/// The C O l_ DOCUMEN t_ GUID.
		/// </summary>
		public const string COL_DOCUMENT_GUID = "COL_DOCUMENT_GUID";
		
		/// <summary>
		/// The C O l_ DOCUMEN t_ PAREN t_ GUID.
		/// </summary>
		public const string COL_DOCUMENT_PARENT_GUID = "COL_DOCUMENT_PARENT_GUID";
		
		/// <summary>
		/// The C O l_ DOCUMEN t_ TYP e_ GUID.
		/// </summary>
		public const string COL_DOCUMENT_TYPE_GUID = "COL_DOCUMENT_TYPE_GUID";
		
		/// <summary>
		/// The C O l_ DOCUMEN t_ INCOMPLETE.
		/// </summary>
		public const string COL_DOCUMENT_INCOMPLETE = "COL_DOCUMENT_INCOMPLETE";
		
		/// <summary>
		/// The C O l_ DOCUMEN t_ FLOW.
		/// </summary>
		public const string COL_DOCUMENT_FLOW = "COL_DOCUMENT_FLOW";
		#endregion

		/// <summary>
		/// The incomplete icon path.
		/// </summary>
		public const string INCOMPLETE_ICON_PATH = "Common\\Lists\\RowView\\Standard\\DocumentInstance\\Images\\img_Incomplete";
		
		/// <summary>
		/// Gets or sets the left top color.
		/// </summary>
		/// <value>The left top color.</value>
		protected Color LeftTopColor { get; set; }
		
		/// <summary>
		/// Gets or sets the left bottom color.
		/// </summary>
		/// <value>The left bottom color.</value>
		protected Color LeftBottomColor { get; set; }

		/// <summary>
		/// The m_first icon image view.
		/// </summary>
		protected ImageView m_firstIconImageView; 
		
		/// <summary>
		/// The m_second icon image view.
		/// </summary>
		protected ImageView m_secondIconImageView;
		
		/// <summary>
		/// The m_third icon image view.
		/// </summary>
		protected ImageView m_thirdIconImageView;
		
		/// <summary>
		/// The show incomplete icon.
		/// </summary>
		protected bool ShowIncompleteIcon;

		/// <summary>
		/// Brv document instance fake.
		/// </summary>
		/// <param name="_ptr">_ptr.</param>
		/// <param name="_handle">_handle.</param>
		public brvDocumentInstanceFake (IntPtr _ptr, JniHandleOwnership _handle) : base (_ptr, _handle)
		{
		}
		
		/// <summary>
		/// Brv document instance fake.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="attrs">Attrs.</param>
		public brvDocumentInstanceFake (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	
		/// <summary>
		/// Brv document instance fake.
		/// </summary>
		/// <param name="context">Context.</param>
		public brvDocumentInstanceFake (Context context) : base (context)
		{
		}
	
		/// <summary>
		/// Brv document instance fake.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="_bExpanded">If set to <c>true</c> _b expanded.</param>
		public brvDocumentInstanceFake (Context context, bool _bExpanded) : base (context, _bExpanded)
		{
		}

		/// <summary>
		/// Initializes the standard.
		/// </summary>
		protected override void InitializeStandard ()
		{
			// These flags must be set before base.InitializeStandard, which is assumed to read
			// them while building the row.
			ShowRightButton = true;
			ShowPushPin = true;
			ShowPushPinNumbers = true;
			ShowAllProperties = true;
			ShowLeftSide = true;
			
			base.InitializeStandard ();
		}

		/// <summary>
		/// Initializes the expanded.
		/// </summary>
		protected override void InitializeExpanded ()
		{
			// Same flags as the standard layout plus the expanded left side, and all of them are
			// again set before the base builds the views.
			ShowRightButton = true;
			ShowPushPin = true;
			ShowPushPinNumbers = true;
			ShowAllProperties = true;
			ShowLeftSide = true;
			ShowExpandedLeftSide = true;
			
			base.InitializeExpanded ();
		}

		/// <Docs>Creates the left container.</Docs>
		/// <summary>
		/// Standards the create left side.
		/// </summary>
		/// <param name="_layStandardLeftContainer">_lay standard left container.</param>
		protected override void StandardCreateLeftSide (RelativeLayout _layStandardLeftContainer)
		{
			// Create image view.
			m_sivStandardLeftImage = new SimpleImageView(Context);
			
			// Create status indicator linear layout.
			LinearLayout lLayout = new LinearLayout(Context);
			// The outer strip is transparent so only the two coloured inner bands show.
			lLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);
			lLayout.Orientation = Android.Widget.Orientation.Vertical;
			
			// Create inner layouts.
			LinearLayout innerLayoutTop = new LinearLayout(Context);
			LinearLayout innerLayoutBottom = new LinearLayout(Context);

			// Set distributions for inner layouts.
			LinearLayout.LayoutParams paramsTop = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.28f);
			LinearLayout.LayoutParams paramsBottom = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.72f);
			
			// Setup colors.
			innerLayoutTop.SetBackgroundColor(LeftTopColor);
			innerLayoutBottom.SetBackgroundColor(LeftBottomColor);
			
			// Add layouts to containing layout.
			lLayout.AddView(innerLayoutTop, paramsTop);
			lLayout.AddView(innerLayoutBottom, paramsBottom);
			
			// 1 unit of padding at the sides and 5 at the top and bottom, scaled for the device,
			// keep the bar from touching the row edges.
			_layStandardLeftContainer.SetPadding (GuiUtility.ScaledInt (1, Context), GuiUtility.ScaledInt (5, Context), GuiUtility.ScaledInt (1, Context), GuiUtility.ScaledInt (5, Context));
			
			RelativeLayout.LayoutParams prmLeftImage = new RelativeLayout.LayoutParams (LayoutParams.MatchParent, LayoutParams.MatchParent);
			
			// Add the status indicator layout to our containing view.
			_layStandardLeftContainer.AddView (lLayout, prmLeftImage);
		}
		
		
		/// <Docs>Creates the center container.</Docs>
		/// <summary>
		/// Create the center.
		/// </summary>
		/// <param name="_layStandardText">_lay standard text.</param>
		protected override void StandardCreateCenter (LinearLayout _layStandardText)
		{
			_layStandardText.Orientation = Orientation.Horizontal;
			
			// Text container
			LinearLayout.LayoutParams prmCenter = new LinearLayout.LayoutParams (0, LinearLayout.LayoutParams.MatchParent, 0.9f);
			LinearLayout textLayoutContainer = new LinearLayout(Context);
			_layStandardText.AddView (textLayoutContainer, prmCenter);
			
			// Setup the standard middle area
			base.StandardCreateCenter(textLayoutContainer);
			
			// Indicator container
			LinearLayout.LayoutParams prmImageBox = new LinearLayout.LayoutParams (0, LinearLayout.LayoutParams.MatchParent, 0.1f);
			// The outer-most view
			LinearLayout imageContainer = new LinearLayout(Context);
			imageContainer.Orientation = Android.Widget.Orientation.Vertical;
			_layStandardText.AddView (imageContainer, prmImageBox);
			// The upper-most view
			LinearLayout.LayoutParams prmPaddedLayout = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.MatchParent, 0, 1.0f);
			m_firstIconImageView = new ImageView(Context);
			imageContainer.AddView(m_firstIconImageView, prmPaddedLayout);
			// The middle view
			m_secondIconImageView = new ImageView(Context);
			imageContainer.AddView(m_secondIconImageView, prmPaddedLayout);
			// The bottom view
			m_thirdIconImageView = new ImageView(Context);
			imageContainer.AddView(m_thirdIconImageView, prmPaddedLayout);
		}
	
		/// <summary>
		/// Populate the specified _bdr.
		/// </summary>
		/// <param name="_bdr">_bdr.</param>
		public override void Populate (BiomeDataRow _bdr)
		{
			base.Populate (_bdr);
			
			// The icon is hidden unless the subclass enabled it and the row has the incomplete
			// column; a missing column counts as complete.
			if (ShowIncompleteIcon && _bdr.Cells.ContainsKey(COL_DOCUMENT_INCOMPLETE))
			{
				// This is a direct cast, so the cell must hold a boxed bool; a string or a null
				// throws.
				if ((bool)_bdr.Cells[COL_DOCUMENT_INCOMPLETE])
				{
					// Show the incomplete icon.
					m_firstIconImageView.Visibility = ViewStates.Visible;
					
					// The bitmap is loaded each time the row is populated with an incomplete
					// document.
					var incompleteIcon = (Bitmap)SkinManager.Instance.LoadComponentValue (INCOMPLETE_ICON_PATH, true);
					m_firstIconImageView.SetImageBitmap(incompleteIcon);
				} else
				{
					m_firstIconImageView.Visibility = ViewStates.Gone;
				}
			} else
			{
				// Visibility is set on every path, so a recycled row never keeps an icon from its
				// previous document.
				m_firstIconImageView.Visibility = ViewStates.Gone;
			}
		}

		// Creates the layout for the expanded views' left side
		/// <summary>
		/// Exp the standard create left side.
		/// </summary>
		/// <param name="_layStandardLeftContainer">_lay standard left container.</param>
		protected override void ExpStandardCreateLeftSide (RelativeLayout _layStandardLeftContainer)
		{
			// Create image view.
			m_sivStandardLeftImage = new SimpleImageView(Context);
			
			// Create status indicator linear layout.
			LinearLayout lLayout = new LinearLayout(Context);
			// This duplicates StandardCreateLeftSide, so changes to the bar must be made in both
			// places.
			lLayout.SetBackgroundColor(Android.Graphics.Color.Transparent);
			lLayout.Orientation = Android.Widget.Orientation.Vertical;
			
			// Create inner layouts.
			LinearLayout innerLayoutTop = new LinearLayout(Context);
			LinearLayout innerLayoutBottom = new LinearLayout(Context);

			// Set distributions for inner layouts.
			LinearLayout.LayoutParams paramsTop = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.28f);
			LinearLayout.LayoutParams paramsBottom = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.72f);
			
			// Setup colors.
			innerLayoutTop.SetBackgroundColor(LeftTopColor);
			innerLayoutBottom.SetBackgroundColor(LeftBottomColor);
			
			// Add layouts to containing layout.
			lLayout.AddView(innerLayoutTop, paramsTop);
			lLayout.AddView(innerLayoutBottom, paramsBottom);
			
			_layStandardLeftContainer.SetPadding (GuiUtility.ScaledInt (1, Context), GuiUtility.ScaledInt (5, Context), GuiUtility.ScaledInt (1, Context), GuiUtility.ScaledInt (5, Context));
			
			RelativeLayout.LayoutParams prmLeftImage = new RelativeLayout.LayoutParams (LayoutParams.MatchParent, LayoutParams.MatchParent);
			
			// Add the status indicator layout to our containing view.
			_layStandardLeftContainer.AddView (lLayout, prmLeftImage);
		}
		
		/// <summary>
		/// Standards the param setup.
		/// </summary>
		protected override void StandardParamSetup ()
		{
			// The weights add up to 1.0 (0.03 + 0.72 + 0.25): a thin status bar, the text, and the
			// right area.
			m_prmStandardLeftContainer = new LayoutParams (0, LayoutParams.MatchParent, 0.03f);
			m_prmStandardCenter = new LayoutParams (0, LayoutParams.MatchParent, 0.72f);
			m_prmStandardRightContainer = new LayoutParams (0, LayoutParams.MatchParent, 0.25f);
		}
		
		/// <summary>
		/// Expandeds the param setup.
		/// </summary>
		protected override void ExpandedParamSetup ()
		{
			m_prmStandardLeftContainer = new LayoutParams (0, LayoutParams.MatchParent, 0.03f);
			m_prmStandardCenter = new LayoutParams (0, LayoutParams.MatchParent, 0.72f);
			m_prmStandardRightContainer = new LayoutParams (0, LayoutParams.MatchParent, 0.25f);
			
			// The expanded weights add up to 1.03 (0.03 + 0.75 + 0.25), unlike the standard set's
			// 1.0.
			m_prmExpandedLeftContainer = new LayoutParams (0, LayoutParams.MatchParent, 0.03f);
			m_prmExpandedCenter = new LayoutParams (0, LayoutParams.MatchParent, 0.75f);
			m_prmExpandedRightContainer = new LayoutParams (0, LayoutParams.MatchParent, 0.25f);
		}
	}
}
