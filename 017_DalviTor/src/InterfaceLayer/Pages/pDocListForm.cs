/*
 * List page for form documents. It renders the base page's query rows with form instance row views
 * and picks eight text colours from the skin by query type. It also marks the list with a faint
 * red background letter and numbers the page in the lower header.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.LocalStorage;
using NorreRex.LocalStorage.Query;
using NorreRex.Objects;
using NorreRex.Query;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.PresentationLayer.Queries;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages
{
	[Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class pDocListForm : pDocListBase
	{
		public pDocListForm() : base()
		{
			// Both constructors set this, so the flag holds whichever way Android creates the
			// page.
			m_bShowDialog = true;
		}

		public pDocListForm (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
			m_bShowDialog = true;
		}

		public override void PopulateResults()
		{
			// Rows use the form row view, then SetSelectedRow reapplies the remembered row.
			plDRDocument.PopulateQueryResults<brvFormInstance>(m_listView, m_lQueryResult, GetBRVTextColors(), null);
			SetSelectedRow();
		}

		protected override Android.Graphics.Color[] GetBRVTextColors()
		{
			// Slot i holds skin colour color_Text{i+1} (slot 0 is color_Text1). The colours come
			// from the Proximity folder for proximity lists and the Default folder otherwise.
			Android.Graphics.Color[] array = new Android.Graphics.Color[8];
			string text = "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListForm\\Colors\\";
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
        
		protected override void CreateLayout()
		{
			base.CreateLayout();
			// The lower header shows the count of stacked page states; three states give "Page 3".
			// This replaces any lower text already set.
			m_pageHeader.CurrentMode = PageHeader.Mode.Form;            
			m_pageHeader.TextLower = "Page " + PageController.Instance.PageStates.Count.ToString();
		}
        
		protected override void Initialize(PageState _psState)
		{
			base.Initialize(_psState);
			m_listView.ShowDialog = true;
			m_listView.BackgroundLetter = "f";
            // Alpha 40 out of 255 keeps the red "f" faint behind the rows.
            m_listView.BackgroundLetterColor = Color.Argb(40, 255, 0, 0);
		}
                
		protected override DocTypeEnum GetDocTypeEnum()
		{
			return DocTypeEnum.Form;
		}
	}
}
