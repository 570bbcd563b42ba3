/*
 * Builds an Android list row entirely in code, in one of two layouts. The standard layout is a
 * single row of three parts: a left image, a column of text, and a right frame that stacks an
 * optional button, a version badge and a pushpin. The expanded layout puts that same row on top of
 * a second row holding four more lines of text. Populate reads a BiomeDataRow's Cells by the COL_
 * keys and fills the views that setup created, so the Show flags must hold the same values at
 * setup and at populate time. GetListMedia gives the caller the GUIDs of the images to load into
 * the right button and the pushpin, and Dispose detaches and releases child views once. All sizes
 * come from GetRowHeight, which is derived from the screen height.
 */
using System;
using System.Collections.Generic;


using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Util;
using Android.Views.Animations;

using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;
using NorreRex.UI.ControlLayer;
using NorreRex.Objects;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.Helpers;
using NorreRex.Enums;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{

	#region Class Declaration

	public class brvStandard : BiomeRowView
	{

		#region Internal Members

        /// <summary>
        /// Guards Dispose so its cleanup runs at most once, even if Dispose is called again or
        /// re-entered.
        /// </summary>
        protected Boolean m_bDisposed = false;

        #endregion

		#region Member Variables

		/// <summary>
		/// Keys into BiomeDataRow.Cells. A caller fills cells under these names and Populate,
		/// GetListMedia and the right-button click read them back.
		/// </summary>
		public const String COL_STANDARD_LEFT_IMAGE = "COL_STANDARD_LEFT_IMAGE";
		public const String COL_STANDARD_RIGHT_BUTTON_GUID = "COL_STANDARD_RIGHT_BTN_GUID";
        public const String COL_VERSION = "COL_VERSION";
        public const String COL_VERSION_NUMBER = "COL_VERSION_NUMBER";
        public const String COL_PUSHPIN_GUID = "COL_PUSHPIN_GUID";
        public const String COL_PUSHPIN_NUMBER = "COL_PUSHPIN_NUMBER";

        /// <summary>
        /// None of these flags is assigned in this class, so each stays false unless a subclass
        /// sets it before SetupStandardView or SetupExpandedView runs. They decide which child
        /// views get created, and Populate reads them again.
        /// </summary>
        protected Boolean ShowRightButton { get; set; }
        protected Boolean ShowTopRightImage { get; set; }
        protected Boolean ShowVersion { get; set; }
        protected Boolean ShowPushPin { get; set; }
        protected Boolean ShowLeftSide { get; set; }
        protected Boolean ShowExpandedLeftSide { get; set; }
        protected Boolean ShowPushPinNumbers { get; set; }
        protected Boolean ShowAllProperties { get; set; }
        protected Boolean LoadLeftImage { get; set; }

		public const String COL_STANDARD_TEXT_1 = "COL_STANDARD_TEXT_1";
		public const String COL_STANDARD_TEXT_2 = "COL_STANDARD_TEXT_2";
		public const String COL_STANDARD_TEXT_3 = "COL_STANDARD_TEXT_3";
		public const String COL_STANDARD_TEXT_4 = "COL_STANDARD_TEXT_4";
		public const String COL_EXPANDED_TEXT_1 = "COL_EXPANDED_TEXT_1";
		public const String COL_EXPANDED_TEXT_2 = "COL_EXPANDED_TEXT_2";
		public const String COL_EXPANDED_TEXT_3 = "COL_EXPANDED_TEXT_3";
		public const String COL_EXPANDED_TEXT_4 = "COL_EXPANDED_TEXT_4";


		/// <summary>
		/// COL_TEXT_COLOR_1 to 4 colour standard texts 1 to 4, and COL_TEXT_COLOR_5 to 8 colour
		/// expanded texts 1 to 4. Each cell must hold an Android Color, because it is unboxed with
		/// a direct cast.
		/// </summary>
		public const String COL_TEXT_COLOR_1 = "COL_TEXT_COLOR_1";
		public const String COL_TEXT_COLOR_2 = "COL_TEXT_COLOR_2";
		public const String COL_TEXT_COLOR_3 = "COL_TEXT_COLOR_3";
		public const String COL_TEXT_COLOR_4 = "COL_TEXT_COLOR_4";
		public const String COL_TEXT_COLOR_5 = "COL_TEXT_COLOR_5";
		public const String COL_TEXT_COLOR_6 = "COL_TEXT_COLOR_6";
		public const String COL_TEXT_COLOR_7 = "COL_TEXT_COLOR_7";
		public const String COL_TEXT_COLOR_8 = "COL_TEXT_COLOR_8";

		/// <summary>
		/// These colours persist between Populate calls. A row without a colour cell keeps the last
		/// colour applied, which starts as black from InitializeStandard or InitializeExpanded.
		/// </summary>
		protected Color StandardText1Color { get; set; }
		protected Color StandardText2Color { get; set; }
		protected Color StandardText3Color { get; set; }
		protected Color StandardText4Color { get; set; }

		protected Color ExpandedText1Color { get; set; }
		protected Color ExpandedText2Color { get; set; }
		protected Color ExpandedText3Color { get; set; }
		protected Color ExpandedText4Color { get; set; }

		/// <summary>
		/// The left image is always created during setup, even when ShowLeftSide is false, so
		/// Populate and Dispose can use it without a null check in the normal flow.
		/// </summary>
		protected SimpleImageView m_ivStandardLeftImage;

		protected SimpleImageView m_ivStandardPushPin;

		protected BiomeButtonBase m_btnStandardRightButton;

		/// <summary>
		/// Created only when ShowVersion is true, and Populate touches them only under the same
		/// flag.
		/// </summary>
		protected ImageView m_ivVersion;
		protected TextView m_tvVersionNumber;

		protected TextView m_tvPushpinNumber;


		protected TextView m_tvStandardText1;
		protected TextView m_tvStandardText2;
		protected TextView m_tvStandardText3;
		protected TextView m_tvStandardText4;

		protected LinearLayout.LayoutParams m_prmStandardLeftContainer;
		protected LinearLayout.LayoutParams m_prmStandardRightContainer;

		protected LinearLayout.LayoutParams m_prmStandardCenter;

		/// <summary>
		/// Created only by ExpandedCreateCenter, so they exist only in the expanded layout.
		/// Populate reaches them only when ExpandedView is true.
		/// </summary>
		protected TextView m_tvExpandedText1;
		protected TextView m_tvExpandedText2;
		protected TextView m_tvExpandedText3;
		protected TextView m_tvExpandedText4;

		protected LinearLayout.LayoutParams m_prmExpandedLeftContainer;
		protected LinearLayout.LayoutParams m_prmExpandedRightContainer;


		

		protected LinearLayout.LayoutParams m_prmExpandedCenter;

		/// <summary>
		/// Setting this to true from outside makes Dispose skip all of its cleanup, including the
		/// call to base.Dispose.
		/// </summary>
		public Boolean IsDisposed
		{
			get
			{
				return m_bDisposed;
			}
			set
			{
				m_bDisposed = value;
			}
		}




		#endregion

		#region Constructors

		public brvStandard(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{



		}

		public brvStandard(Context context)
			: base(context)
		{


		}

		public brvStandard(Context context, Boolean _bExpandedView)
			: base(context, _bExpandedView)
		{
			// The flag is passed to the base constructor and then assigned again here after it
			// returns.
			ExpandedView = _bExpandedView;
		}



		#endregion




		/// <summary>
		/// Handles the case where the rightbutton is clicked.  This is done outside the OnClick method because OnClick conflicts with the click on the two bottom buttons in the custom row
		/// </summary>
		protected virtual void m_btnStandardRightButton_Click(Object sender, EventArgs e)
		{		

			// when a right button is clicked, show the attached graphic
			Guid? oRightGuid = DataRow.Cells [COL_STANDARD_RIGHT_BUTTON_GUID] as Guid?;

			if (oRightGuid.HasValue)
			{
				// The cell holds only a GUID, so it is wrapped as an image BlobPointer that
				// BiomeMediaDialog can show with this row's Context.
				BlobPointer oRightBlob = new BlobPointer (MIMETypes.Image) {FileBlobGuid = oRightGuid.Value};
			
				// the data is an image, show that image
				BiomeMediaDialog.Show (oRightBlob, Context);
			}

		}


		#region Initialization
		
		/// <summary>
		/// Resets all eight text colours to black, the fallback used whenever a data row supplies
		/// no colour cell. InitializeExpanded does the same, so both layouts start from identical
		/// colours.
		/// </summary>
		protected override void InitializeStandard()
		{
			base.InitializeStandard();

			StandardText1Color = Color.Black;
			StandardText2Color = Color.Black;
			StandardText3Color = Color.Black;
			StandardText4Color = Color.Black;


			ExpandedText1Color = Color.Black;
			ExpandedText2Color = Color.Black;
			ExpandedText3Color = Color.Black;
			ExpandedText4Color = Color.Black;
		}

		protected override void InitializeExpanded()
		{
			base.InitializeExpanded();

			StandardText1Color = Color.Black;
			StandardText2Color = Color.Black;
			StandardText3Color = Color.Black;
			StandardText4Color = Color.Black;


			ExpandedText1Color = Color.Black;
			ExpandedText2Color = Color.Black;
			ExpandedText3Color = Color.Black;
			ExpandedText4Color = Color.Black;
		}
		#endregion

		#region Populating Rows With Data

		/// <summary>
		/// Colours are applied before the text is set. A colour cell that is missing or null leaves
		/// the current ExpandedTextNColor in place, while a missing text key blanks its TextView.
		/// </summary>
		protected virtual void ExpandedPopulateText(BiomeDataRow _bdr)
		{
			// text colors
			if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_5) && _bdr.Cells[COL_TEXT_COLOR_5] != null)
			{
				ExpandedText1Color = (Color)_bdr.Cells[COL_TEXT_COLOR_5];
			}


			if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_6) && _bdr.Cells[COL_TEXT_COLOR_6] != null)
			{
				ExpandedText2Color = (Color)_bdr.Cells[COL_TEXT_COLOR_6];
			}

			if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_7) && _bdr.Cells[COL_TEXT_COLOR_7] != null)
			{
				ExpandedText3Color = (Color)_bdr.Cells[COL_TEXT_COLOR_7];
			}

			if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_8) && _bdr.Cells[COL_TEXT_COLOR_8] != null)
			{
				ExpandedText4Color = (Color)_bdr.Cells[COL_TEXT_COLOR_8];
			}


			m_tvExpandedText1.SetTextColor(ExpandedText1Color);
			m_tvExpandedText2.SetTextColor(ExpandedText2Color);
			m_tvExpandedText3.SetTextColor(ExpandedText3Color);
			m_tvExpandedText4.SetTextColor(ExpandedText4Color);

	

			// Expanded text
			// standard data
			if (_bdr.Cells.ContainsKey(COL_EXPANDED_TEXT_1))
			{
				// The cell is cast straight to String, so any other non-null type throws
				// InvalidCastException.
				m_tvExpandedText1.Text = (String)_bdr.Cells[COL_EXPANDED_TEXT_1];
			}
			else
			{
				m_tvExpandedText1.Text = "";
			}

			if (_bdr.Cells.ContainsKey(COL_EXPANDED_TEXT_2))
			{
				m_tvExpandedText2.Text = (String)_bdr.Cells[COL_EXPANDED_TEXT_2];
			}
			else
			{
				m_tvExpandedText2.Text = "";
			}			

			if (_bdr.Cells.ContainsKey(COL_EXPANDED_TEXT_3))
			{
				m_tvExpandedText3.Text = (String)_bdr.Cells[COL_EXPANDED_TEXT_3];
			}
			else
			{
				m_tvExpandedText3.Text = "";
			}

			if (_bdr.Cells.ContainsKey(COL_EXPANDED_TEXT_4))
			{
				m_tvExpandedText4.Text = (String)_bdr.Cells[COL_EXPANDED_TEXT_4];
			}
			else
			{
				m_tvExpandedText4.Text = "";
			}

		}


        /// <summary>
        /// Mirrors ExpandedPopulateText for the four standard lines. All four TextViews are written
        /// even when ShowAllProperties is false and only the first one was added to the layout.
        /// </summary>
        protected virtual void StandardPopulateText(BiomeDataRow _bdr)
        {
            // text colors
            if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_1) && _bdr.Cells[COL_TEXT_COLOR_1] != null)
            {
                StandardText1Color = (Color)_bdr.Cells[COL_TEXT_COLOR_1];
            }

            if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_2) && _bdr.Cells[COL_TEXT_COLOR_2] != null)
            {
                StandardText2Color = (Color)_bdr.Cells[COL_TEXT_COLOR_2];
            }

            if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_3) && _bdr.Cells[COL_TEXT_COLOR_3] != null)
            {
                StandardText3Color = (Color)_bdr.Cells[COL_TEXT_COLOR_3];
            }

            if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_4) && _bdr.Cells[COL_TEXT_COLOR_4] != null)
            {
                StandardText4Color = (Color)_bdr.Cells[COL_TEXT_COLOR_4];
            }

            m_tvStandardText1.SetTextColor(StandardText1Color);
            m_tvStandardText2.SetTextColor(StandardText2Color);
            m_tvStandardText3.SetTextColor(StandardText3Color);
            m_tvStandardText4.SetTextColor(StandardText4Color);

            // standard data
            if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_1))
            {
                m_tvStandardText1.Text = (String)_bdr.Cells[COL_STANDARD_TEXT_1];
            }
            else
            {
                m_tvStandardText1.Text = "";
            }

            if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_2))
            {
                m_tvStandardText2.Text = (String)_bdr.Cells[COL_STANDARD_TEXT_2];
            }
            else
            {
                m_tvStandardText2.Text = "";
            }

            if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_3))
            {
                m_tvStandardText3.Text = (String)_bdr.Cells[COL_STANDARD_TEXT_3];
            }
            else
            {
                m_tvStandardText3.Text = "";
            }

            if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_4))
            {
                m_tvStandardText4.Text = (String)_bdr.Cells[COL_STANDARD_TEXT_4];
            }
            else
            {
                m_tvStandardText4.Text = "";
            }
        }

		/// <summary>
		/// Order matters: text first, then the left image, version, pushpin, and the expanded text
		/// only in the expanded layout. The cells read here must match the views created during
		/// setup, or the calls below will hit null fields.
		/// </summary>
		public override void Populate(BiomeDataRow _bdr)
		{

            // text colors
            // text
            StandardPopulateText(_bdr);

			// standard data
			if (LoadLeftImage && _bdr.Cells.ContainsKey(COL_STANDARD_LEFT_IMAGE) && _bdr.Cells[COL_STANDARD_LEFT_IMAGE] != null)
			{
				m_ivStandardLeftImage.SetImageBitmap((Bitmap)_bdr.Cells[COL_STANDARD_LEFT_IMAGE]);
			}

            if (ShowVersion)
            {
                if (_bdr.Cells.ContainsKey(COL_VERSION))
                {
                    // we also have a revision number field that we need to set
                    m_ivVersion.SetImageBitmap((Bitmap)_bdr.Cells[COL_VERSION]);

                    if (_bdr.Cells.ContainsKey(COL_VERSION_NUMBER))
                    {

                        // The version number cell must be an integer string, or int.Parse throws
                        // FormatException. For example "3" is shown as "3", while "-1" or any
                        // lower value blanks the label.
                        if (int.Parse((String)_bdr.Cells[COL_VERSION_NUMBER]) > -1)
                        {
                            m_tvVersionNumber.Text = (String)_bdr.Cells[COL_VERSION_NUMBER];
                        }
                        else
                        {
                            m_tvVersionNumber.Text = "";

                        }
                    }
                    else
                    {
                        m_tvVersionNumber.Text = "";
                    }
                }
                else
                {
                    // Clearing both the badge and the number keeps values from an earlier Populate
                    // on this view from remaining when the new row has no version.
                    m_ivVersion.SetImageBitmap(null);
                    m_tvVersionNumber.Text = "";
                }
            }

            if (ShowPushPin && m_ivStandardPushPin != null)
            {
                // The bitmap is cleared here and not loaded here; the pushpin image is supplied
                // later through the view returned by GetListMedia. The pushpin is shown only when
                // its GUID cell is present and passes GuidHelper.IsNullOrEmpty, and is set to Gone
                // otherwise.
                m_ivStandardPushPin.Image = null;
                // The cast to Guid? requires the cell to hold a Guid or null; any other type
                // throws InvalidCastException.
                if (_bdr.Cells.ContainsKey(COL_PUSHPIN_GUID) && !GuidHelper.IsNullOrEmpty((Guid?)_bdr.Cells[COL_PUSHPIN_GUID]))
                {
                    m_ivStandardPushPin.Visibility = ViewStates.Visible;
                    if (_bdr.Cells.ContainsKey(COL_PUSHPIN_NUMBER) && _bdr.Cells[COL_PUSHPIN_NUMBER] != null)
                    {
                        m_tvPushpinNumber.Text = _bdr.Cells[COL_PUSHPIN_NUMBER].ToString();
                    }
                    else
                    {
                        m_tvPushpinNumber.Text = "";
                    }
                }
                else
                {
                    m_ivStandardPushPin.Visibility = ViewStates.Gone;
                    m_tvPushpinNumber.Text = "";
                }
            }


			// expanded
			if (ExpandedView)
			{
				ExpandedPopulateText(_bdr);
			}


		}
		#endregion

		#region Unloading the bitmaps
		/// <summary>
		/// After the base unload, the right button's image is dropped and its FileBlobGuid is reset
		/// to Guid.Empty through ISimpleImageView. Invalidate then redraws it without the old
		/// bitmap.
		/// </summary>
		public override void UnloadImages()
		{
			base.UnloadImages();

			if (m_btnStandardRightButton != null)
			{
				m_btnStandardRightButton.Image = null;
				((ISimpleImageView)m_btnStandardRightButton).FileBlobGuid = Guid.Empty;
				m_btnStandardRightButton.Invalidate();
			}

		}
		#endregion

		#region Loading and Unloading the ListMedia

		/// <summary>
		/// Each non-null GUID cell becomes one BiomeListMedia that pairs the GUID with the view
		/// that should receive the image. The right button asks for the Original file and the
		/// pushpin for a DrawingThumbnail, so the list has zero, one or two entries.
		/// </summary>
		internal override List<BiomeListMedia> GetListMedia (BiomeDataRow _bdr)
		{
			List<BiomeListMedia> loListMedia = new List<BiomeListMedia>();

			// standard right button
			if (_bdr [COL_STANDARD_RIGHT_BUTTON_GUID] != null)
			{
				// The indexer result is unboxed to System.Guid, so the cell must hold a Guid; a
				// string or any other type throws InvalidCastException.
				BiomeListMedia loStandardRight = new BiomeListMedia((System.Guid)_bdr [COL_STANDARD_RIGHT_BUTTON_GUID], m_btnStandardRightButton, ImageStoreFileType.Original, _bdr);
				loListMedia.Add(loStandardRight);
			}

            // standard pushpin
            if (_bdr[COL_PUSHPIN_GUID] != null)
            {
                BiomeListMedia loStandardRight = new BiomeListMedia((System.Guid)_bdr[COL_PUSHPIN_GUID], m_ivStandardPushPin, ImageStoreFileType.DrawingThumbnail , _bdr);
                loListMedia.Add(loStandardRight);
            }

			return loListMedia;
		}
		#endregion

		#region Dispose functoin

		protected override void Dispose(Boolean _disposing)
		{
			if (!m_bDisposed)
			{
				// The flag is set before any cleanup, so a second call returns at once even if the
				// work below throws partway through.
				m_bDisposed = true;

				if (m_ivStandardLeftImage != null)
				{
					// Each view is cast to the container type it was added to: RelativeLayout for
					// the left image, FrameLayout for the others. If Parent is null or of another
					// type, the call throws, the exception is logged and swallowed, and the field
					// is left non-null. This way one failing view never stops the others or
					// base.Dispose.
					try
					{
						(m_ivStandardLeftImage.Parent as RelativeLayout).RemoveView(m_ivStandardLeftImage);
						m_ivStandardLeftImage.Dispose();
						m_ivStandardLeftImage = null;
					}
					catch (System.Exception)
					{
					   TraceFileHelper.Debug("Failed to dispose of m_sivStandardLeftImage in brvStandard");
					}
				}

				if (m_ivStandardPushPin != null)
				{
					try
					{
						(m_ivStandardPushPin.Parent as FrameLayout).RemoveView(m_ivStandardPushPin);
						m_ivStandardPushPin.Dispose();
						m_ivStandardPushPin = null;
					}
					catch (System.Exception)
					{
                        TraceFileHelper.Debug("Failed to dispose of m_ivStandardPushPin in brvStandard");
					}

				}

				if (m_btnStandardRightButton != null)
				{
					try
					{
						(m_btnStandardRightButton.Parent as FrameLayout).RemoveView(m_btnStandardRightButton);
						m_btnStandardRightButton.Dispose();
						m_btnStandardRightButton = null;
					}
					catch (System.Exception)
					{
                        TraceFileHelper.Debug("Failed to dispose of m_btnStandardRightButton in brvStandard");
					}
				}

				if (m_ivVersion != null)
				{
					try
					{
						(m_ivVersion.Parent as FrameLayout).RemoveView(m_ivVersion);
						// The bitmap is detached from the version badge before the view is
						// disposed.
						m_ivVersion.SetImageBitmap(null);
						m_ivVersion.Dispose();
						m_ivVersion = null;
					}
					catch (System.Exception)
					{
                        TraceFileHelper.Debug("Failed to dispose of m_ivVersion in brvStandard");
					}
				}

				base.Dispose(_disposing);
			}
		}

		#endregion

		#region Distinctive View Attributes

		#region Static methods

		/// <summary>
		/// Returns the row height as a tenth of the screen height after GuiUtility.PixelToDP, with
		/// a floor of 80. For example, 1000 becomes 100, while 640 gives 64, which is raised to 80.
		/// </summary>
		public static Int32 GetRowHeight(Context _context)
		{
			return Math.Max(Convert.ToInt32(GuiUtility.PixelToDP(_context.Resources.DisplayMetrics.HeightPixels, _context) * 0.1), 80);
		}

		/// <summary>
		/// GetRowHeight returns an Int32, so the division by 4 truncates before the 0.9 factor. For
		/// example, 100 gives 25 * 0.9 = 22.5, and 82 gives 20 * 0.9 = 18.
		/// </summary>
		public static Single GetTextHeight(Context _context)
		{
			// 1/4 of the row should be 90%, darn it!
			return GetRowHeight(_context) / 4 * 0.9f;
		}

		/// <summary>
		/// Half the row height with a floor of 40. For example, a row height of 100 gives 50, and a
		/// height of 80 gives 40.
		/// </summary>
		public static Int32 PushPinHeight(Context _context)
		{
			return Math.Max(Convert.ToInt32(GetRowHeight(_context) / 2), 40);
		}

		public static Single GetPushPinTextHeight(Context _context)
		{
            // Thirty percent of the pushpin height. For example, 50 gives 15, used as a Dip text
            // size for the pushpin number.
            return PushPinHeight(_context) * 0.3f;
		}
		#endregion

		#region Standard Layout

		protected override void SetupStandardView()
		{
			base.SetupStandardView();

			// The background colour is read from the skin, and the cast assumes SkinManager
			// returns a Color for this key.
			this.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue("Common\\Lists\\Colors\\color_background", true, null));

			LinearLayout layContainer = new LinearLayout(this.Context);
			LinearLayout.LayoutParams prmContainer = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.FillParent, GuiUtility.ScaledInt(GetRowHeight(Context), this.Context));
			// Must run before any AddView below, because those calls use the m_prm fields it
			// creates.
			StandardParamSetup();

			// left side
			RelativeLayout layStandardLeftContainer = new RelativeLayout(this.Context);
			// The left side is always built so m_ivStandardLeftImage exists, but it is added to
			// the row only when ShowLeftSide is true. The container then gets weight 0.15 next to
			// 0.6 for the center and 0.25 for the right.
			StandardCreateLeftSide(layStandardLeftContainer);
			if (ShowLeftSide)
			{
				layContainer.AddView(layStandardLeftContainer, this.m_prmStandardLeftContainer);
				
			}

			LinearLayout layStandardText = new LinearLayout(this.Context );
			StandardCreateCenter (layStandardText);
			
			FrameLayout layStandardRightContainer = new FrameLayout(this.Context);

			// Five units of top and bottom padding inset the right-side views from the row edges.
			Int32 iPadding = GuiUtility.ScaledInt(5, Context);
			layStandardRightContainer.SetPadding(0, iPadding, 0, iPadding);

			if (ShowRightButton)
			{
				StandardCreateRightButton(layStandardRightContainer);

			}

			if (ShowVersion)
			{
				StandardCreateVersion(layStandardRightContainer);
			}

			// In the standard layout the pushpin is created whatever the value of ShowPushPin,
			// unlike in SetupExpandedView where it depends on the flag.
			StandardCreatePushPin(layStandardRightContainer);

			// The center always goes in before the right container, which sets the left-to-right
			// order. With the right side omitted, the center is the only weighted child after the
			// left side, so it takes the remaining width.
			if (ShowRightButton || ShowTopRightImage || ShowVersion || ShowPushPin)
			{
				layContainer.AddView(layStandardText, this.m_prmStandardCenter);
				layContainer.AddView(layStandardRightContainer, this.m_prmStandardRightContainer);
			}
			else
			{
				layContainer.AddView(layStandardText, this.m_prmStandardCenter);
			}


			// Listeners are attached only when the base class's HandleEvents is true; otherwise
			// the row ignores taps.
			if (HandleEvents)
			{
				StandardSetupEvents();
			}

			// Index 0 places the row content before any children the base setup may already have
			// added.
			this.AddView(layContainer, 0, prmContainer);
		}

        protected virtual void StandardSetupEvents()
        {
            if (ShowRightButton)
            {
                // Guarded by ShowRightButton because the button exists only when
                // StandardCreateRightButton ran.
                m_btnStandardRightButton.Click += new EventHandler(m_btnStandardRightButton_Click);
            }

            if (HandleClickEvents)
            {
                // setup an onclick listener for the row (auto animates)
                this.SetOnClickListener(new brvStandardOnClick());
            }

            if (HandleLongClickEvents)
            {
                // setup an onclick listener for the row (auto animates)
                this.SetOnLongClickListener(new brvStandardOnLongClick());
            }
        }

		/// <summary>
		/// Handles the setup of the parameters for the various containers
		/// </summary>
		protected virtual void StandardParamSetup()
		{
			// left side
			m_prmStandardLeftContainer = new LinearLayout.LayoutParams(0, LayoutParams.FillParent, 0.15f);

			
			
			// center container - text
			m_prmStandardCenter = new LinearLayout.LayoutParams(0, LayoutParams.FillParent, 0.6f);
			
            // right container
            m_prmStandardRightContainer = new LinearLayout.LayoutParams(0, LayoutParams.FillParent, 0.25f);
		}


		/// <summary>
		/// Handles the left column creation
		/// </summary>
		/// <param name="_layStandardLeftContainer"></param>
		protected virtual void StandardCreateLeftSide(RelativeLayout _layStandardLeftContainer)
		{
			m_ivStandardLeftImage = new SimpleImageView(this.Context);
			// The image is set to ScaleType.CenterInside and placed in a RelativeLayout that fills
			// the left column, with a scaled 5-unit margin on each side.
			m_ivStandardLeftImage.DisposeOnSet = true;
			m_ivStandardLeftImage.SetScaleType(ImageView.ScaleType.CenterInside);

			RelativeLayout.LayoutParams prmStandardLeftImage = new RelativeLayout.LayoutParams(LayoutParams.FillParent, LayoutParams.FillParent);
			prmStandardLeftImage.SetMargins(GuiUtility.ScaledInt(5, Context), GuiUtility.ScaledInt(5, Context), GuiUtility.ScaledInt(5, Context), GuiUtility.ScaledInt(5, Context));
			_layStandardLeftContainer.AddView(m_ivStandardLeftImage, prmStandardLeftImage);
		}



		/// <summary>
		/// Creates the center text for the view
		/// </summary>
		/// <param name="_layStandardText"></param>
        protected virtual void StandardCreateCenter(LinearLayout _layStandardText)
        {
            _layStandardText.Orientation = Orientation.Vertical;
            _layStandardText.SetPadding(GuiUtility.ScaledInt(5, Context), GuiUtility.ScaledInt(1, Context), GuiUtility.ScaledInt(5, Context),0);

            m_tvStandardText1 = new TextView(Context);
            m_tvStandardText2 = new TextView(Context);
            m_tvStandardText3 = new TextView(Context);
            m_tvStandardText4 = new TextView(Context);


            m_tvStandardText1.Gravity = Android.Views.GravityFlags.CenterVertical;
            m_tvStandardText2.Gravity = Android.Views.GravityFlags.CenterVertical;
            m_tvStandardText3.Gravity = Android.Views.GravityFlags.CenterVertical;
            m_tvStandardText4.Gravity = Android.Views.GravityFlags.CenterVertical;


			Single singSize1 = .9f;
			Single singSize2 = .8f;

			// Text size is GetTextHeight times the factor, truncated to a whole number of Dip. For
			// example, 22.5 * 0.9 = 20.25 becomes 20, and 22.5 * 0.8 = 18.
			m_tvStandardText1.SetTextSize(ComplexUnitType.Dip, (Single)(int)(GetTextHeight(Context) * singSize1));

			m_tvStandardText1.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

			m_tvStandardText2.SetTextSize(ComplexUnitType.Dip, (Single)(int)(GetTextHeight(Context) * singSize2));

			m_tvStandardText2.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);


            m_tvStandardText3.SetTextSize(ComplexUnitType.Dip, (Single)(int)(GetTextHeight(Context) * singSize2));
			
			m_tvStandardText3.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

			m_tvStandardText4.SetTextSize(ComplexUnitType.Dip, (Single)(int)(GetTextHeight(Context) * singSize2));
			m_tvStandardText4.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

			m_tvStandardText1.SetTypeface(Typeface.SansSerif, TypefaceStyle.Bold);



            // rules
            LinearLayout.LayoutParams prmStandardText1;
            LinearLayout.LayoutParams prmStandardText2;
            if (ShowAllProperties)
            {
                prmStandardText1 = new LinearLayout.LayoutParams(LayoutParams.FillParent, 0, 0.28f);
                prmStandardText2 = new LinearLayout.LayoutParams(LayoutParams.FillParent, 0, 0.24f);

                _layStandardText.AddView(m_tvStandardText1, prmStandardText1);
                _layStandardText.AddView(m_tvStandardText2, prmStandardText2);
                _layStandardText.AddView(m_tvStandardText3, prmStandardText2);
                _layStandardText.AddView(m_tvStandardText4, prmStandardText2);
            }
            else
            {
                prmStandardText1 = new LinearLayout.LayoutParams(LayoutParams.FillParent, LayoutParams.FillParent);
                _layStandardText.AddView(m_tvStandardText1, prmStandardText1);
            }
        }




        protected virtual void StandardCreateRightButton(FrameLayout _layStandardRightContainer)
		{
			
			m_btnStandardRightButton = new BiomeButtonBase(Context);
			m_btnStandardRightButton.DisposeOnSet = true;
			
			FrameLayout.LayoutParams prmStandardRightButton = new FrameLayout.LayoutParams(LayoutParams.FillParent, LayoutParams.FillParent);

			// The button fills the right container and sits underneath whatever version and
			// pushpin views are added after it.
			_layStandardRightContainer.AddView(m_btnStandardRightButton, prmStandardRightButton);



		}

        protected virtual void StandardCreateVersion(FrameLayout _layStandardRightContainer)
        {
            m_ivVersion = new ImageView(Context);
            m_tvVersionNumber = new TextView(Context);

            // The badge and its number share one 40 by 20 scaled LayoutParams at the frame's
            // default position, so the number is drawn on top of the badge image.
            FrameLayout.LayoutParams prmStandardVersion = new FrameLayout.LayoutParams(GuiUtility.ScaledInt(40,Context), GuiUtility.ScaledInt(20, Context));

            m_tvVersionNumber.Gravity = Android.Views.GravityFlags.Center;

            _layStandardRightContainer.AddView(m_ivVersion, prmStandardVersion);
            _layStandardRightContainer.AddView(m_tvVersionNumber, prmStandardVersion);
        }

		/// <summary>
		/// Handles the creation of the pushpin
		/// </summary>
		protected virtual void StandardCreatePushPin(FrameLayout _layStandardRightContainer)
		{
            FrameLayout layPPContainer = new FrameLayout(Context);


            // The pushpin box is PushPinHeight wide and half that tall, both scaled, and pinned to
            // the bottom-right of the right container. For example, a pushpin height of 50 gives a
            // 50 by 25 box before scaling.
            FrameLayout.LayoutParams prmPPContainer = new FrameLayout.LayoutParams(GuiUtility.ScaledInt(PushPinHeight(Context), Context), GuiUtility.ScaledInt(PushPinHeight(Context) / 2, Context));
            prmPPContainer.Gravity = Android.Views.GravityFlags.Bottom | Android.Views.GravityFlags.Right;






			m_ivStandardPushPin = new SimpleImageView(Context);
			m_ivStandardPushPin.SetScaleType(ImageView.ScaleType.FitCenter);

			m_tvPushpinNumber = new TextView(Context);
			// m_tvPushpinNumber is created even when ShowPushPinNumbers is false, so Populate can
			// always write to it; it is added to the layout only when the flag is set.
			m_ivStandardPushPin.DisposeOnSet = true;

			FrameLayout.LayoutParams prmStandardPushpinTop = new FrameLayout.LayoutParams(LayoutParams.FillParent,LayoutParams.FillParent);
			prmStandardPushpinTop.Gravity = Android.Views.GravityFlags.Center;
            layPPContainer.AddView(m_ivStandardPushPin, prmStandardPushpinTop);

			if (ShowPushPinNumbers)
			{
                m_tvPushpinNumber.SetBackgroundColor(Color.Transparent);
                m_tvPushpinNumber.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
                m_tvPushpinNumber.SetTextSize(ComplexUnitType.Dip, GetPushPinTextHeight(Context));
                m_tvPushpinNumber.SetPadding(0, GuiUtility.ScaledInt(-1, Context), 0, GuiUtility.ScaledInt(2, Context));
                m_tvPushpinNumber.SetTextColor((Color)SkinManager.Instance.LoadComponentValue("Common\\Mapping\\Color\\color_PushpinText", true, null));
                m_tvPushpinNumber.Gravity = Android.Views.GravityFlags.Center;
                FrameLayout.LayoutParams prmStandardPushpinBottom = new FrameLayout.LayoutParams(LayoutParams.FillParent, LayoutParams.FillParent);
                prmStandardPushpinBottom.Gravity = Android.Views.GravityFlags.Center;
                // Added after the image, so the number is drawn centred over the pushpin.
                layPPContainer.AddView(m_tvPushpinNumber, prmStandardPushpinBottom);

			}



			_layStandardRightContainer.AddView(layPPContainer, prmPPContainer);
		}
		#endregion

		#region Expanded Layout

		protected override void SetupExpandedView()
		{
			base.SetupExpandedView();

			this.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue("Common\\Lists\\Colors\\color_background", true, null));
			// The expanded row is a vertical stack: layTop repeats the standard row and
			// layExpandedvRowContainer holds the extra text. prmExpanded reserves twice
			// GetRowHeight for the whole block.
			LinearLayout layExpandedvRowContainer = new LinearLayout(Context);
			LinearLayout layTop = new LinearLayout(Context);
			LinearLayout layExpanded = new LinearLayout(this.Context);
			layExpanded.Orientation = Orientation.Vertical;
			
			LinearLayout.LayoutParams prmTop = new LinearLayout.LayoutParams(LayoutParams.FillParent, GuiUtility.ScaledInt(GetRowHeight(Context), Context));
			LinearLayout.LayoutParams prmStandardRow = new LinearLayout.LayoutParams(LayoutParams.FillParent, GuiUtility.ScaledInt(GetRowHeight(Context), Context));
			LinearLayout.LayoutParams prmExpanded = new LinearLayout.LayoutParams(LayoutParams.FillParent, GetRowHeight(Context) * 2);



            // Sets the standard and expanded container params in one step, because the Exp*
            // helpers below reuse the standard creators that depend on them.
            ExpandedParamSetup();

			// left side
			RelativeLayout layStandardLeftContainer = new RelativeLayout(this.Context);
			ExpStandardCreateLeftSide(layStandardLeftContainer);
			if (ShowLeftSide)
			{
				layTop.AddView(layStandardLeftContainer, this.m_prmStandardLeftContainer);	
			}
			
			RelativeLayout layExpandedLeftContainer = new RelativeLayout (this.Context);
			// A hook with no views in this class; its container is added only when
			// ShowExpandedLeftSide is true.
			ExpandedCreateLeftSide(layExpandedLeftContainer);
			

		


			LinearLayout layStandardText = new LinearLayout(this.Context);

			ExpStandardCreateCenter(layStandardText);
					

			FrameLayout layStandardRightContainer = new FrameLayout(this.Context);
			// Nothing is placed in this container here, but it is still added with weight 0.25.
			// That keeps the expanded text column the same width as the top row's center when both
			// rows have the same left and right parts.
			RelativeLayout layExpandedRightContainer = new RelativeLayout(this.Context);

			if (ShowRightButton)
			{
				ExpStandardCreateRightButton(layStandardRightContainer);
			}

			if (ShowVersion)
			{
				ExpStandardCreateVersion(layStandardRightContainer);
			}

			// Unlike the standard layout, the pushpin exists here only when ShowPushPin is true.
			// Populate therefore checks m_ivStandardPushPin for null.
			if (ShowPushPin)
			{
				ExpStandardCreatePushPin(layStandardRightContainer);
			}

			LinearLayout layExpandedCenter = new LinearLayout (Context);
			ExpandedCreateCenter (layExpandedCenter);



			if (ShowRightButton || ShowTopRightImage || ShowVersion || ShowPushPin)
			{
				layTop.AddView(layStandardText, this.m_prmStandardCenter);
				layTop.AddView(layStandardRightContainer, this.m_prmStandardRightContainer);
			}
			else
			{
				layTop.AddView(layStandardText, this.m_prmStandardCenter);
			}


			if (ShowExpandedLeftSide)
			{
				layExpandedvRowContainer.AddView(layExpandedLeftContainer, this.m_prmExpandedLeftContainer);
			}

			layExpandedvRowContainer.AddView(layExpandedCenter, this.m_prmExpandedCenter);
			layExpandedvRowContainer.AddView(layExpandedRightContainer, this.m_prmExpandedRightContainer);







			// ExpandedSetupEvents does nothing in this class, so an expanded row attaches no click
			// listeners unless a subclass overrides it.
			if (HandleEvents)
			{
				ExpandedSetupEvents();
			}

			// The top and bottom rows each get the scaled row height.
			layExpanded.AddView(layTop, prmTop);
			layExpanded.AddView(layExpandedvRowContainer, prmStandardRow);

			this.AddView(layExpanded, 0, prmExpanded);

		}

        protected virtual void ExpandedSetupEvents()
        {
            
        }
		/// <summary>
		/// Handles the parameter objects for the container creation steps
		/// </summary>
        protected virtual void ExpandedParamSetup()
        {

            // The expanded row's weights repeat the top row's 0.15 / 0.6 / 0.25 split, so matching
            // columns line up vertically.
            m_prmStandardLeftContainer = new LinearLayout.LayoutParams(0, LayoutParams.FillParent, 0.15f);
            m_prmStandardCenter = new LinearLayout.LayoutParams(0, LayoutParams.FillParent, 0.6f);
            m_prmStandardRightContainer = new LinearLayout.LayoutParams(0, LayoutParams.FillParent, 0.25f);

            m_prmExpandedLeftContainer =  new LinearLayout.LayoutParams(0, LayoutParams.FillParent, 0.15f);
            m_prmExpandedCenter = new LinearLayout.LayoutParams(0, LayoutParams.FillParent, 0.6f);
            m_prmExpandedRightContainer = new LinearLayout.LayoutParams(0, LayoutParams.FillParent, 0.25f);
			
        }

		/// <summary>
		/// Handles the left column creation
		/// </summary>
		/// <param name="_layStandardLeftContainer"></param>
		protected virtual void ExpStandardCreateLeftSide(RelativeLayout _layStandardLeftContainer)
		{
			// Each Exp* method delegates to its Standard* counterpart, so a subclass can change
			// the top row of the expanded layout separately from the standard layout.
			StandardCreateLeftSide(_layStandardLeftContainer);
		}
		/// <summary>
		/// Creates the center text for the view
		/// </summary>
		/// <param name="_layStandardText"></param>
		protected virtual void ExpStandardCreateCenter(LinearLayout _layStandardText)
		{
			StandardCreateCenter (_layStandardText);
		}





		protected virtual void ExpStandardCreateRightButton(FrameLayout _layStandardRightContainer)
		{
			StandardCreateRightButton(_layStandardRightContainer);
		}

        protected virtual void ExpStandardCreateVersion(FrameLayout _layStandardRightContainer)
        {
            StandardCreateVersion(_layStandardRightContainer);
        }

		/// <summary>
		/// Handles the creation of the pushpin
		/// </summary>
		protected virtual void ExpStandardCreatePushPin(FrameLayout _layStandardRightContainer)
		{
            StandardCreatePushPin(_layStandardRightContainer);
        }
		#endregion

		#region Expanded Left Side Column

		protected virtual void ExpandedCreateLeftSide(RelativeLayout _layExpandedLeftContainer)
		{
		}

		#endregion

		#region Expanded Center Area - data

		
		/// <summary>
		/// Creates the expanded center text for the view
		/// </summary>
		/// <param name="_layExpandedCenter"></param>
		protected virtual void ExpandedCreateCenter(LinearLayout _layExpandedCenter)
		{
			// Expanded details

			_layExpandedCenter.Orientation = Orientation.Vertical;
			// Only horizontal padding is applied; the four lines split the height evenly with
			// weight 0.25 each.
			_layExpandedCenter.SetPadding(GuiUtility.ScaledInt(5, Context), 0, GuiUtility.ScaledInt(5, Context), 0);

			LinearLayout.LayoutParams prmText = new LinearLayout.LayoutParams(LayoutParams.FillParent, 0, 0.25f);

			m_tvExpandedText1 = new TextView(Context);
			m_tvExpandedText2 = new TextView(Context);
			m_tvExpandedText3 = new TextView(Context);
			m_tvExpandedText4 = new TextView(Context);

			m_tvExpandedText1.Gravity = Android.Views.GravityFlags.CenterVertical;
			m_tvExpandedText2.Gravity = Android.Views.GravityFlags.CenterVertical;
			m_tvExpandedText3.Gravity = Android.Views.GravityFlags.CenterVertical;
			m_tvExpandedText4.Gravity = Android.Views.GravityFlags.CenterVertical;


			// for some odd reason the size factor is 80% of what it should be....
			Single singSize1 = .8f;

			// All four expanded lines use 0.8 of the text height, truncated to a whole Dip. For
			// example, 22.5 * 0.8 = 18.
			m_tvExpandedText1.SetTextSize(ComplexUnitType.Dip, (Single)(int)(GetTextHeight(Context) * singSize1));
			m_tvExpandedText1.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
			
			m_tvExpandedText2.SetTextSize(ComplexUnitType.Dip, (Single)(int)(GetTextHeight(Context) * singSize1));
			m_tvExpandedText2.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
			m_tvExpandedText3.SetTextSize(ComplexUnitType.Dip, (Single)(int)(GetTextHeight(Context) * singSize1));
			m_tvExpandedText3.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
			m_tvExpandedText4.SetTextSize(ComplexUnitType.Dip, (Single)(int)(GetTextHeight(Context) * singSize1));
			m_tvExpandedText4.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);



			_layExpandedCenter.AddView(m_tvExpandedText1, prmText);
			_layExpandedCenter.AddView(m_tvExpandedText2, prmText);
			_layExpandedCenter.AddView(m_tvExpandedText3, prmText);
			_layExpandedCenter.AddView(m_tvExpandedText4, prmText);
		}



		#endregion

		#region Expanded Right Side

		/// <summary>
		/// An empty hook; SetupExpandedView adds its right container without calling it.
		/// </summary>
		protected virtual void ExpandedCreateRightSide(RelativeLayout _layExpandedRightContainer)
		{

		}
		#endregion
		
	
		#endregion



		/// <summary>
		/// The listener is set on the row itself, so v is the brvStandard. Its Tag must be
		/// non-null, because Tag.ToString() supplies the row key passed to FireRowClicked.
		/// </summary>
		public class brvStandardOnClick : Java.Lang.Object, View.IOnClickListener
		{


			public void OnClick(View v)
			{
				brvStandard oThis = v as brvStandard;

                // Moves the row left by a quarter of its own width with no vertical change.
                TranslateAnimation oFlashAnimation = new TranslateAnimation(Android.Views.Animations.Dimension.RelativeToSelf, 0.0f,
                    Android.Views.Animations.Dimension.RelativeToSelf, -0.25f,
                    Android.Views.Animations.Dimension.RelativeToSelf, 0.0f,
                    Android.Views.Animations.Dimension.RelativeToSelf, 0.0f);

                // 80 ms with one reversed repeat makes the row slide out and back in about 160 ms.
                oFlashAnimation.Duration = 80;
                oFlashAnimation.RepeatMode = RepeatMode.Reverse;
                oFlashAnimation.RepeatCount = 1;
                oThis.FireRowClicked((View)oThis, oThis.Tag.ToString(), oFlashAnimation);

			}
		}

		public class brvStandardOnLongClick : Java.Lang.Object, View.IOnLongClickListener
		{
			public Boolean OnLongClick(View v)
			{
				// Builds the same slide-and-return animation as the click listener.
				brvStandard oThis = v as brvStandard;

				// we need to animate the selected row as well because the itemclick doesn't fire with longclick
                TranslateAnimation oFlashAnimation = new TranslateAnimation(Android.Views.Animations.Dimension.RelativeToSelf, 0.0f,
                    Android.Views.Animations.Dimension.RelativeToSelf, -0.25f,
                    Android.Views.Animations.Dimension.RelativeToSelf, 0.0f,
                    Android.Views.Animations.Dimension.RelativeToSelf, 0.0f);


                oFlashAnimation.Duration = 80;
                oFlashAnimation.RepeatMode = RepeatMode.Reverse;
                oFlashAnimation.RepeatCount = 1;

				// The value from FireLongRowClicked is returned to Android as the consumed flag
				// for the long press.
				return oThis.FireLongRowClicked((View)oThis, oThis.Tag.ToString(), oFlashAnimation);



			}
		}

    }
	#endregion
}
