/*
 * List page for inspection documents, built like the form list: rows use inspection row views and
 * the eight text colours come from this page's skin folder by query type. The list shows a faint
 * red background letter. The header takes the inspection colour, and its name comes from the skin.
 */
using System;
using DalviTor.PresentationLayer;
using NorreRex;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Query;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.InterfaceLayer.SlippyMap;
using NorreRex.UI.PresentationLayer.Queries;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using NorreRex.LocalStorage;
using NorreRex.Objects;
using NorreRex.UI;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.PresentationLayer;
using DalviTor.InterfaceLayer.Pages;

namespace DalviTor.InterfaceLayer.Pages
{
	[Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class pDocListInspection : pDocListBase
	{
		public pDocListInspection() : base()
		{
		}

		public pDocListInspection (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public override void PopulateResults()
		{
			// Inspection rows are rendered first, then the remembered row is reselected.
			plDRDocument.PopulateQueryResults<brvInspectionInstance>(m_listView, m_lQueryResult, GetBRVTextColors(), null);
			SetSelectedRow();
		}

		protected override Android.Graphics.Color[] GetBRVTextColors()
		{
			// Eight slots are filled from color_Text1 to color_Text8, from the Proximity or
			// Default folder according to the query type.
			Android.Graphics.Color[] array = new Android.Graphics.Color[8];
			string text = "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListInspection\\Colors\\";
			if (m_QueryType == QueryType.Proximity)
			{
				string text2 = text + "Proximity\\";
				array.SetValue(GetSkinColorFromString(text2 + "color_Text1"), 0);
				array.SetValue(GetSkinColorFromString(text2 + "color_Text2"), 1);
				array.SetValue(GetSkinColorFromString(text2 + "color_Text3"), 2);
				array.SetValue(GetSkinColorFromString(text2 + "color_Text4"), 3);
				array.SetValue(GetSkinColorFromString(text2 + "color_Text5"), 4);
				array.SetValue(GetSkinColorFromString(text2 + "color_Text6"), 5);
				array.SetValue(GetSkinColorFromString(text2 + "color_Text7"), 6);
				array.SetValue(GetSkinColorFromString(text2 + "color_Text8"), 7);
			}
			else
			{
				string text3 = text + "Default\\";
				array.SetValue(GetSkinColorFromString(text3 + "color_Text1"), 0);
				array.SetValue(GetSkinColorFromString(text3 + "color_Text2"), 1);
				array.SetValue(GetSkinColorFromString(text3 + "color_Text3"), 2);
				array.SetValue(GetSkinColorFromString(text3 + "color_Text4"), 3);
				array.SetValue(GetSkinColorFromString(text3 + "color_Text5"), 4);
				array.SetValue(GetSkinColorFromString(text3 + "color_Text6"), 5);
				array.SetValue(GetSkinColorFromString(text3 + "color_Text7"), 6);
				array.SetValue(GetSkinColorFromString(text3 + "color_Text8"), 7);
			}
			return array;
		}

		protected override void LoadSkinComponents()
		{
			base.LoadSkinComponents();

			SetHeaderColor(PageHeader.Mode.Inspection);
			
			// The name and top header text come from the skin rather than from the PAGE_HEADING
			// parameter.
			PageName = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListInspection\\txt_Name");
			SetTopHeaderText(PageName);
			
			// Without a PAGE_HEADING_LOWER parameter, the lower header is set to an empty string
			// rather than keeping older text.
			if (GetPageParam("PAGE_HEADING_LOWER") == null)
			{
				SetLowerHeaderText("");
			}
			else
			{
				SetLowerHeaderText((string)GetPageParam("PAGE_HEADING_LOWER"));
			}
		}

		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);
			m_listView.ShowDialog = true;
            m_listView.BackgroundLetter = "i";
            // Alpha 40 out of 255 gives a faint red "i" behind the rows.
            m_listView.BackgroundLetterColor = Color.Argb(40, 255, 0, 0);
		}
        
		protected override DocTypeEnum GetDocTypeEnum()
		{
			return DocTypeEnum.Inspection;
		}
	}
}
