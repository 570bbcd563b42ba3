/*
 * Builds the rows for a list view of a user's report blobs and attaches them to the current page.
 * Populate uses the preloaded blob dictionary if one is given, and otherwise asks the party
 * manager for the user's report blobs. It keeps the blobs whose doc-instance tag matches the
 * requested mode and whose name passes the optional regex, and GetDataRow turns each kept blob
 * into a row. The rows go into an adapter in view-report dialog mode, and an empty-list message is
 * added when no blob passed.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Controllers;

using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;

namespace DalviTor.PresentationLayer
{
    public class plDRReportList
    {
        public static void Populate<T>(BiomeListView _listView,
                                       string _emptyListMessage,
                                       bool _bShowDocInstanceReports,
                                       string _filterString,
                                       BiomeDictionary<BlobPointer> _preLoadedBlobs = null) where T : brvReport
        {
            List<BiomeDataRow> rows = new List<BiomeDataRow>();
            BiomeDictionary<BlobPointer> blobs = _preLoadedBlobs ?? MobileCoreController.GetInstance().PartyManager.GetUserReportBlobs();
            Regex nameFilter = null;
            if (_filterString != null)
            {
                // _filterString is compiled as a regular expression, not compared as literal text.
                // IsMatch searches anywhere in the name, so "Q1.*" keeps any name that contains
                // "Q1". An invalid pattern throws here, outside the try block.
                nameFilter = new Regex(_filterString);
            }

            foreach (BlobPointer bp in blobs.Values)
            {
                // A blob is kept only when having the doc-instance tag equals
                // _bShowDocInstanceReports. With true, only tagged blobs pass; with false, only
                // untagged ones, so a blob can appear in only one of the two lists.
                if ((_bShowDocInstanceReports && bp.Identifiers.ContainsKey("REPORT_DOC_INSTANCE_TAG")) ||
                    (!_bShowDocInstanceReports && !bp.Identifiers.ContainsKey("REPORT_DOC_INSTANCE_TAG")))
                {
                    if (nameFilter != null)
                    {
                        if (!nameFilter.IsMatch(bp.Name))
                        {
                            continue;
                        }
                    }
                    // Rows built by this list are never deletable, because false is passed as the
                    // value stored in ALLOW_DELETE.
                    BiomeDataRow row = GetDataRow(bp, false);
                    if (row != null) { rows.Add(row); }
                }
            }

            BiomeListAdapter<T> adapter = new BiomeListAdapter<T>(rows);
            adapter.DialogMode = BiomeActionDialogEnum.Mode.ViewReport;

            // The message is added to the list view, while the adapter still receives the empty
            // row list.
            if (rows.Count == 0) { _listView.AddEmptyListMessage(_emptyListMessage); }

            try
            {
                // Exceptions from attaching are traced and swallowed, so Populate returns normally
                // to its caller.
                plListViews.Attach(adapter, _listView, PageController.Instance.CurrentPage);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }
        /// <summary>
        /// Returns null only for a null pointer. Otherwise it fills the cell keys the row views
        /// read: name, modified time, modifier's full name, MIME icon, the pointer itself, its Guid
        /// and the deletion flag.
        /// </summary>
        private static BiomeDataRow GetDataRow(BlobPointer _bp, bool _allowFileDeletion)
        {
            if (_bp != null)
            {
                BiomeDataRow row = new BiomeDataRow();
                // The modified time is converted to local time once for each part, which gives the
                // short date, a space, then the short time.
                string dateTime = $"{TimeZone.CurrentTimeZone.ToLocalTime(_bp.LastModifiedDateTime).ToShortDateString()} {TimeZone.CurrentTimeZone.ToLocalTime(_bp.LastModifiedDateTime).ToShortTimeString()}";
                row.Cells.Add("COL_STANDARD_TEXT_1", _bp.Name);

                bool isDynamicReport = _bp.Identifiers.ContainsKey("REPORT_DYNAMIC_TAG");

                row.Cells.Add("COL_STANDARD_TEXT_3", dateTime);
                row.Cells.Add("COL_STANDARD_TEXT_4", plUsers.GetUserFullName(_bp.LastModifiedBySystemUserGuid));
                row.Cells.Add("COL_STANDARD_LEFT_IMAGE", plMIMEImage.GetMIMETypeIconSkinPath(_bp.MIMEType));
                row.Cells.Add("BLOB_POINTER", _bp);
                row.Cells.Add("FILE_LIST", null);
                row.Cells.Add("ANSWER_GUID", _bp.Guid);
                row.Cells.Add("ALLOW_DELETE", _allowFileDeletion);
                // Dynamic-tagged reports show the requires-connection skin text in the second text
                // column, and all other reports show the can-be-synced text.
                if (isDynamicReport)
                {
                    row.Cells.Add("COL_STANDARD_TEXT_2", SkinManager.Instance.LoadComponentValue(@"PageBase\TwoButtonPage\FourButtonPage\FourButtonListPage\pReportRequestList\txt_ReportRequiresConnection", true, null));
                }
                else
                {
                    row.Cells.Add("COL_STANDARD_TEXT_2", SkinManager.Instance.LoadComponentValue(@"PageBase\TwoButtonPage\FourButtonPage\FourButtonListPage\pReportRequestList\txt_ReportCanBeSynced", true, null));
                }
                return row;
            }
            return null;
        }
    }
}
