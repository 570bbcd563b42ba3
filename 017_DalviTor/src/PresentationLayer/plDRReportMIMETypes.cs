/*
 * Lists the output MIME types that the report file helper supports, one row per type. Each type is
 * wrapped in a new BlobPointer named with the type's display name, and GetDataRow turns it into a
 * row. The rows go to an adapter in view-report dialog mode, which is attached to the current page
 * with any failure traced.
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
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;

using com.dalvitor.PresentationLayer;
using NorreRex.Reporting.Helpers;


namespace DalviTor.PresentationLayer
{
    public class plDRReportMIMETypes
    {
        public static void Populate<T>(BiomeListView _listView) where T : brvReportMIMEType
        {            
            List<BiomeDataRow> rows = new List<BiomeDataRow>();
            foreach (MIMETypes mimetype in MSReportFileHelper.GetSupportedOutputMIMETypes())
            {                
                // This BlobPointer is newly constructed, not fetched from a blob store. It only
                // carries the MIME type and its display name into the same row shape the report
                // lists use.
                BiomeDataRow row = GetDataRow(new BlobPointer(mimetype) { Name = MSReportFileHelper.GetMimeTypeDisplayName(mimetype) });
                if (row != null) { rows.Add(row); }
            }

            // No empty-list message is added here, so an empty supported-type list shows a bare
            // list.
            BiomeListAdapter<T> adapter = new BiomeListAdapter<T>(rows);
            adapter.DialogMode = BiomeActionDialogEnum.Mode.ViewReport;
                        
            try
            {
                plListViews.Attach(adapter, _listView, PageController.Instance.CurrentPage);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }
        private static BiomeDataRow GetDataRow(BlobPointer _bp)
        {
            if (_bp != null)
            {
                BiomeDataRow row = new BiomeDataRow();
                row.Cells.Add("COL_STANDARD_TEXT_1", _bp.Name);
                // The date and user columns get empty strings, so the cells exist but show no
                // text.
                row.Cells.Add("COL_STANDARD_TEXT_3", string.Empty);
                row.Cells.Add("COL_STANDARD_TEXT_4", string.Empty);
                row.Cells.Add("COL_STANDARD_LEFT_IMAGE", plMIMEImage.GetMIMETypeIconSkinPath(_bp.MIMEType));
                row.Cells.Add("BLOB_POINTER", _bp);
                row.Cells.Add("FILE_LIST", null);
                row.Cells.Add("ANSWER_GUID", _bp.Guid);
                // Format rows are always built with deletion off.
                row.Cells.Add("ALLOW_DELETE", false);

                // The second text column shows the file extension that MIMETypeHelper derives from
                // the type.
                row.Cells.Add("COL_STANDARD_TEXT_2", MIMETypeHelper.MIMETypeToExtension(_bp.MIMEType, ""));

                return row;
            }
            return null;
        }        
    }
}
