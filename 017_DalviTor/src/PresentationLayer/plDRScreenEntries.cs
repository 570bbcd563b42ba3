/*
 * Fills a list view with home-screen entries, one row per ScreenEntry. GetListValueDataRow chooses
 * one or two text lines from the entry type's display name and the entry's own text. It also hides
 * the button for spacer entries and stores the entry and its Guid. GetImage resolves the row icon
 * from a skin path built from the type. Image threading is switched off on the adapter before it
 * is attached to the current page.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using NorreRex.Helpers;
using NorreRex.Objects.ScreenEntries;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using com.dalvitor.PresentationLayer;

namespace DalviTor.PresentationLayer
{
    public static class plDRScreenEntries
    {
        public static void PopulateListValues<T>(BiomeListView _listView, List<ScreenEntry> _listValues, string _emptyListMessage) where T : BiomeRowView
        {
            List<BiomeDataRow> rows = new List<BiomeDataRow>();
            // No entry is filtered out, so the empty-list message appears only when the input list
            // is empty.
            foreach (ScreenEntry listValue in _listValues)
            {
                rows.Add(GetListValueDataRow(listValue));
            }
            BiomeListAdapter<T> adapter = new BiomeListAdapter<T>(rows);

            if (rows.Count == 0) { _listView.AddEmptyListMessage(_emptyListMessage); }
            try
            {
                adapter.DisableImageThreading = true;
                plListViews.Attach(adapter, _listView, PageController.Instance.CurrentPage);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }
        private static BiomeDataRow GetListValueDataRow(ScreenEntry _screenEntry)
        {
            BiomeDataRow row = new BiomeDataRow();

            string text1 = "";
            string text2 = "";

            // Text rules: with no display name, the entry's text alone is used; with no text, the
            // display name alone. For the seven listed types, both are joined on line one. For
            // example, display name "Run" with text "Close out" gives "Run Close out" and an empty
            // second line. Any other type puts the display name and the text on separate lines.
            if (string.IsNullOrEmpty(plHome.GetDisplayName(_screenEntry.EntryType)))
            {
                text1 = _screenEntry.Text;
            }
            else if (string.IsNullOrEmpty(_screenEntry.Text))
            {
                text1 = plHome.GetDisplayName(_screenEntry.EntryType);
            }
            else if (_screenEntry.EntryType == "RunSavedAssetQuery" ||
                     _screenEntry.EntryType == "RunSavedInspQuery" ||
                     _screenEntry.EntryType == "RunSavedFormQuery" ||
                     _screenEntry.EntryType == "CreateAssetSpecific" ||
                     _screenEntry.EntryType == "ExecutePath" ||
                     _screenEntry.EntryType == "RequestSpecificReport" ||
                     _screenEntry.EntryType == "ReportFilteredRequestList")
            {
                text1 = string.Format("{0} {1}", plHome.GetDisplayName(_screenEntry.EntryType), _screenEntry.Text);
            }
            else
            {
                text1 = plHome.GetDisplayName(_screenEntry.EntryType);
                text2 = _screenEntry.Text;
            }
            row.Cells.Add("COL_STANDARD_TEXT_1", text1);
            row.Cells.Add("COL_STANDARD_TEXT_2", text2);
            // Spacer rows hide their button, and GetImage gives them no image.
            if (_screenEntry.EntryType == "Spacer")
            {
                row.Cells.Add("COL_HIDE_BUTTON", true);
            }
            else
            {
                row.Cells.Add("COL_HIDE_BUTTON", false);
            }
            row.Cells.Add("COL_STANDARD_LEFT_IMAGE", GetImage(_screenEntry.EntryType));
            row.Cells.Add("COL_LISTVALUE_GUID", _screenEntry.Guid);
            row.Cells.Add("COL_SCREEN_ENTRY", _screenEntry);
            return row;
        }
        /// <summary>
        /// Appends the type to a fixed skin prefix, and returns null for Spacer. "BarCodeNumber" is
        /// mapped to "BarCode", so it loads the same img_BarCode image as that type.
        /// </summary>
        public static Bitmap GetImage(string _type)
        {
            SkinManager skinManager = SkinManager.Instance;
            string imageHomeScreenImageImagesPath = @"Common\Lists\RowView\HomeScreen\Images\img_";
            if (_type == "Spacer") { return null; }
            if (_type == "BarCodeNumber") { _type = "BarCode"; }
            imageHomeScreenImageImagesPath += _type;
            Bitmap image = (Bitmap)skinManager.LoadComponentValue(imageHomeScreenImageImagesPath);
            // A missing RecentIncompleteAssets image falls back to the RecentAssets image. The
            // recursive call runs at most once, because the new type does not match this
            // condition.
            if (image == null && _type == "RecentIncompleteAssets") { image = GetImage("RecentAssets"); }
            return image;
        }
    }
}
