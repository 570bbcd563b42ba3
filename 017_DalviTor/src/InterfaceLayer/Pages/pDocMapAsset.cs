/*
 * Map page for assets. The header texts come from the skin, and tapping a marker opens the
 * document action dialog in asset mode for that marker's result. The map position is saved
 * whenever the page pauses.
 */
using System;
using DalviTor.PresentationLayer;
using NorreRex;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.SlippyMap;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using NorreRex.LocalStorage;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.PresentationLayer.Queries;
using DalviTor.InterfaceLayer.Pages;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages
{
	[Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class pDocMapAsset : pDocMapBase
	{
		public pDocMapAsset() : base()
		{
		}

		public pDocMapAsset (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		protected override void LoadSkinComponents()
		{
			base.LoadSkinComponents();
			
			string strName = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pDocMapBase\\pDocMapAsset\\txt_Name");
			PageName = strName;
			SetTopHeaderText(PageName);
			
			string strSubHeader = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pDocMapBase\\pDocMapAsset\\txt_ProximitySelectNearYou");
			SetLowerHeaderText(strSubHeader);
			
			SetHeaderColor(PageHeader.Mode.Default);
		}

		protected override void m_sMap_OnMarkerClick(object sender, Marker _mkrMarker)
		{
			// Markers carry their QueryResult in Tag; untagged markers are ignored.
			object tag = _mkrMarker.Tag;
			if (tag != null)
			{
				BiomeDataRow queryResultDataRow = plDRDocument.GetQueryResultDataRow(_mkrMarker.Tag as QueryResult, GetBRVTextColors());
				// The dialog opens only for rows that have a COL_DOCUMENT_PARENT_GUID cell; other
				// rows do nothing.
				if (queryResultDataRow != null && queryResultDataRow.Cells.Count > 0 && queryResultDataRow.Cells.ContainsKey("COL_DOCUMENT_PARENT_GUID"))
				{
					try
					{
						BiomeDocumentActionDialog.Show(queryResultDataRow, BiomeActionDialogEnum.Mode.Asset, this);
						return;
					}
					catch (Exception ex)
					{
						// A failure to show the dialog is logged and then ignored, so the tap does
						// nothing further.
						TraceFileHelper.Exception(ex);
						return;
					}
				}
			}
		}

		protected override Android.Graphics.Color[] GetBRVTextColors()
		{
			// Always uses the asset list's Proximity colours, color_Text1 to color_Text8 in slots
			// 0 to 7, whatever the query.
			Android.Graphics.Color[] array = new Android.Graphics.Color[8];
			string text = "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListAsset\\Colors\\";
			string text2 = text + "Proximity\\";
			array.SetValue(GetSkinColorFromString(text2 + "color_Text1"), 0);
			array.SetValue(GetSkinColorFromString(text2 + "color_Text2"), 1);
			array.SetValue(GetSkinColorFromString(text2 + "color_Text3"), 2);
			array.SetValue(GetSkinColorFromString(text2 + "color_Text4"), 3);
			array.SetValue(GetSkinColorFromString(text2 + "color_Text5"), 4);
			array.SetValue(GetSkinColorFromString(text2 + "color_Text6"), 5);
			array.SetValue(GetSkinColorFromString(text2 + "color_Text7"), 6);
			array.SetValue(GetSkinColorFromString(text2 + "color_Text8"), 7);
			return array;
		}

		protected override void OnPause()
		{
			base.OnPause();
			// Saving on every pause keeps the last map view when the user leaves the page.
			SaveMapPosition();
		}
	}
}
