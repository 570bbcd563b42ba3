/*
 * Builds and fills one list row as an Android view tree, either a single-height standard row or a
 * double-height expanded row whose top half repeats the standard layout and whose bottom half
 * holds four more text lines. The two-argument constructor picks the mode, runs an Initialize
 * method for default colors, then a Setup method that computes weighted layout parameters and
 * calls overridable builders for the left image, the center text, and the right-hand button,
 * version badge and push pin. Populate later copies values from a BiomeDataRow's Cells, keyed by
 * the COL_ constants, into those child views. It checks the same Show flags that decided which
 * children were built. GetListMedia pairs each row's blob guids with the image controls that
 * display them.
 */
using System.Collections.Generic;
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using B = NorreRex.Managers;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.Dialogs;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
	/// <summary>
	/// Subclasses customize the row by overriding the Initialize methods, which set the Show flags
	/// and colors, and the Create builders. Flags must be set in an Initialize override, because
	/// Setup runs inside this class's constructor, before any subclass constructor body.
	/// </summary>
	public class brvStandardFake : BiomeRowView
	{
		//Used for determining if we're showing an expanded view or not.
		protected Boolean m_bExpandedView;
		/// <summary>
		/// In this class only the IsDisposed setter writes this field.
		/// </summary>
		protected bool m_bDisposed = false;

		/// <summary>
		/// All Show flags default to false, and this class never sets them. The Setup methods read
		/// them to decide which children to build and attach, and Populate reads them again before
		/// touching those children.
		/// </summary>
		protected Boolean ShowRightButton { get; set; }
		/// <summary>
		/// Counts only in the test that attaches the right container. With this flag alone, that
		/// container is added but no builder puts anything in it.
		/// </summary>
		protected Boolean ShowTopRightImage { get; set; }
		protected Boolean ShowVersion { get; set; }
		protected Boolean ShowPushPin { get; set; }
		protected Boolean ShowLeftSide { get; set; }
		protected Boolean ShowExpandedLeftSide { get; set; }
		protected Boolean ShowPushPinNumbers { get; set; }
		protected Boolean ShowAllProperties { get; set; }
		/// <summary>
		/// Gates only Populate's bitmap copy. The left image view is created in every standard
		/// build, and it is attached only when ShowLeftSide is true.
		/// </summary>
		protected Boolean LoadLeftImage { get; set; }

		//Default color properties
		protected Color StandardText1Color { get; set; }
		/// <summary>
		/// Initialize sets these to black. StandardPopulateText overwrites a color only when the
		/// row carries the matching color cell, so a color taken from one row stays in effect for
		/// later rows populated into the same view.
		/// </summary>
		protected Color StandardText2Color { get; set; }
		protected Color StandardText3Color { get; set; }
		protected Color StandardText4Color { get; set; }
		/// <summary>
		/// Expanded colors are fed by cells COL_TEXT_COLOR_5 to 8, in that order.
		/// </summary>
		protected Color ExpandedText1Color { get; set; }
		protected Color ExpandedText2Color { get; set; }
		protected Color ExpandedText3Color { get; set; }
		protected Color ExpandedText4Color { get; set; }

		/// <summary>
		/// Holds the last row given to Populate, so the right button's click handler can read its
		/// guid. It stays null until the first Populate, and until then a click does nothing.
		/// </summary>
		protected BiomeDataRow m_dataRow = null;

		/// <summary>
		/// Field initializers run before the base constructor, so these are already true when Setup
		/// runs. Clearing one in a subclass constructor body comes too late. Clearing it in an
		/// Initialize override takes effect.
		/// </summary>
		protected bool m_bUseEvents = true;
		protected bool m_bUseClickEvent = true;
		protected bool m_bUseLongClickEvent = true;
		protected bool m_bUseRightButtonClick = true;
		protected bool m_bShowAnimation = true;

		/// <summary>
		/// Keys into BiomeDataRow.Cells. The casts in Populate expect a Bitmap here, and a boxed
		/// Guid under the right-button and push-pin guid keys.
		/// </summary>
		public const string COL_STANDARD_LEFT_IMAGE = "COL_STANDARD_LEFT_IMAGE";
		public const string COL_STANDARD_RIGHT_BUTTON_GUID = "COL_STANDARD_RIGHT_BTN_GUID";
		public const string COL_VERSION = "COL_VERSION";
		/// <summary>
		/// Must hold a string that parses as an integer. Populate shows it only when the value is
		/// greater than -1.
		/// </summary>
		public const string COL_VERSION_NUMBER = "COL_VERSION_NUMBER";
		public const string COL_PUSHPIN_GUID = "COL_PUSHPIN_GUID";
		/// <summary>
		/// Any object works here, because it is displayed through ToString.
		/// </summary>
		public const string COL_PUSHPIN_NUMBER = "COL_PUSHPIN_NUMBER";
		public const string COL_STANDARD_TEXT_1 = "COL_STANDARD_TEXT_1";
		public const string COL_STANDARD_TEXT_2 = "COL_STANDARD_TEXT_2";
		public const string COL_STANDARD_TEXT_3 = "COL_STANDARD_TEXT_3";
		public const string COL_STANDARD_TEXT_4 = "COL_STANDARD_TEXT_4";
		public const string COL_EXPANDED_TEXT_1 = "COL_EXPANDED_TEXT_1";
		public const string COL_EXPANDED_TEXT_2 = "COL_EXPANDED_TEXT_2";
		public const string COL_EXPANDED_TEXT_3 = "COL_EXPANDED_TEXT_3";
		public const string COL_EXPANDED_TEXT_4 = "COL_EXPANDED_TEXT_4";
		/// <summary>
		/// Values must be boxed Android.Graphics.Color. Keys 1 to 4 color the standard lines and
		/// keys 5 to 8 color the expanded lines.
		/// </summary>
		public const string COL_TEXT_COLOR_1 = "COL_TEXT_COLOR_1";
		public const string COL_TEXT_COLOR_2 = "COL_TEXT_COLOR_2";
		public const string COL_TEXT_COLOR_3 = "COL_TEXT_COLOR_3";
		public const string COL_TEXT_COLOR_4 = "COL_TEXT_COLOR_4";
		public const string COL_TEXT_COLOR_5 = "COL_TEXT_COLOR_5";
		public const string COL_TEXT_COLOR_6 = "COL_TEXT_COLOR_6";
		public const string COL_TEXT_COLOR_7 = "COL_TEXT_COLOR_7";
		public const string COL_TEXT_COLOR_8 = "COL_TEXT_COLOR_8";

		#region child controls
		// Declare the controls that are used in all variations of the row view
		protected SimpleImageView m_sivStandardLeftImage;
		/// <summary>
		/// Created only when ShowRightButton is true. Dispose releases it and sets it to null.
		/// </summary>
		protected BiomeButtonBase m_btnStandardRightButton;
		/// <summary>
		/// The version image and its number share one slot in the right container, and the number
		/// is drawn over the image.
		/// </summary>
		protected ImageView m_ivVersion;
		protected TextView m_tvVersionNumber;
		/// <summary>
		/// Null when push pins are off, and again after Dispose. Populate checks for null before
		/// using it.
		/// </summary>
		protected SimpleImageView m_ivStandardPushPin;
		protected TextView m_tvPushpinNumber;

		protected TextView m_tvStandardText1;
		protected TextView m_tvStandardText2;
		protected TextView m_tvStandardText3;
		protected TextView m_tvStandardText4;

		/// <summary>
		/// Filled by the ParamSetup methods. Each Setup method calls its ParamSetup before it adds
		/// containers with these parameters.
		/// </summary>
		protected LinearLayout.LayoutParams m_prmStandardLeftContainer;
		protected LinearLayout.LayoutParams m_prmStandardRightContainer;
		protected LinearLayout.LayoutParams m_prmStandardCenter;


		// Declare the controls that will only be set up for the expanded view
		protected TextView m_tvExpandedText1;
		protected TextView m_tvExpandedText2;
		protected TextView m_tvExpandedText3;
		protected TextView m_tvExpandedText4;

		/// <summary>
		/// Filled only by ExpandedParamSetup, so they are set only in expanded mode.
		/// </summary>
		protected LinearLayout.LayoutParams m_prmExpandedLeftContainer;
		protected LinearLayout.LayoutParams m_prmExpandedRightContainer;
		protected LinearLayout.LayoutParams m_prmExpandedCenter;
		#endregion

		public bool IsDisposed 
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
		/// <summary>
		/// Passes through to the base only. It builds no child views and runs no Initialize method.
		/// </summary>
		public brvStandardFake (IntPtr _ptr, JniHandleOwnership _handle) : base (_ptr, _handle) {
		}
		/// <summary>
		/// Like the JNI constructor, this builds no children.
		/// </summary>
		public brvStandardFake (Context context, IAttributeSet attrs) : base(context, attrs) {
		}
		/// <summary>
		/// Builds the standard tree without calling InitializeStandard. The colors keep their
		/// default value until a row supplies color cells, and every Show flag stays false, so only
		/// the center text is attached.
		/// </summary>
		public brvStandardFake (Context context) : base(context) {
			SetupStandardView();
		}
		/// <summary>
		/// Initialize must run before Setup, because the builders read the flags and colors that
		/// Initialize sets.
		/// </summary>
		public brvStandardFake (Context context, Boolean _bExpandedView) : base(context)
		{
			m_bExpandedView = _bExpandedView;

			if (m_bExpandedView)
			{
				InitializeExpanded();
				SetupExpandedView();
			}
			else
			{
				InitializeStandard();
				SetupStandardView();
			}
		}

		/// <summary>
		/// This sets up the setup flags of the row.
		/// Overriding this will allow you to have different styling for each one.
		/// </summary>
		protected virtual void InitializeStandard()
		{
			// In this class the standard and expanded initializers are identical. Overrides
			// typically also set the Show flags here.
			StandardText1Color = Color.Black;
			StandardText2Color = Color.Black;
			StandardText3Color = Color.Black;
			StandardText4Color = Color.Black;
			ExpandedText1Color = Color.Black;
			ExpandedText2Color = Color.Black;
			ExpandedText3Color = Color.Black;
			ExpandedText4Color = Color.Black;
		}

		/// <summary>
		/// This sets up the setup flags for the Expanded row.
		/// Overriding this will allow you to have a different styling for each one.
		/// </summary>
		protected virtual void InitializeExpanded()
		{
			// Runs only for expanded rows, before SetupExpandedView.
			StandardText1Color = Color.Black;
			StandardText2Color = Color.Black;
			StandardText3Color = Color.Black;
			StandardText4Color = Color.Black;
			ExpandedText1Color = Color.Black;
			ExpandedText2Color = Color.Black;
			ExpandedText3Color = Color.Black;
			ExpandedText4Color = Color.Black;
		}

		//STANDARD
		protected void SetupStandardView()
		{
			// The skin value is unboxed to Color, so a missing or non-Color skin entry throws
			// here.
			this.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue(@"Common\Lists\Colors\color_background", true));
			LinearLayout layOuter = new LinearLayout(Context);
			// The height is GetRowHeight in dp, scaled. For example, a row height of 100 gives an
			// outer container 100 dp tall and as wide as the parent.
			LinearLayout.LayoutParams prmOuterContainer = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, UI.Helpers.GuiUtility.ScaledInt(brvStandardFake.GetRowHeight(this.Context), this.Context));

			// Must come before any AddView below, which uses the parameters it creates.
			StandardParamSetup();

			RelativeLayout layStandardLeftContainer = new RelativeLayout(Context);
			// Built even when ShowLeftSide is false, so m_sivStandardLeftImage is never null in
			// standard mode.
			StandardCreateLeftSide(layStandardLeftContainer);

			LinearLayout layStandardText = new LinearLayout(Context);
			StandardCreateCenter(layStandardText);

			FrameLayout layStandardRightContainer = new FrameLayout(Context);
			// Adds 5 dp, scaled, of padding above and below the right-hand content.
			int iVerticalMargin = UI.Helpers.GuiUtility.ScaledInt(5, this.Context);
			layStandardRightContainer.SetPadding(0, iVerticalMargin, 0, iVerticalMargin);

			// The order of AddView calls sets the left-to-right order: image, then text, then the
			// right container.
			if(ShowLeftSide)
			{
				layOuter.AddView(layStandardLeftContainer, m_prmStandardLeftContainer);
			}

			// Every right-hand builder adds to the same FrameLayout, so children stack in call
			// order. The button sits at the back, the version badge over it, and the push pin on
			// top.
			if(ShowRightButton)
			{
				StandardCreateRightButton(layStandardRightContainer);
			}
			if(ShowVersion)
			{
				StandardCreateVersion(layStandardRightContainer);
			}
			if(ShowPushPin)
			{
				StandardCreatePushPin(layStandardRightContainer);
			}
			// Without the right container, the center's weight is the only one among the remaining
			// children. For example, with just the left side and the center, the weights .15 and
			// .6 give the image 20% and the text 80% of the width.
			if(ShowRightButton || ShowTopRightImage || ShowVersion || ShowPushPin)
			{
				layOuter.AddView(layStandardText, m_prmStandardCenter);
				layOuter.AddView(layStandardRightContainer, m_prmStandardRightContainer);
			}
			else
			{
				layOuter.AddView(layStandardText, m_prmStandardCenter);
			}

			// m_bUseEvents is checked again inside StandardSetupEvents for the right button.
			if (m_bUseEvents)
			{
				StandardSetupEvents();
			}

			// Index 0 puts the tree before any child that this view already has.
			this.AddView(layOuter, 0, prmOuterContainer);
		}

		/// <summary>
		/// This is used for any event setup.  This is any events that you don't want called
		/// by the controls children.
		/// </summary>
		protected virtual void StandardSetupEvents()
		{
			// The ShowRightButton check matters: without it the button is null and subscribing
			// would throw.
			if (ShowRightButton && m_bUseEvents)
			{
				m_btnStandardRightButton.Click += m_btnStandardFakeRightButton_Click;
			}

            if (m_bUseClickEvent)
            {
                // The listeners are brvStandard's nested classes. This file's
                // brvStandardFakeOnClick and brvStandardFakeOnLongClick are not attached here.
                SetOnClickListener(new brvStandard.brvStandardOnClick());
            }

            if (m_bUseLongClickEvent)
            {
                SetOnLongClickListener(new brvStandard.brvStandardOnLongClick());
            }
		}

		/// <summary>
		/// Opens the media dialog for the blob named in the current row's right-button guid cell,
		/// treated as a PNG.
		/// </summary>
		protected virtual void m_btnStandardFakeRightButton_Click(object sender, EventArgs e)
		{
			if (m_dataRow != null)
			{
				// The as Guid? cast yields null for a value that is not a Guid, so the dialog
				// opens only for a real guid.
				Guid? guFile = m_dataRow.Cells[COL_STANDARD_RIGHT_BUTTON_GUID] as Guid?;
				if (guFile.HasValue)
				{
					BlobPointer bp = new BlobPointer(MIMETypes.PNG);
					bp.FileBlobGuid = guFile.Value;

					BiomeMediaDialog.Show(bp, Context);
				}
			}
		}

		/// <summary>
		/// Populate may be called again on the same view for another row. Most branches therefore
		/// reset their controls, blanking text, clearing images or hiding views, when a cell is
		/// absent. The left image is the exception: it keeps its previous bitmap when the cell is
		/// missing or null.
		/// </summary>
		public override void Populate(BiomeDataRow _bdr)
		{
			m_dataRow = _bdr;

			StandardPopulateText(_bdr);
			// The as Bitmap cast turns a non-Bitmap value into null, which clears the image.
			if (LoadLeftImage && _bdr.Cells.ContainsKey(COL_STANDARD_LEFT_IMAGE) && _bdr.Cells[COL_STANDARD_LEFT_IMAGE] != null)
			{
				m_sivStandardLeftImage.SetImageBitmap(_bdr.Cells[COL_STANDARD_LEFT_IMAGE] as Bitmap);
			}
			if (ShowRightButton)
			{
				// Cleared first so that a failed load does not leave the previous row's image on
				// the button.
				m_btnStandardRightButton.Image = null;
				// The cell is unboxed before IsNullOrEmpty sees it. A present but null cell throws
				// NullReferenceException, and a non-Guid value throws InvalidCastException.
				if (_bdr.Cells.ContainsKey(COL_STANDARD_RIGHT_BUTTON_GUID) && !GuidHelper.IsNullOrEmpty((System.Guid)_bdr.Cells[COL_STANDARD_RIGHT_BUTTON_GUID]))
				{
					m_btnStandardRightButton.FileBlobGuid = (System.Guid)_bdr[COL_STANDARD_RIGHT_BUTTON_GUID];

					B.BlobManager bblob = MobileCoreController.GetInstance().BlobManager;
					BlobPointer bp = new BlobPointer(MIMETypes.PNG);
					bp.FileBlobGuid = m_btnStandardRightButton.FileBlobGuid;
					
					BitmapDrawable bd = null;
					// Asks the blob manager for the Micro-sized image in memory. If the load
					// returns false, bd stays null and the button is shown without an image.
					if (bblob.LoadBlob(bp, ImageStoreFileType.Micro, MediaReferenceType.InMemory))
					{
						MediaReference mr = bp.GetMediaReference(ImageStoreFileType.Micro);
						if (mr.InMemoryObject != null)
						{
							bd = new BitmapDrawable(mr.InMemoryObject as Bitmap);
							(mr.InMemoryObject as Bitmap).Dispose();
						}
					}
					m_btnStandardRightButton.Image = bd;
					// The button is made visible even when no image could be loaded.
					m_btnStandardRightButton.Visibility = ViewStates.Visible;
				}
				else
				{
					// Gone, unlike Invisible, also removes the button's space from the layout.
					m_btnStandardRightButton.Visibility = ViewStates.Gone;
				}
			}
			if (ShowVersion)
			{
				if (_bdr.Cells.ContainsKey(COL_VERSION))
				{
					m_ivVersion.SetImageBitmap(_bdr.Cells[COL_VERSION] as Bitmap);
					// "3" is shown as is, and "-1" blanks the text. A non-numeric string makes
					// Int32.Parse throw FormatException, and a null cell makes it throw
					// ArgumentNullException.
					if (_bdr.Cells.ContainsKey(COL_VERSION_NUMBER) && Int32.Parse((string)_bdr.Cells[COL_VERSION_NUMBER]) > -1)
					{
						m_tvVersionNumber.Text = (string)_bdr.Cells[COL_VERSION_NUMBER];
					}
					else
					{
						m_tvVersionNumber.Text = "";
					}
				}
				else
				{
					// Clears both parts so a recycled view shows no stale version.
					m_ivVersion.SetImageBitmap(null);
					m_tvVersionNumber.Text = "";
				}
			}
			if (ShowPushPin)
			{
				// The push pin is null after Dispose, so Populate skips it in that case.
				if (m_ivStandardPushPin != null)
				{
					m_ivStandardPushPin.Image = null;
					// The unboxing here has the same null and type rules as the right-button guid.
					if (_bdr.Cells.ContainsKey(COL_PUSHPIN_GUID) && !GuidHelper.IsNullOrEmpty((Guid)_bdr.Cells[COL_PUSHPIN_GUID]))
					{
						// Made visible before loading. If the load fails, the pin stays visible
						// with no image.
						m_ivStandardPushPin.Visibility = ViewStates.Visible;
						B.BlobManager bblob = MobileCoreController.GetInstance().BlobManager;
						BlobPointer bp = new BlobPointer(MIMETypes.PNG);
						bp.FileBlobGuid = (Guid)_bdr.Cells[COL_PUSHPIN_GUID];

						BitmapDrawable bdPushPin = null;
						if (bblob.LoadBlob(bp, ImageStoreFileType.Micro, MediaReferenceType.InMemory))
						{
							MediaReference mr = bp.GetMediaReference(ImageStoreFileType.Micro);
							if (mr.InMemoryObject != null)
							{
								bdPushPin = new BitmapDrawable(mr.InMemoryObject as Bitmap);
								(mr.InMemoryObject as Bitmap).Dispose();
							}
						}
						m_ivStandardPushPin.Image = bdPushPin;
						// The number text is written even when ShowPushPinNumbers kept it out of
						// the tree.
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
			}
			// The expanded text views exist only in expanded mode. Calling ExpandedPopulateText
			// otherwise would dereference null views.
			if (m_bExpandedView)
			{
				ExpandedPopulateText(_bdr);
			}
		}

		/// <summary>
		/// Releases the two controls that hold blob images and sets each to null, so a second call
		/// skips them and Populate's push-pin check sees the null. The base class is disposed last.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_ivStandardPushPin != null) 
			{
				m_ivStandardPushPin.Dispose();
				m_ivStandardPushPin = null;
			}

			if (m_btnStandardRightButton != null) 
			{
				m_btnStandardRightButton.Dispose();
				m_btnStandardRightButton = null;
			}
			base.Dispose(disposing);
		}

		protected virtual void StandardPopulateText(BiomeDataRow _bdr)
		{
			//If our colors are overriden from the Database, set them here.

			if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_1)
			    && _bdr.Cells[COL_TEXT_COLOR_1] != null)
			{
				// This is an unboxing cast, so the cell must hold an Android.Graphics.Color and
				// not, for example, an int.
				StandardText1Color = (Color)_bdr.Cells[COL_TEXT_COLOR_1];
			}
			if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_2)
			    && _bdr.Cells[COL_TEXT_COLOR_2] != null)
			{
				StandardText2Color = (Color)_bdr.Cells[COL_TEXT_COLOR_2];
			}
			if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_3)
			    && _bdr.Cells[COL_TEXT_COLOR_3] != null)
			{
				StandardText3Color = (Color)_bdr.Cells[COL_TEXT_COLOR_3];
			}
			if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_4)
			    && _bdr.Cells[COL_TEXT_COLOR_4] != null)
			{
				StandardText4Color = (Color)_bdr.Cells[COL_TEXT_COLOR_4];
			}

			m_tvStandardText1.SetTextColor(StandardText1Color);
			m_tvStandardText1.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
			m_tvStandardText2.SetTextColor(StandardText2Color);
			m_tvStandardText2.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
			m_tvStandardText3.SetTextColor(StandardText3Color);
			m_tvStandardText3.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
			m_tvStandardText4.SetTextColor(StandardText4Color);
			m_tvStandardText4.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

			// A missing key blanks the line, so a recycled view never keeps the previous row's
			// text.
			if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_1))
			{
				m_tvStandardText1.Text = (string)_bdr.Cells[COL_STANDARD_TEXT_1];
			}
			else
			{
				m_tvStandardText1.Text = "";
			}
			if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_2))
			{
				m_tvStandardText2.Text = (string)_bdr.Cells[COL_STANDARD_TEXT_2];
			}
			else
			{
				m_tvStandardText2.Text = "";
			}
			if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_3))
			{
				m_tvStandardText3.Text = (string)_bdr.Cells[COL_STANDARD_TEXT_3];
			}
			else
			{
				m_tvStandardText3.Text = "";
			}
			if (_bdr.Cells.ContainsKey(COL_STANDARD_TEXT_4))
			{
				m_tvStandardText4.Text = (string)_bdr.Cells[COL_STANDARD_TEXT_4];
			}
			else
			{
				m_tvStandardText4.Text = "";
			}
		}

		/// <summary>
		/// Mirrors StandardPopulateText for the four expanded lines, using color cells 5 to 8.
		/// </summary>
		protected virtual void ExpandedPopulateText(BiomeDataRow _bdr)
		{
			//If our colors are overriden from the Database, set them here.
			if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_5)
			    && _bdr.Cells[COL_TEXT_COLOR_5] != null)
			{
				ExpandedText1Color = (Color)_bdr.Cells[COL_TEXT_COLOR_5];
			}
			if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_6)
			    && _bdr.Cells[COL_TEXT_COLOR_6] != null)
			{
				ExpandedText2Color = (Color)_bdr.Cells[COL_TEXT_COLOR_6];
			}
			if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_7)
			    && _bdr.Cells[COL_TEXT_COLOR_7] != null)
			{
				ExpandedText3Color = (Color)_bdr.Cells[COL_TEXT_COLOR_7];
			}
			if (_bdr.Cells.ContainsKey(COL_TEXT_COLOR_8)
			    && _bdr.Cells[COL_TEXT_COLOR_8] != null)
			{
				ExpandedText4Color = (Color)_bdr.Cells[COL_TEXT_COLOR_8];
			}

			// Applied on every call, so the colors track the latest cell values.
			m_tvExpandedText1.SetTextColor(ExpandedText1Color);
			m_tvExpandedText1.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
			m_tvExpandedText2.SetTextColor(ExpandedText2Color);
			m_tvExpandedText2.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
			m_tvExpandedText3.SetTextColor(ExpandedText3Color);
			m_tvExpandedText3.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
			m_tvExpandedText4.SetTextColor(ExpandedText4Color);
			m_tvExpandedText4.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

			// Each missing text key blanks its line.
			if (_bdr.Cells.ContainsKey(COL_EXPANDED_TEXT_1))
			{
				m_tvExpandedText1.Text = (string)_bdr.Cells[COL_EXPANDED_TEXT_1];
			}
			else
			{
				m_tvExpandedText1.Text = "";
			}
			if (_bdr.Cells.ContainsKey(COL_EXPANDED_TEXT_2))
			{
				m_tvExpandedText2.Text = (string)_bdr.Cells[COL_EXPANDED_TEXT_2];
			}
			else
			{
				m_tvExpandedText2.Text = "";
			}
			if (_bdr.Cells.ContainsKey(COL_EXPANDED_TEXT_3))
			{
				m_tvExpandedText3.Text = (string)_bdr.Cells[COL_EXPANDED_TEXT_3];
			}
			else
			{
				m_tvExpandedText3.Text = "";
			}
			if (_bdr.Cells.ContainsKey(COL_EXPANDED_TEXT_4))
			{
				m_tvExpandedText4.Text = (string)_bdr.Cells[COL_EXPANDED_TEXT_4];
			}
			else
			{
				m_tvExpandedText4.Text = "";
			}
		}

		//STANDARD VERSION METHODS

		/// <summary>
		/// This is how we set the weight of the different containers.
		/// </summary>
		protected virtual void StandardParamSetup()
		{
			// The weights sum to 1.0. With all three containers present, they get 15%, 60% and 25%
			// of the row width.
			float flLeftWeight = .15f;
			float flCenterWeight = .6f;
			float flRightWeight = .25f;

			// Width 0 together with a weight makes LinearLayout split the horizontal space by
			// weight.
			m_prmStandardLeftContainer = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, flLeftWeight);
			m_prmStandardCenter = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, flCenterWeight);
			m_prmStandardRightContainer = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, flRightWeight);
		}

		/// <summary>
		/// This puts the control that goes to the left inside it's parent.
		/// </summary>
		/// <param name="_layStandardLeftContainer">_lay standard left container.</param>
		protected virtual void StandardCreateLeftSide(RelativeLayout _layStandardLeftContainer)
		{
			// Center-inside scaling never enlarges a bitmap that is smaller than the view. It only
			// shrinks one that is larger.
			m_sivStandardLeftImage = new SimpleImageView(this.Context);
			m_sivStandardLeftImage.SetScaleType(ImageView.ScaleType.CenterInside);
			RelativeLayout.LayoutParams prmImageParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			// Adds a 5 dp margin, scaled, on all four sides.
			prmImageParams.SetMargins(NorreRex.UI.Helpers.GuiUtility.ScaledInt(5, this.Context), NorreRex.UI.Helpers.GuiUtility.ScaledInt(5, Context), NorreRex.UI.Helpers.GuiUtility.ScaledInt(5, Context), NorreRex.UI.Helpers.GuiUtility.ScaledInt(5, Context));
			_layStandardLeftContainer.AddView(m_sivStandardLeftImage, prmImageParams);
		}

		/// <summary>
		/// This puts the middle text elements inside their parents.
		/// </summary>
		/// <param name="_layStandardText">_lay standard text.</param>
		protected virtual void StandardCreateCenter(LinearLayout _layStandardText)
		{
			_layStandardText.Orientation = Orientation.Vertical;
			// Adds 5 dp of side padding and 1 dp of top padding, scaled, with no bottom padding.
			_layStandardText.SetPadding(UI.Helpers.GuiUtility.ScaledInt(5, Context), UI.Helpers.GuiUtility.ScaledInt(1, Context), UI.Helpers.GuiUtility.ScaledInt(5, Context), 0);
			m_tvStandardText1 = new TextView(Context);
			m_tvStandardText2 = new TextView(Context);
			m_tvStandardText3 = new TextView(Context);
			m_tvStandardText4 = new TextView(Context);
			m_tvStandardText1.Gravity = GravityFlags.CenterVertical;
			m_tvStandardText2.Gravity = GravityFlags.CenterVertical;
			m_tvStandardText3.Gravity = GravityFlags.CenterVertical;
			m_tvStandardText4.Gravity = GravityFlags.CenterVertical;

			LinearLayout.LayoutParams tvParams, standardtvParams;
			float flText1Modifier = .9f;
			float flText2Modifier = .8f;

			m_tvStandardText1.SetTextSize(ComplexUnitType.Dip, (int)(GetTextHeight(Context) * flText1Modifier));
			m_tvStandardText2.SetTextSize(ComplexUnitType.Dip, (int)(GetTextHeight(Context) * flText2Modifier));
			m_tvStandardText3.SetTextSize(ComplexUnitType.Dip, (int)(GetTextHeight(Context) * flText2Modifier));
			m_tvStandardText4.SetTextSize(ComplexUnitType.Dip, (int)(GetTextHeight(Context) * flText2Modifier));
			m_tvStandardText1.SetTypeface(Typeface.SansSerif, TypefaceStyle.Bold);

			if (ShowAllProperties)
			{	tvParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, .28f);
				standardtvParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, .24f);

				_layStandardText.AddView(m_tvStandardText1, tvParams);
				_layStandardText.AddView(m_tvStandardText2, standardtvParams);
				_layStandardText.AddView(m_tvStandardText3, standardtvParams);
				_layStandardText.AddView(m_tvStandardText4, standardtvParams);
			}
			else
			{
				standardtvParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

				_layStandardText.AddView(m_tvStandardText1, standardtvParams);
			}
		}

		/// <summary>
		/// This puts the button that goes to the right inside it's parent.
		/// </summary>
		/// <param name="_layStandardRightContainer">_lay standard right container.</param>
		protected virtual void StandardCreateRightButton(FrameLayout _layStandardRightContainer)
		{
			m_btnStandardRightButton = new BiomeButtonBase(Context);
			// Set before the button is added to the container.
			m_btnStandardRightButton.DisposeOnSet = true;
			FrameLayout.LayoutParams prmPhotoParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			_layStandardRightContainer.AddView(m_btnStandardRightButton, prmPhotoParams);
		}

		/// <summary>
		/// This puts the image that goes at the top right corner.
		/// </summary>
		/// <param name="_layStandardRightContainer">_lay standard right container.</param>
		protected virtual void StandardCreateVersion(FrameLayout _layStandardRightContainer)
		{
			m_ivVersion = new ImageView(Context);
			m_tvVersionNumber = new TextView(Context);

			// Both children use the same 40 by 20 dp parameters, scaled, and have no gravity.
			// FrameLayout therefore places them at the top-left, with the number drawn over the
			// image.
			FrameLayout.LayoutParams versionParams = new FrameLayout.LayoutParams(NorreRex.UI.Helpers.GuiUtility.ScaledInt(40, Context), NorreRex.UI.Helpers.GuiUtility.ScaledInt(20, Context));
			m_tvVersionNumber.Gravity = GravityFlags.Center;

			_layStandardRightContainer.AddView(m_ivVersion, versionParams);
			_layStandardRightContainer.AddView(m_tvVersionNumber, versionParams);
		}

		/// <summary>
		/// This puts the image that goes at the bottom right corner.
		/// </summary>
		/// <param name="_layStandardRightContainer">_lay standard right container.</param>
		protected virtual void StandardCreatePushPin(FrameLayout _layStandardRightContainer)
		{
			FrameLayout flPushPin = new FrameLayout(Context);
			// The frame is PushPinHeight wide and half as tall, anchored at the bottom-right. For
			// example, a row height of 100 gives a push-pin height of 50, so the frame is 50 by 25
			// dp before scaling.
			FrameLayout.LayoutParams prmTopRight = new FrameLayout.LayoutParams(NorreRex.UI.Helpers.GuiUtility.ScaledInt(PushPinHeight(Context), Context), NorreRex.UI.Helpers.GuiUtility.ScaledInt(PushPinHeight(Context) / 2, Context));
			prmTopRight.Gravity = GravityFlags.Right | GravityFlags.Bottom;
			m_ivStandardPushPin = new SimpleImageView(Context);
			m_tvPushpinNumber = new TextView(Context);
			// FitCenter scales the pin image up or down to fit the frame while keeping its aspect
			// ratio.
			m_ivStandardPushPin.SetScaleType(ImageView.ScaleType.FitCenter);
			m_ivStandardPushPin.DisposeOnSet = true;
			FrameLayout.LayoutParams prmTopRightImage = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			prmTopRightImage.Gravity = GravityFlags.Center;
			flPushPin.AddView(m_ivStandardPushPin, prmTopRightImage);

			// When the flag is false, the number view is created but never attached.
			if (ShowPushPinNumbers)
			{
				m_tvPushpinNumber.SetBackgroundColor(Color.Transparent);
				m_tvPushpinNumber.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
				m_tvPushpinNumber.SetTextSize(ComplexUnitType.Dip, GetPushPinTextHeight(Context));
				// The -1 dp top padding, scaled, lifts the number slightly within the pin.
				m_tvPushpinNumber.SetPadding(0, NorreRex.UI.Helpers.GuiUtility.ScaledInt(-1, Context), 0, NorreRex.UI.Helpers.GuiUtility.ScaledInt(2, Context));
				// As with the background color, the skin value is unboxed to Color.
				m_tvPushpinNumber.SetTextColor((Android.Graphics.Color)SkinManager.Instance.LoadComponentValue(@"Common\Mapping\Color\color_PushpinText", true));
				m_tvPushpinNumber.Gravity = GravityFlags.Center;
				FrameLayout.LayoutParams prmPushPinText = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
				prmPushPinText.Gravity = GravityFlags.Center;
				flPushPin.AddView(m_tvPushpinNumber, prmPushPinText);
			}
			_layStandardRightContainer.AddView(flPushPin, prmTopRight);
		}

		//EXPANDED METHODS

		protected virtual void SetupExpandedView()
		{
			// Uses the same skin background as standard rows.
			this.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue(@"Common\Lists\Colors\color_background", true));

			LinearLayout layOuter = new LinearLayout(Context);

			LinearLayout layExpandedStandardContainer = new LinearLayout(Context);
			layExpandedStandardContainer.Orientation = Orientation.Vertical;

			LinearLayout layExpandedContainer = new LinearLayout(Context);
			// The outer container is two row heights tall, and each half is exactly one row
			// height.
			LinearLayout.LayoutParams prmOuterContainer = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, UI.Helpers.GuiUtility.ScaledInt(GetRowHeight(this.Context) * 2, this.Context));
			LinearLayout.LayoutParams prmStandardContainer = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, UI.Helpers.GuiUtility.ScaledInt(GetRowHeight(this.Context), this.Context));
			LinearLayout.LayoutParams prmExpandedContainer = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, UI.Helpers.GuiUtility.ScaledInt(GetRowHeight(this.Context), this.Context));

			// Must run before any AddView below, which uses the parameters it fills.
			ExpandedParamSetup();

			RelativeLayout layStandardLeftContainer = new RelativeLayout(Context);
			// The ExpStandard wrappers let a subclass change the top half of an expanded row
			// without changing standard rows.
			ExpStandardCreateLeftSide(layStandardLeftContainer);

			//This is the text for the standard side.
			LinearLayout layStandardText = new LinearLayout(Context);
			ExpStandardCreateCenter(layStandardText);

			RelativeLayout layExpandedLeftContainer = new RelativeLayout(Context);
			// Empty in this class, so the expanded left container has no children.
			ExpandedCreateLeftSide(layExpandedLeftContainer);//SHOULDN'T BE OVERRIDEN IN MOST CASES.

			FrameLayout layStandardRightContainer = new FrameLayout(Context);
			// Nothing is added to this container. It is attached below only to take up its 25%
			// weight.
			RelativeLayout layExpandedRightContainer = new RelativeLayout(Context);

			if(ShowRightButton)
			{
				ExpStandardCreateRightButton(layStandardRightContainer);
			}
			if(ShowVersion)
			{
				ExpStandardCreateVersion(layStandardRightContainer);
			}
			if(ShowPushPin)
			{
				ExpStandardCreatePushPin(layStandardRightContainer);
			}

			// The top half follows the same attach rules as SetupStandardView.
			if(ShowLeftSide)//Shows up at the far left of the standard text view.
			{
				layOuter.AddView(layStandardLeftContainer, m_prmStandardLeftContainer);
			}
			if(ShowRightButton || ShowTopRightImage || ShowVersion || ShowPushPin)
			{
				layOuter.AddView(layStandardText, m_prmStandardCenter);
				layOuter.AddView(layStandardRightContainer, m_prmStandardRightContainer);
			}
			else
			{
				layOuter.AddView(layStandardText, m_prmStandardCenter);
			}

			LinearLayout layExpandedText = new LinearLayout(Context);
			ExpandedCreateCenter(layExpandedText);

			// Without the left container, the center and the right split the width .6 to .25, so
			// the text gets about 71% of the width.
			if(ShowExpandedLeftSide)//Shows up at the left of the expanded text view for some image creation this is needed.
			{
				layExpandedContainer.AddView(layExpandedLeftContainer, m_prmExpandedLeftContainer);
			}
			//This is the main area of the expanded view text.
			layExpandedContainer.AddView(layExpandedText, m_prmExpandedCenter);
			layExpandedContainer.AddView(layExpandedRightContainer, m_prmExpandedRightContainer);

			// ExpandedSetupEvents is empty here, so expanded rows get no click listeners, and the
			// right button's handler is not subscribed.
			if (m_bUseEvents)
			{
				ExpandedSetupEvents();
			}

			// The standard half is stacked above the expanded half.
			layExpandedStandardContainer.AddView(layOuter, prmStandardContainer);
			layExpandedStandardContainer.AddView(layExpandedContainer, prmExpandedContainer);

			// Index 0 inserts this tree before any existing children.
			this.AddView(layExpandedStandardContainer, 0, prmOuterContainer);
		}
		/// <summary>
		/// Expanded veriosn might not need any events to be setup.
		/// </summary>
		protected virtual void ExpandedSetupEvents()
		{
			
		}
		/// <summary>
		/// Gives the same 15/60/25 weights as StandardParamSetup, plus a matching set for the
		/// expanded half.
		/// </summary>
		protected virtual void ExpandedParamSetup()
		{

			float flStandardLeftWeight = .15f;
			float flStandardCenterWeight = .6f;
			float flStandardRightWeight = .25f;

			m_prmStandardLeftContainer = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, flStandardLeftWeight);
			m_prmStandardCenter = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, flStandardCenterWeight);
			m_prmStandardRightContainer = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, flStandardRightWeight);

			float flExpandedLeftWeight = .15f;
			float flExpandedCenterWeight = .6f;
			float flExpandedRightWeight = .25f;

			m_prmExpandedLeftContainer = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, flExpandedLeftWeight);
			m_prmExpandedCenter = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, flExpandedCenterWeight);
			m_prmExpandedRightContainer = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, flExpandedRightWeight);
		}
		/// <summary>
		/// Each wrapper delegates to its standard builder, so by default both halves are built the
		/// same way.
		/// </summary>
		protected virtual void ExpStandardCreateLeftSide(RelativeLayout _layStandardLeftContainer)
		{
			StandardCreateLeftSide(_layStandardLeftContainer);
		}
		protected virtual void ExpStandardCreateCenter(LinearLayout _layStandardText)
		{
			StandardCreateCenter(_layStandardText);
		}
		protected virtual void ExpStandardCreateRightButton(FrameLayout _layStandardRightContainer)
		{
			StandardCreateRightButton(_layStandardRightContainer);
		}
		protected virtual void ExpStandardCreateVersion(FrameLayout _layStandardRightContainer)
		{
			StandardCreateVersion(_layStandardRightContainer);
		}
		protected virtual void ExpStandardCreatePushPin(FrameLayout _layStandardRightContainer)
		{
			StandardCreatePushPin(_layStandardRightContainer);
		}
		//OVERRIDABLE 
		protected virtual void ExpandedCreateLeftSide(RelativeLayout _layExpandedLeftContainer)
		{

		}
		/// <summary>
		/// Lays out four expanded lines with equal .25 weights. Each is drawn at 80% of the text
		/// height, for example (int)(22.5 × .8), which is 18 dip.
		/// </summary>
		protected virtual void ExpandedCreateCenter(LinearLayout _layExpandedCenter)
		{
			_layExpandedCenter.Orientation = Orientation.Vertical;
			_layExpandedCenter.SetPadding(NorreRex.UI.Helpers.GuiUtility.ScaledInt(5, Context), 0, NorreRex.UI.Helpers.GuiUtility.ScaledInt(5, Context), 0);
			LinearLayout.LayoutParams tvExpandedParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, .25f);
			m_tvExpandedText1 = new TextView(Context);
			m_tvExpandedText2 = new TextView(Context);
			m_tvExpandedText3 = new TextView(Context);
			m_tvExpandedText4 = new TextView(Context);
			m_tvExpandedText1.Gravity = GravityFlags.CenterVertical;
			m_tvExpandedText2.Gravity = GravityFlags.CenterVertical;
			m_tvExpandedText3.Gravity = GravityFlags.CenterVertical;
			m_tvExpandedText4.Gravity = GravityFlags.CenterVertical;

			float flExpandedText1View = .8f;
			m_tvExpandedText1.SetTextSize(ComplexUnitType.Dip, (int)(GetTextHeight(Context) * flExpandedText1View));
			m_tvExpandedText2.SetTextSize(ComplexUnitType.Dip, (int)(GetTextHeight(Context) * flExpandedText1View));
			m_tvExpandedText3.SetTextSize(ComplexUnitType.Dip, (int)(GetTextHeight(Context) * flExpandedText1View));
			m_tvExpandedText4.SetTextSize(ComplexUnitType.Dip, (int)(GetTextHeight(Context) * flExpandedText1View));
			_layExpandedCenter.AddView(m_tvExpandedText1, tvExpandedParams);
			_layExpandedCenter.AddView(m_tvExpandedText2, tvExpandedParams);
			_layExpandedCenter.AddView(m_tvExpandedText3, tvExpandedParams);
			_layExpandedCenter.AddView(m_tvExpandedText4, tvExpandedParams);
		}

		protected virtual void ExpandedCreateRightSide(RelativeLayout _layExpandedRightContainer)
		{

		}

		/// <summary>
		/// Takes 10% of the screen height in dp, rounded, with a floor of 80. For example, if
		/// PixelToDP returns 1000, the row height is 100. If it returns 640, the computed 64 is
		/// raised to 80.
		/// </summary>
		public static int GetRowHeight(Context _context)
		{
			return Math.Max(Convert.ToInt32(UI.Helpers.GuiUtility.PixelToDP(_context.Resources.DisplayMetrics.HeightPixels, _context) * .1), 80);
		}
		public static float GetTextHeight(Context _context)
		{
			// The division by 4 is integer division before the multiply. A row height of 100 gives
			// 25 × .9, which is 22.5. A row height of 82 gives 20 × .9, which is 18.
			return brvStandardFake.GetRowHeight(_context) / 4 * .90f;
		}
		public static int PushPinHeight(Context _context)
		{
			// Half the row height, with a floor of 40. Because the row height is at least 80, the
			// result is always at least 40. For example, a row height of 100 gives 50.
			return Math.Max(Convert.ToInt32(brvStandardFake.GetRowHeight(_context) / 2), 40);
		}
		public static float GetPushPinTextHeight(Context _context)
		{
			// 30% of the push-pin height. For example, a push-pin height of 40 gives 12 dip.
			return brvStandardFake.PushPinHeight(_context) * .30f;
		}

		/// <summary>
		/// Returns a list with one entry for each present guid cell. Each entry pairs the guid with
		/// the control that shows it, at Micro size, together with the row.
		/// </summary>
		internal override List<BiomeListMedia> GetListMedia(BiomeDataRow _bdr)
		{
			List<BiomeListMedia> lstRet = new List<BiomeListMedia>();

			//Right Button...
			if (_bdr[COL_STANDARD_RIGHT_BUTTON_GUID] != null)
			{
				// Unboxes the guid cell. The control is null when the row was built without a
				// right button.
				BiomeListMedia blm = new BiomeListMedia((System.Guid)_bdr[COL_STANDARD_RIGHT_BUTTON_GUID], m_btnStandardRightButton, ImageStoreFileType.Micro, _bdr);
				lstRet.Add(blm);
			}
			if (_bdr[COL_PUSHPIN_GUID] != null)
			{
				// The push pin control is null when push pins are off or after Dispose.
				BiomeListMedia blm = new BiomeListMedia((System.Guid)_bdr[COL_PUSHPIN_GUID], m_ivStandardPushPin, ImageStoreFileType.Micro, _bdr);
				lstRet.Add(blm);
			}

			return lstRet;
		}

		/// <summary>
		/// Click listener that builds a horizontal translate animation in absolute units.
		/// </summary>
		public class brvStandardFakeOnClick : Java.Lang.Object, View.IOnClickListener
		{
			public void OnClick(View v)
			{
				// The animation moves from 0 to -0.2 pixels on x, with no vertical movement.
				TranslateAnimation animate = new TranslateAnimation(Dimension.Absolute, 0f, Dimension.Absolute, -.2f, Dimension.Absolute, 0f, Dimension.Absolute, 0f);
				animate.Duration = 150;
				// Reverse mode with one repeat plays the movement forward and then back, for 300
				// ms in total.
				animate.RepeatMode = RepeatMode.Reverse;
				animate.RepeatCount = 1;
			}
		}

		public class brvStandardFakeOnLongClick : Java.Lang.Object, View.IOnLongClickListener
		{
			public bool OnLongClick(View v)
			{
				// Uses the same animation parameters as brvStandardFakeOnClick.
				TranslateAnimation animate = new TranslateAnimation(Dimension.Absolute, 0f, Dimension.Absolute, -.2f, Dimension.Absolute, 0f, Dimension.Absolute, 0f);
				animate.Duration = 150;
				animate.RepeatMode = RepeatMode.Reverse;
				animate.RepeatCount = 1;
				// Returning true tells Android that the long click was consumed.
				return true;
			}
		}
	}
}
