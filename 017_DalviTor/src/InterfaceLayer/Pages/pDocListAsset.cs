/*
 * Asset list page on pDocListBase that fills the list with brvAssetInstance rows coloured from the
 * skin. A proximity query selects the Proximity colour set and any other query type selects the
 * Default set. Button 2 always gets the base bottle and a click handler, plus a map bottle for geo
 * clients, and is hidden for others. Header texts, header colour and the list view's background
 * letter are set during skin loading and initialisation.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using NorreRex.Exceptions;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;
using System;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages
{
	[Activity(Label = "Touch Mobile", MainLauncher = false,
		ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation |
							   Android.Content.PM.ConfigChanges.ScreenSize)]
	public class pDocListAsset : pDocListBase
	{
		public pDocListAsset() { }

		public pDocListAsset(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) :
			base(javaReference, transfer) { }

		public override void PopulateResults()
		{
			// Rows are rebuilt from the current query result, then the selected row is restored.
			plDRDocument.PopulateQueryResults<brvAssetInstance>(m_listView, m_lQueryResult, GetBRVTextColors(), null);
			SetSelectedRow();
		}

		/// <summary>
		/// Returns eight colours where index i holds color_Text(i+1); for a proximity query, index
		/// 2 comes from the Proximity\color_Text3 skin entry.
		/// </summary>
		protected override Color[] GetBRVTextColors()
		{
			Color[] asset_bgColors = new Color[8];

			string basePath = "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListAsset\\Colors\\";

			if (m_QueryType == QueryType.Proximity)
			{
				var assetPath = basePath + "Proximity\\";
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text1"), 0);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text2"), 1);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text3"), 2);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text4"), 3);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text5"), 4);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text6"), 5);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text7"), 6);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text8"), 7);
			}
			else
			{
				var assetPath = basePath + "Default\\";
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text1"), 0);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text2"), 1);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text3"), 2);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text4"), 3);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text5"), 4);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text6"), 5);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text7"), 6);
				asset_bgColors.SetValue(GetSkinColorFromString(assetPath + "color_Text8"), 7);
			}

			return asset_bgColors;
		}

		protected override void SetupBottle()
		{
			base.SetupBottle();
			// This click handler is attached on every call, whether or not the client is a geo
			// client.
			m_btn2.Click += m_btnMidLeft_Click;

			// Geo clients get a one-entry bottle holding the map button; everyone else has button
			// 2 hidden.
			if (plClient.IsGeoClient())
			{
				m_btn2.UseBottle(1, BiomeButton.BottleDirection.RightUp, this, GravityFlags.Left);
				m_btn2.Bottle.AddButton(this);
				m_btn2.Bottle[0].Skin("PageBase\\TwoButtonPage\\FourButtonPage\\pQueryList\\btn_Map");
				m_btn2.Bottle[0].Click += Map_Button_Click;
			}
			else
				m_btn2.Visibility = ViewStates.Invisible;
		}

        protected void createAsset_Click(object sender, EventArgs e)
        {
            // Opens the create-asset page with empty guids for both guid arguments.
            DalviTor.PresentationLayer.plNavigation.NavToCreateAsset(NorreRex.UI.ControlLayer.Pages.Animations.paSlide.Direction.Increasing, Guid.Empty, Guid.Empty, false);
        }

        protected override void LoadSkinComponents()
		{
			base.LoadSkinComponents();
			PageName = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListAsset\\txt_Name");

			SetTopHeaderText(PageName);

			// The lower header shows the PAGE_HEADING_LOWER page parameter, or an empty string
			// when it is absent.
			if (GetPageParam("PAGE_HEADING_LOWER") == null)
			{
				SetLowerHeaderText("");
			}
			else
			{
				SetLowerHeaderText((string)GetPageParam("PAGE_HEADING_LOWER"));
			}


			SetHeaderColor(PageHeader.Mode.DocList);
		}

		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);
			m_listView.ShowDialog = true;
			m_listView.BackgroundLetter = "a";
			// Alpha 40 of 255 with pure blue gives a faint translucent letter behind the list.
			m_listView.BackgroundLetterColor = (int)Color.Argb(40, 0, 0, 255);
		}

		protected override NorreRex.Enums.DocTypeEnum GetDocTypeEnum()
		{
			return NorreRex.Enums.DocTypeEnum.Asset;
		}

		protected override string GetLastUsedDefaultButtonName()
		{
			// Geo clients default to the same map button skin key used for the bottle above.
			if (plClient.IsGeoClient())
				return "PageBase\\TwoButtonPage\\FourButtonPage\\pQueryList\\btn_Map";
			else
				return base.GetLastUsedDefaultButtonName();

		}
	}
}
