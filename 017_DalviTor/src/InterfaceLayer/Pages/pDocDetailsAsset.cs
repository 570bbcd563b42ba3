/*
 * Shows the details page for an asset document, built on pDocDetailsBase. After the base class
 * loads in the background, the page checks two things: whether the document type has any children,
 * and whether its child flag contains ChildLevel. These two checks decide which child tabs appear
 * and what the next button and an extra bottle button do. The buttons can be overridden by custom
 * buttons stored on the document type, keyed by skin path and placed at a position. Each button
 * action opens either a create-inspection page or a create-child-asset page for the current
 * document.
 */
using System;
using System.ComponentModel;

using Android.App;
using Android.Content.PM;
using Android.Views;

using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;

using DalviTor.PresentationLayer;
using DalviTor.InterfaceLayer.Panes;

using Ap = Android.App;
using Pa = NorreRex.UI.ControlLayer.Pages.Animations;
using Pl = DalviTor.PresentationLayer;


namespace DalviTor.InterfaceLayer.Pages
{
	/// <summary>
	/// The listed ConfigChanges tell Android that the activity handles keyboard, orientation and
	/// screen size changes itself, so it is not recreated on rotation.
	/// </summary>
	[Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard |
																				   ConfigChanges.KeyboardHidden |
																				   ConfigChanges.Orientation |
																				   ConfigChanges.ScreenLayout |
																				   ConfigChanges.ScreenSize)]
	public class pDocDetailsAsset: pDocDetailsBase
	{
		#region Constants
		/// <summary>
		/// These paths serve three purposes: as keys into DicButtonsCustom, as values compared with
		/// ButtonCustom.DefaultSkinPath, and as skin paths passed straight to SetNextButtonSkin.
		/// </summary>
		private const string INSPECT_KEY = "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\btn_Inspect";
		private const string ADD_CHILD_ASSET_KEY = "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\btn_CreateChildAsset";
		#endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
		public pDocDetailsAsset(){}

        /// <summary>
        /// The Xamarin runtime calls this constructor when it wraps an existing Java instance
        /// through JNI.
        /// </summary>
        public pDocDetailsAsset(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer): base(javaReference, transfer){}
		#endregion


		#region CreateLayout
		protected override void CreateLayout()
		{
			base.CreateLayout ();
			SetLowerHeaderText(m_pageHeader.TextLower);
			SetHeaderColor(PageHeader.Mode.Overdue);
		}


		/// <summary>
		/// Keeps the next button hidden. SetupDocumentButtonSkins makes it visible only when there
		/// are children or inspect support.
		/// </summary>
		protected override void SetNextButtonSkin()
		{
			SetNextButtonVisibility(ViewStates.Invisible);
		}


		/// <summary>
		/// Looks up the inspect button before the add-child-asset button, so if both are configured
		/// at the same position, the inspect button is returned. It returns null when the type is
		/// not an AbstractDocumentType, has no custom buttons, or has neither key at that position.
		/// </summary>
		private ButtonCustom GetButtonAtPostion(ButtonCustom.ButtonPosition _position)
		{
			if((m_documentType is AbstractDocumentType) == false)
				return null;

			AbstractDocumentType documentType = m_documentType as AbstractDocumentType;
			if(documentType.DicButtonsCustom == null)
				return null;

			if(documentType.DicButtonsCustom.ContainsKey(INSPECT_KEY))
			{
				ButtonCustom button = documentType.DicButtonsCustom[INSPECT_KEY];
				if(button.ButtonCurrentPosition == _position)
					return button;
			}

			if(documentType.DicButtonsCustom.ContainsKey(ADD_CHILD_ASSET_KEY))
			{
				ButtonCustom button = documentType.DicButtonsCustom[ADD_CHILD_ASSET_KEY];
				if(button.ButtonCurrentPosition == _position)
					return button;
			}

			return null;
		}

		#endregion


		#region Initialize
		protected override void Initialize(PageState _psState)
		{
		    TraceFileHelper.Info("pDocDetailsAsset_Initialize");
		    
			base.Initialize (_psState);

			// When the header has top text, that text is used for both the header and PageName.
			// Otherwise, only PageName is set, from the skin component, and the top header is left
			// as is.
			if(string.IsNullOrEmpty(m_pageHeader.TextTop) == false)
			{
				SetTopHeaderText(m_pageHeader.TextTop);
				PageName = m_pageHeader.TextTop;
			}
			else
			{
				PageName = (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\txt_PageName");
			}
		}
		#endregion


		#region Events

		#region NextButtonClick
		/// <summary>
		/// Uses the same two checks as SetupDocumentButtonSkins, so that a click matches the skin
		/// shown. Example: with children and inspect support, a null position-4 button means create
		/// inspection. A position-4 button whose path matches neither key does nothing.
		/// </summary>
		protected override void NextButtonClick(Object _sender, EventArgs _e)
		{
			plDocDetails presentationLayer = new plDocDetails();
			bool bHasChildren = (presentationLayer.GetChildCountByDocumentType(m_documentTypeGuid) > 0);
			bool bSupportsInspect = BiomeTypeHelper.TypeFlagContains(m_documentType.ChildObjectFlag, BiomeObjectTypeFlags.ChildLevel);

			ButtonCustom btn = GetButtonAtPostion(ButtonCustom.ButtonPosition.Position4);


			// When both apply, the bottle button covers position 1, and this next button acts on
			// whatever is configured at position 4.
			if(bHasChildren && bSupportsInspect)
			{
				if(btn == null)
				{
					plNavigation.NavToCreateInspection(Pa.paSlide.Direction.Left, m_documentGuid, m_documentTypeGuid);
					return;
				}

				if(btn.DefaultSkinPath == INSPECT_KEY)
					plNavigation.NavToCreateInspection(Pa.paSlide.Direction.Left, m_documentGuid, m_documentTypeGuid);
				else if(btn.DefaultSkinPath == ADD_CHILD_ASSET_KEY)
					plNavigation.NavToCreateAsset(Pa.paSlide.Direction.Left, m_documentGuid, m_documentTypeGuid, false);
			}
			else if(bHasChildren)
			{
				plNavigation.NavToCreateAsset(Pa.paSlide.Direction.Left, m_documentGuid, m_documentTypeGuid, false);
				return;
			}
			else if(bSupportsInspect)
			{
				plNavigation.NavToCreateInspection(Pa.paSlide.Direction.Left, m_documentGuid, m_documentTypeGuid);
				return;
			}
		}
		#endregion

		#region Loading
		/// <summary>
		/// Loading runs as a DoWork handler, off the UI thread. The button setup touches views, so
		/// it is posted with RunOnUiThread.
		/// </summary>
		protected override void Loading(Object sender, DoWorkEventArgs e)
		{
			base.Loading(sender, e);

			RunOnUiThread(SetupButtons);
		}

		/// <summary>
		/// Sets up the action buttons based on what is available, and sets their skins.
		/// </summary>
		private void SetupButtons()
		{
			AddTabButtons();

			SetupDocumentButtonSkins();
		}

		private void SetupDocumentButtonSkins()
		{
			// With no document type, the next button stays hidden and no child tabs are set up.
			if(m_documentType == null)
				return;

			plDocDetails presentationLayer = new plDocDetails();
			bool bHasChildren = presentationLayer.GetChildCountByDocumentType(m_documentTypeGuid) > 0;
			bool bSupportsInspect = BiomeTypeHelper.TypeFlagContains(m_documentType.ChildObjectFlag, BiomeObjectTypeFlags.ChildLevel);

			ButtonCustom btn1 = GetButtonAtPostion(ButtonCustom.ButtonPosition.Position1);
			ButtonCustom btn2 = GetButtonAtPostion(ButtonCustom.ButtonPosition.Position4);

			// A document that supports both actions gets both tabs and two action buttons. A
			// document that supports one action gets one tab, and the next button does that
			// action.
			if(bHasChildren && bSupportsInspect)
			{
				SetNextButtonVisibility(ViewStates.Visible);
				SetupTabButton(m_childSameTypeTabButton, "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\btn_ChildAssetsTab", "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\btn_ChildAssetsTabSelected", CHILD_SAME_TYPE_PANE);
				SetupTabButton(m_childDiffTypeTabButton, "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\btn_ChildInspectionsTab", "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\btn_ChildInspectionsTabSelected", CHILD_DIFF_TYPE_PANE);

				// The newly added button is the last one in the bottle, which is why the following
				// lines index it as Count - 1.
				m_btn2.Bottle.AddButton(this);

				// With no custom button at position 1, the defaults are: the bottle button adds a
				// child asset and the next button inspects. This matches the fallback in
				// NextButtonClick when position 4 is null.
				if(btn1 == null)
				{
					m_btn2.Bottle[m_btn2.Bottle.Count -1].Skin(ADD_CHILD_ASSET_KEY);
					m_btn2.Bottle[m_btn2.Bottle.Count -1].Click += AddChildAssetClick;

					SetNextButtonSkin(INSPECT_KEY);

					return;
				}

				// Position 1 decides the bottle button's click handler. The next button takes
				// position 4's skin, which NextButtonClick also reads.
				if(btn1.DefaultSkinPath == ADD_CHILD_ASSET_KEY)
				{
					m_btn2.Bottle[m_btn2.Bottle.Count -1].Skin(GetButtonSkin(btn1));
					m_btn2.Bottle[m_btn2.Bottle.Count -1].Click += AddChildAssetClick;

					SetNextButtonSkin(GetButtonSkin(btn2));

					return;
				}

				if(btn1.DefaultSkinPath == INSPECT_KEY)
				{
					m_btn2.Bottle[m_btn2.Bottle.Count -1].Skin(GetButtonSkin(btn1));
					m_btn2.Bottle[m_btn2.Bottle.Count -1].Click += AddInspectClick;

					SetNextButtonSkin(GetButtonSkin(btn2));

					return;
				}
			}
			else if(bHasChildren)
			{
				SetNextButtonVisibility(ViewStates.Visible);
				SetupTabButton(m_childSameTypeTabButton, "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\btn_ChildAssetsTab", "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\btn_ChildAssetsTabSelected", CHILD_SAME_TYPE_PANE);

				// Here the next button always creates an asset. Position 4 is preferred, then
				// position 1, and the default skin is used when position 4 is empty. If neither
				// matches, the button stays visible with its previous skin.
				if(btn2 == null)
				{
					SetNextButtonSkin(ADD_CHILD_ASSET_KEY);
					return;
				}

				if(btn2 != null && btn2.DefaultSkinPath == ADD_CHILD_ASSET_KEY)
				{
					SetNextButtonSkin(GetButtonSkin(btn2));
					return;
				}

				if(btn1 != null && btn1.DefaultSkinPath == ADD_CHILD_ASSET_KEY)
				{
					SetNextButtonSkin(GetButtonSkin(btn1));
					return;
				}
			}
			else if(bSupportsInspect)
			{
				SetNextButtonVisibility(ViewStates.Visible);
				SetupTabButton(m_childDiffTypeTabButton, "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\btn_ChildInspectionsTab", "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\btn_ChildInspectionsTabSelected", CHILD_DIFF_TYPE_PANE);

				// This mirrors the children-only branch, but the next button starts an inspection
				// instead.
				if(btn2 == null)
				{
					SetNextButtonSkin(INSPECT_KEY);
					return;
				}

				if(btn2 != null && btn2.DefaultSkinPath == INSPECT_KEY)
				{
					SetNextButtonSkin(GetButtonSkin(btn2));
					return;
				}

				if(btn1 != null && btn1.DefaultSkinPath == INSPECT_KEY)
				{
					SetNextButtonSkin(GetButtonSkin(btn1));
					return;
				}
			}
		}

		/// <summary>
		/// Attached to the bottle button when position 1 is add-child-asset or unset. It opens
		/// create-asset for this document.
		/// </summary>
		private void AddChildAssetClick(System.Object sender, EventArgs e)
		{
			plNavigation.NavToCreateAsset(Pa.paSlide.Direction.Left, m_documentGuid, m_documentTypeGuid, false);
		}

		/// <summary>
		/// Attached to the bottle button when position 1 is inspect. It opens create-inspection for
		/// this document.
		/// </summary>
		private void AddInspectClick(System.Object sender, EventArgs e)
		{
			plNavigation.NavToCreateInspection(Pa.paSlide.Direction.Left, m_documentGuid, m_documentTypeGuid);
		}
		#endregion

		#endregion


		#region Helper Methods
		/// <summary>
		/// The base class uses these four overrides to build the two child panes. The same-type
		/// pane lists child assets, and the different-type pane lists child inspections.
		/// </summary>
		protected override string GetSameChildHeaderText()
		{
			return (string)SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\txt_ChildAssets"];
		}

		protected override Type GetSameChildPaneType()
		{
			return typeof(pnDocChildrenAssets);
		}

		protected override string GetDiffChildHeaderText()
		{
			return (string)SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\pDocDetailsAsset\\txt_ChildInspections"];
		}

		protected override Type GetDiffChildPaneType()
		{
			return typeof(pnDocChildrenInspections);
		}
		#endregion
	}
}
