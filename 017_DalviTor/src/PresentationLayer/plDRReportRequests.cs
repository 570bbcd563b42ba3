/*
 * Shows report render requests in a list view, newest first, with each row's status, size and
 * download state. PopulateReportRequestList sorts the caller's list in place, skips null or
 * inactive requests, and builds one row per remaining request. GetDataRow relies on the request's
 * first rendered blob for the size, the download status and the pending-or-completed label, and
 * BitSizeConverter scales the byte count into a unit. The adapter uses the report-request-list
 * dialog mode and is attached to the current page, with any failure traced.
 */
using System;
using System.Collections.Generic;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;

namespace DalviTor.PresentationLayer
{
    public class plDRReportRequests
    {
        public static void PopulateReportRequestList<T>(BiomeListView _listView, List<ReportRenderRequest> _requests, string _emptyListMessage, bool _allowFileDeletion) where T : brvReportRequest
        {
            // A null list returns before any adapter is built, so not even the empty-list message
            // is shown.
            if (_requests == null) { return; }

            List<BiomeDataRow> rows = new List<BiomeDataRow>();
            // Comparing y to x sorts by LastModifiedDateTime in descending order, newest first.
            // The sort reorders the caller's own list, not a copy.
            _requests.Sort(delegate (ReportRenderRequest x, ReportRenderRequest y)
            {
                return y.LastModifiedDateTime.CompareTo(x.LastModifiedDateTime);
            });

            foreach (ReportRenderRequest request in _requests)
            {
                if (request != null && request.Active)
                {
                    BiomeDataRow row = GetDataRow(request, _allowFileDeletion);
                    if (row != null) { rows.Add(row); }
                }
            }

            BiomeListAdapter<T> adapter = new BiomeListAdapter<T>(rows);
            adapter.DialogMode = BiomeActionDialogEnum.Mode.ReportRequestList;

            if (rows.Count == 0) { _listView.AddEmptyListMessage(_emptyListMessage); }

            try
            {
                plListViews.Attach(adapter, _listView, PageController.Instance.CurrentPage);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }
        private static BiomeDataRow GetDataRow(ReportRenderRequest _request, bool _allowFileDeletion)
        {
            // A null first rendered blob is what marks a request as pending below. That null is
            // also stored as the row's BLOB_POINTER and passed to the file-exists check.
            BlobPointer request_pointer = _request.GetFirstRenderedBlob();
            string dateTime = $"{TimeZone.CurrentTimeZone.ToLocalTime(_request.LastModifiedDateTime).ToShortDateString()} {TimeZone.CurrentTimeZone.ToLocalTime(_request.LastModifiedDateTime).ToShortTimeString()}";

            BiomeDataRow row = new BiomeDataRow();

            row.Cells.Add("COL_STANDARD_TEXT_1", _request.ReportName);
            row.Cells.Add("COL_STANDARD_TEXT_3", dateTime);
            row.Cells.Add("COL_STANDARD_TEXT_4", plUsers.GetUserFullName(_request.LastModifiedBySystemUserGuid));

            // Size text appears only for a rendered blob with a positive size. For example, 1536
            // bytes is at least 1024 but below 1024², so _size becomes 1.5 and the text is "1.50
            // KB".
            if (request_pointer != null && request_pointer.Size > 0)
            {
                double size = 0;
                string size_lable = BitSizeConverter(request_pointer.Size, ref size);
                row.Cells.Add("COL_EXPANDED_TEXT_1", $"{size.ToString("0.00")} {size_lable}");
            }
            else
            {
                row.Cells.Add("COL_EXPANDED_TEXT_1", null);
            }
            row.Cells.Add("COL_STANDARD_LEFT_IMAGE", plMIMEImage.GetMIMETypeIconSkinPath(_request.ReportMimeType));
            // DOWNLOAD_STATUS holds the blob manager's answer on whether the Original file for
            // this pointer exists.
            row.Cells.Add("DOWNLOAD_STATUS", MobileCoreController.GetInstance().BlobManager.FileExsits(request_pointer, ImageStoreFileType.Original));
            row.Cells.Add("BLOB_POINTER", request_pointer);
            row.Cells.Add("ANSWER_GUID", _request.Guid);
            row.Cells.Add("ALLOW_DELETE", _allowFileDeletion);
            // FILE_LIST carries the request itself here, whereas the report and MIME-type lists
            // store null in this cell.
            row.Cells.Add("FILE_LIST", _request);
            if (request_pointer == null)
            {
                row.Cells.Add("COL_STANDARD_TEXT_2", SkinManager.Instance.LoadComponentValue(@"PageBase\TwoButtonPage\FourButtonPage\FourButtonListPage\pReportRequestList\txt_ReportRequestPending", true, null));
            }
            else
            {
                row.Cells.Add("COL_STANDARD_TEXT_2", SkinManager.Instance.LoadComponentValue(@"PageBase\TwoButtonPage\FourButtonPage\FourButtonListPage\pReportRequestList\txt_ReportRequestCompleted", true, null));
            }
            return row;
        }
        /// <summary>
        /// Picks the largest unit the length reaches, writes the scaled value into _size, and
        /// returns the unit's label. The thresholds are 1024, 1024² and 1024³. For example,
        /// 3,221,225,472 bytes gives _size 3.0 and "GB", and 512 bytes gives 512 and "Byte".
        /// </summary>
        private static string BitSizeConverter(long _length, ref double _size)
        {
            int length_dis = 0;

            long tb = (1 * 1024) * (1024 * 1024);
            long myb = (1 * 1024) * 1024;
            long kyb = 1 * 1024;


            if (_length >= tb)
            {
                length_dis = 3;
                double d = tb / 1.0;
                _size = _length / d;
            }
            else if (_length >= myb)
            {
                length_dis = 2;
                double d = myb / 1.0;
                _size = _length / d;
            }
            else if (_length >= kyb)
            {
                length_dis = 1;
                double d = kyb / 1.0;
                _size = _length / d;
            }
            else { length_dis = 0; _size = _length; }

            // length_dis selects the label: 0 is Byte, 1 is KB, 2 is MB and 3 is GB. The default
            // also returns GB, although only 0 to 3 are ever set above.
            switch (length_dis)
            {
                case 0:
                    return "Byte";
                case 1:
                    return "KB";
                case 2:
                    return "MB";
                case 3:
                default:
                    return "GB";
            }
        }
    }
}
