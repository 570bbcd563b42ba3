/*
 * Turns NorreRex document objects and query results into BiomeDataRow cell sets and binds them to
 * a BiomeListView through a BiomeListAdapter typed by the row view T. PopulateDataObjects may sort
 * its input and number it, then converts each object with GetDataObjectDataRow.
 * PopulateQueryResults and PopulateSelectedQueryResults number every result and convert it with
 * GetQueryResultDataRow; the selected variant also marks each row as selected or not. Each row
 * copies SequenceNumber into COL_PUSHPIN_NUMBER, so the number has to be written onto the object
 * before its row is built. Every populate method attaches the adapter to PageController's current
 * page and logs, rather than rethrows, any failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Database;
using NorreRex;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.UI.Helpers;
using NorreRex.UI.PresentationLayer;
using NorreRex.Helpers;

namespace DalviTor.PresentationLayer
{
    /// <summary>
    /// Utility class used to help with NorreRex Documents.
    /// </summary>
    public class plDRDocument : meAndroidPagedGui.PresentationLayer.plBaseQuery
    {
        /// <summary>
        /// Populates the supplied ListView with the supplied NorreRex Document objects.
        /// </summary>
        /// <param name="_listView">Request to find object:  The ListView to hold the objects</param>
        /// <param name="_dataObjects">Request to find object:  The objects to populate the ListView with</param>
        /// <param name="_arryColors">Request to find object:  The colors of the individual text columns</param>
        /// <param name="_emptyListMessage">Request to find object:  A message to show in the case that no objects exist</param>
        public static void PopulateDataObjects<T>(BiomeListView _listView, IEnumerable<DataObject> _dataObjects,
            Color[] _arryColors, string _emptyListMessage) where T : brvStandard
        {
            // Passes false for sequence numbers, and lets _bDefaultSort default to true, so
            // unordered input is still sorted newest first.
            PopulateDataObjects<T>(_listView, _dataObjects, _arryColors, _emptyListMessage, false);
        }

        /// <summary>
        /// Populates the supplied ListView with the supplied NorreRex Document objects.
        /// </summary>
        /// <param name="_listView">Request to find object:  The ListView to hold the objects</param>
        /// <param name="_dataObjects">Request to find object:  The objects to populate the ListView with</param>
        /// <param name="_arryColors">Request to find object:  The colors of the individual text columns</param>
        /// <param name="_emptyListMessage">Request to find object:  A message to show in the case that no objects exist</param>
        /// <param name="_createSequenceNumbers">Request to find object: create sequence numbers</param>
        /// <param name="_bDefaultSort">Request to find object: True (default) to sort by last modified date, newest first; false to leave in given order</param>
        public static void PopulateDataObjects<T>(BiomeListView _listView, IEnumerable<DataObject> _dataObjects,
            Color[] _arryColors, string _emptyListMessage, Boolean _createSequenceNumbers, Boolean _bDefaultSort = true)
            where T : brvStandard
        {
            // Rows are gathered in enumeration order, which becomes the on-screen order once the
            // adapter is attached.
            List<BiomeDataRow> arrayDataRows = new List<BiomeDataRow>();

            // Input that is already an IOrderedEnumerable is taken as the caller's chosen order
            // and left alone, even when _bDefaultSort is true. Any other sequence is reordered by
            // LastModifiedDateTime, descending, so the newest object comes first.
            if (_bDefaultSort && !(_dataObjects is IOrderedEnumerable<DataObject>))
            {               
                // OrderByDescending is deferred, so the sort only runs when the foreach below
                // enumerates the sequence.
                _dataObjects = _dataObjects.OrderByDescending(x => x.LastModifiedDateTime);
            }

            // The counter starts at 1 and advances for every object, whether or not numbers are
            // written. With _createSequenceNumbers true and three objects, they get 1, 2 and 3 in
            // their sorted order.
            var index = 1;
            // When the sequence is sorted, objects are numbered in newest-first order and not in
            // the order the caller supplied them.
            foreach (DataObject dataObject in _dataObjects)
            {
                // The number is written onto the caller's DataObject itself, and this has to
                // happen before GetDataObjectDataRow runs, because that method reads
                // SequenceNumber into COL_PUSHPIN_NUMBER. When this flag is false, rows show
                // whatever number each object already carries.
                if (_createSequenceNumbers)
                    dataObject.SequenceNumber = index;
                // The same colour array is passed for every row, so all rows share one set of
                // column colours.
                arrayDataRows.Add(GetDataObjectDataRow(dataObject, _arryColors));
                index++;
            }

            // The generic argument T chooses the row view class that the adapter uses to draw each
            // BiomeDataRow.
            BiomeListAdapter<T> listAdapter = new BiomeListAdapter<T>(arrayDataRows);
            // typeof comparison matches the exact type only: a subclass of brvAssetInstance or
            // brvInspectionInstance falls through to the add mode.
            if (typeof(T) == typeof(brvAssetInstance))
                listAdapter.DialogMode = BiomeActionDialogEnum.Mode.edit;
            else if (typeof(T) == typeof(brvInspectionInstance))
                listAdapter.DialogMode = BiomeActionDialogEnum.Mode.go;
            else
                listAdapter.DialogMode = BiomeActionDialogEnum.Mode.add;
            // The empty-list message is added only when there are no rows. Nothing is cleared when
            // rows exist, unlike PopulateQueryResults.
            if (arrayDataRows.Count == 0)
                _listView.AddEmptyListMessage(_emptyListMessage);

            // A failure while attaching is logged through TraceFileHelper and swallowed, so
            // callers get no signal that the list was not bound.
            try
            {
                plListViews.Attach(listAdapter, _listView, PageController.Instance.CurrentPage);
            }
            catch (Exception _exception)
            {
                TraceFileHelper.Exception(_exception);
            }
        }

        /// <summary>
        /// Gets the data row for a document
        /// </summary>
        /// <param name="_dataObject"></param>
        /// <param name="_arryColors"></param>
        /// <returns></returns>
        private static BiomeDataRow GetDataObjectDataRow(DataObject _dataObject, Color[] _arryColors)
        {
            // Builds the row cells for one local document. Which descriptors go to which columns
            // depends on whether DataObjectType is Item, Inspection, Form or another type.
            BiomeDataRow dataRow = new BiomeDataRow();
            // Column 1 always shows the object's type name, whatever the document type.
            dataRow.Cells.Add("COL_STANDARD_TEXT_1", _dataObject.InternalObjectTypeName);
            // Item rows spread descriptors 1 to 7 over standard columns 2 to 4 and expanded
            // columns 1 to 4.
            if (_dataObject.DataObjectType == typeof(Item))
            {
                // For example, ObjectDescriptor3 of an Item lands in COL_STANDARD_TEXT_4 and
                // ObjectDescriptor4 in COL_EXPANDED_TEXT_1.
                dataRow.Cells.Add("COL_STANDARD_TEXT_2", _dataObject.ObjectDescriptor1);
                dataRow.Cells.Add("COL_STANDARD_TEXT_3", _dataObject.ObjectDescriptor2);
                dataRow.Cells.Add("COL_STANDARD_TEXT_4", _dataObject.ObjectDescriptor3);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_1", _dataObject.ObjectDescriptor4);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_2", _dataObject.ObjectDescriptor5);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_3", _dataObject.ObjectDescriptor6);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_4", _dataObject.ObjectDescriptor7);
            }
            else
            {
                // Non-Item rows show only descriptors 1 to 4, in the expanded columns. For
                // Inspection and Form, the standard columns are then filled by the branches below.
                dataRow.Cells.Add("COL_EXPANDED_TEXT_1", _dataObject.ObjectDescriptor1);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_2", _dataObject.ObjectDescriptor2);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_3", _dataObject.ObjectDescriptor3);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_4", _dataObject.ObjectDescriptor4);
            }
            // Inspection rows show who created the document plus aggregate created and modified
            // times. Each label comes from the skin, so its wording is set by the skin.
            if (_dataObject.DataObjectType == typeof(Inspection))
            {
                // The creator's full name is looked up from CreatedBySystemUserGuid and shown
                // after the skin's txt_By label, separated by a space.
                dataRow.Cells.Add("COL_STANDARD_TEXT_2",
                    string.Format("{0} {1}",
                        (string) SkinManager.Instance.LoadComponentValue(
                            "Common\\Lists\\RowView\\Standard\\DocumentInstance\\Text\\txt_By"),
                        plUsers.GetUserFullName(_dataObject.CreatedBySystemUserGuid)));
                // When there is no aggregate created time, COL_STANDARD_TEXT_3 is not added at
                // all, and the row view gets no cell for that column.
                if (_dataObject.AggregateCreatedDateTime.HasValue)
                {
                    // The stored time is converted to the device's local time zone before it is
                    // formatted for display.
                    DateTime createdTime =
                        TimeZone.CurrentTimeZone.ToLocalTime(_dataObject.AggregateCreatedDateTime.Value);
                    // The text is label, short date and short time joined by single spaces, with
                    // the formats taken from the current culture.
                    dataRow.Cells.Add("COL_STANDARD_TEXT_3",
                        string.Format("{0} {1} {2}",
                            (string) SkinManager.Instance.LoadComponentValue(
                                "Common\\Lists\\RowView\\Standard\\DocumentInstance\\Text\\txt_CreatedDate"),
                            createdTime.ToShortDateString(), createdTime.ToShortTimeString()));
                }
                // COL_STANDARD_TEXT_4 is likewise left out when there is no aggregate
                // last-modified time.
                if (_dataObject.AggregateLastModifiedDateTime.HasValue)
                {
                    DateTime lastModified =
                        TimeZone.CurrentTimeZone.ToLocalTime(_dataObject.AggregateLastModifiedDateTime.Value);
                    dataRow.Cells.Add("COL_STANDARD_TEXT_4",
                        string.Format("{0} {1} {2}",
                            (string) SkinManager.Instance.LoadComponentValue(
                                "Common\\Lists\\RowView\\Standard\\DocumentInstance\\Text\\txt_LastModified"),
                            lastModified.ToShortDateString(), lastModified.ToShortTimeString()));
                }
            }
            else if (_dataObject.DataObjectType == typeof(Form))
            {
                // Form rows show ObjectDescriptor6 after the skin's status label. The same
                // descriptor is not used elsewhere for non-Item rows.
                dataRow.Cells.Add("COL_STANDARD_TEXT_2",
                    string.Format("{0} {1}",
                        (string) SkinManager.Instance.LoadComponentValue(
                            "Common\\Lists\\RowView\\Standard\\DocumentInstance\\Text\\txt_Status"),
                        _dataObject.ObjectDescriptor6));
                // ObjectDescriptor2 is shown as the version, so for a Form it appears both here
                // and in COL_EXPANDED_TEXT_2.
                dataRow.Cells.Add("COL_STANDARD_TEXT_3",
                    string.Format("{0} {1}",
                        (string) SkinManager.Instance.LoadComponentValue(
                            "Common\\Lists\\RowView\\Standard\\DocumentInstance\\Text\\txt_Version"),
                        _dataObject.ObjectDescriptor2));
                // Forms use the object's own LastModifiedDateTime rather than an aggregate value,
                // so this cell is always present for a Form.
                DateTime lastModified = TimeZone.CurrentTimeZone.ToLocalTime(_dataObject.LastModifiedDateTime);
                dataRow.Cells.Add("COL_STANDARD_TEXT_4",
                    string.Format("{0} {1} {2}",
                        (string) SkinManager.Instance.LoadComponentValue(
                            "Common\\Lists\\RowView\\Standard\\DocumentInstance\\Text\\txt_LastModified"),
                        lastModified.ToShortDateString(), lastModified.ToShortTimeString()));
            }
            // The incomplete flag is stored as a bool, true only when AggregateStatus equals
            // Status.Incomplete.
            dataRow.Cells.Add("COL_DOCUMENT_INCOMPLETE", _dataObject.AggregateStatus == Status.Incomplete);
            // Missing image guids are stored as Guid.Empty, so the pushpin and right-button cells
            // are never null.
            dataRow.Cells.Add("COL_PUSHPIN_GUID", _dataObject.SecondaryImageGuid.GetValueOrDefault(Guid.Empty));
            // COL_VERSION is always present but null.
            dataRow.Cells.Add("COL_VERSION", null);
            dataRow.Cells.Add("COL_STANDARD_RIGHT_BTN_GUID", _dataObject.ImageGuid.GetValueOrDefault(Guid.Empty));
            // This copies the SequenceNumber set by the caller's loop, which is why numbering must
            // come before this call.
            dataRow.Cells.Add("COL_PUSHPIN_NUMBER", _dataObject.SequenceNumber);
            dataRow.Cells.Add("COL_DOCUMENT_GUID", _dataObject.InternalObjectGuid);
            dataRow.Cells.Add("COL_DOCUMENT_TYPE_GUID", _dataObject.InternalObjectTypeGuid);
            dataRow.Cells.Add("COL_DOCUMENT_PARENT_GUID", _dataObject.ParentGuid);
            // Rows built from local data objects are always marked as not remote. Query rows take
            // this value from RemoteResult.
            dataRow.Cells.Add("COL_DOCUMENT_REMOTE", false);
            // A null colour array skips all colour cells. A non-null array must hold at least
            // eight entries, because indexes 0 to 7 are read; entry i becomes
            // COL_TEXT_COLOR_{i+1}.
            if (_arryColors != null)
            {
                if (_arryColors.GetValue(0) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_1", _arryColors.GetValue(0));
                if (_arryColors.GetValue(1) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_2", _arryColors.GetValue(1));
                if (_arryColors.GetValue(2) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_3", _arryColors.GetValue(2));
                if (_arryColors.GetValue(3) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_4", _arryColors.GetValue(3));
                if (_arryColors.GetValue(4) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_5", _arryColors.GetValue(4));
                if (_arryColors.GetValue(5) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_6", _arryColors.GetValue(5));
                if (_arryColors.GetValue(6) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_7", _arryColors.GetValue(6));
                if (_arryColors.GetValue(7) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_8", _arryColors.GetValue(7));
            }
            return dataRow;
        }

        /// <summary>
        /// Gets the data row for a query list view.
        /// </summary>
        /// <param name="_result"></param>
        /// <param name="_arryColors"></param>
        /// <returns></returns>
        public static BiomeDataRow GetQueryResultDataRow(QueryResult _result, Color[] _arryColors)
        {
            // Builds the row cells for one query result. The layout is close to
            // GetDataObjectDataRow's, with these differences: an extra type-name cell, distance
            // text for Items, other descriptors in the expanded columns for non-Items, and a
            // remote flag taken from the result.
            BiomeDataRow dataRow = new BiomeDataRow();

            // COL_DOCUMENT_AIF holds the short CLR type name of the result's data object type,
            // such as the class name of Item.
            dataRow.Cells.Add("COL_DOCUMENT_AIF", _result.DataObjectType.Type.Name);
            dataRow.Cells.Add("COL_STANDARD_TEXT_1", _result.InternalObjectTypeName);
            // For Items, descriptors 1 and 2 fill standard columns 2 and 3, and column 4 shows
            // either a distance or descriptor 3.
            if (_result.DataObjectType.Type == typeof(Item))
            {
                dataRow.Cells.Add("COL_STANDARD_TEXT_2", _result.ObjectDescriptor1);
                dataRow.Cells.Add("COL_STANDARD_TEXT_3", _result.ObjectDescriptor2);

                if(_result.Distance != null)
                {
                    // This sets the units on the result's own Distance object to feet, so the
                    // change stays on the QueryResult after the row is built.
                    _result.Distance.Units = DistanceUnits.Feet;
                    // The formatted distance gets the literal suffix " Away" appended. This text
                    // is not read from the skin.
                    String distance = GuiUtility.GenerateDistanceString(_result.Distance) + " Away";
                    dataRow.Cells.Add("COL_STANDARD_TEXT_4", distance);
                }
                else
                {
                    // With no distance, column 4 falls back to ObjectDescriptor3, matching the
                    // layout of local Item rows.
                    dataRow.Cells.Add("COL_STANDARD_TEXT_4", _result.ObjectDescriptor3);
                }        

                dataRow.Cells.Add("COL_EXPANDED_TEXT_1", _result.ObjectDescriptor4);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_2", _result.ObjectDescriptor5);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_3", _result.ObjectDescriptor6);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_4", _result.ObjectDescriptor7);
            }
            else
            {
                // Non-Item query rows use descriptors 3 to 6 in the expanded columns, unlike local
                // document rows, which use descriptors 1 to 4.
                dataRow.Cells.Add("COL_EXPANDED_TEXT_1", _result.ObjectDescriptor3);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_2", _result.ObjectDescriptor4);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_3", _result.ObjectDescriptor5);
                dataRow.Cells.Add("COL_EXPANDED_TEXT_4", _result.ObjectDescriptor6);
            }
            
            // The Inspection branch matches the local-document layout: creator name, then
            // aggregate created and modified times, each added only when its value is present.
            if (_result.DataObjectType.Type == typeof(Inspection))
            {
                dataRow.Cells.Add("COL_STANDARD_TEXT_2",
                    string.Format("{0} {1}",
                        (string) SkinManager.Instance.LoadComponentValue(
                            "Common\\Lists\\RowView\\Standard\\DocumentInstance\\Text\\txt_By"),
                        plUsers.GetUserFullName(_result.CreatedBySystemUserGuid)));
                if (_result.AggregateCreatedDateTime.HasValue)
                {
                    DateTime createdTime = TimeZone.CurrentTimeZone.ToLocalTime(_result.AggregateCreatedDateTime.Value);
                    dataRow.Cells.Add("COL_STANDARD_TEXT_3",
                        string.Format("{0} {1} {2}",
                            (string) SkinManager.Instance.LoadComponentValue(
                                "Common\\Lists\\RowView\\Standard\\DocumentInstance\\Text\\txt_CreatedDate"),
                            createdTime.ToShortDateString(), createdTime.ToShortTimeString()));
                }
                if (_result.AggregateLastModifiedDateTime.HasValue)
                {
                    DateTime lastModified =
                        TimeZone.CurrentTimeZone.ToLocalTime(_result.AggregateLastModifiedDateTime.Value);
                    dataRow.Cells.Add("COL_STANDARD_TEXT_4",
                        string.Format("{0} {1} {2}",
                            (string) SkinManager.Instance.LoadComponentValue(
                                "Common\\Lists\\RowView\\Standard\\DocumentInstance\\Text\\txt_LastModified"),
                            lastModified.ToShortDateString(), lastModified.ToShortTimeString()));
                }
            }
            else if (_result.DataObjectType.Type == typeof(Form))
            {
                // Form query rows get a version cell but no status cell, unlike local Form rows.
                dataRow.Cells.Add("COL_STANDARD_TEXT_3",
                    string.Format("{0} {1}",
                        (string) SkinManager.Instance.LoadComponentValue(
                            "Common\\Lists\\RowView\\Standard\\DocumentInstance\\Text\\txt_Version"),
                        _result.ObjectDescriptor2));
                // The last-modified time is converted to local time and shown as date and time
                // only, without the skin's last-modified label.
                DateTime lastModified = TimeZone.CurrentTimeZone.ToLocalTime(_result.LastModifiedDateTime);
                dataRow.Cells.Add("COL_STANDARD_TEXT_4", string.Format("{0} {1}", lastModified.ToShortDateString(), lastModified.ToShortTimeString()));
            }
            dataRow.Cells.Add("COL_DOCUMENT_INCOMPLETE", _result.AggregateStatus == Status.Incomplete);
            dataRow.Cells.Add("COL_PUSHPIN_GUID", _result.SecondaryImageGuid.GetValueOrDefault(Guid.Empty));
            dataRow.Cells.Add("COL_VERSION", null);
            dataRow.Cells.Add("COL_STANDARD_RIGHT_BTN_GUID", _result.ImageGuid.GetValueOrDefault(Guid.Empty));
            // SequenceNumber was assigned by the populating loop just before this call, so it
            // reflects the result's position in the list.
            dataRow.Cells.Add("COL_PUSHPIN_NUMBER", _result.SequenceNumber);
            dataRow.Cells.Add("COL_DOCUMENT_GUID", _result.InternalObjectGuid);
            dataRow.Cells.Add("COL_DOCUMENT_TYPE_GUID", _result.InternalObjectTypeGuid);
            dataRow.Cells.Add("COL_DOCUMENT_PARENT_GUID", _result.ParentGuid);
            // RemoteResult is copied through, so each query row can tell whether its result came
            // from a remote query.
            dataRow.Cells.Add("COL_DOCUMENT_REMOTE", _result.RemoteResult);
            // The same colour rule applies here: when the array is non-null, it needs at least
            // eight entries.
            if (_arryColors != null)
            {
                if (_arryColors.GetValue(0) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_1", _arryColors.GetValue(0));
                if (_arryColors.GetValue(1) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_2", _arryColors.GetValue(1));
                if (_arryColors.GetValue(2) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_3", _arryColors.GetValue(2));
                if (_arryColors.GetValue(3) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_4", _arryColors.GetValue(3));
                if (_arryColors.GetValue(4) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_5", _arryColors.GetValue(4));
                if (_arryColors.GetValue(5) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_6", _arryColors.GetValue(5));
                if (_arryColors.GetValue(6) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_7", _arryColors.GetValue(6));
                if (_arryColors.GetValue(7) != null)
                    dataRow.Cells.Add("COL_TEXT_COLOR_8", _arryColors.GetValue(7));
            }
            return dataRow;
        }

        /// <summary>
        /// Populate the ListView with the results of a search.
        /// </summary>
        /// <param name="_listView">The list to be populated.</param>
        /// <param name="_results">The list of results to populate with.</param>
        /// <param name="_arryColors">An array of colors to apply to any text displayed. Can be null.</param>
        /// <param name="_emptyListMessage">The message to display if the list is empty.</param>
        public static void PopulateQueryResults<T>(BiomeListView _listView, List<QueryResult> _results,
            Color[] _arryColors, string _emptyListMessage) where T : brvStandard
        {
            // A null result list produces no rows and falls through to the empty-list message.
            List<BiomeDataRow> arrayDataRows = new List<BiomeDataRow>();

            // Get a list of data rows for the query items.
            if (_results != null)
            {
                // Numbering always happens here, from 1 in list order, and overwrites any
                // SequenceNumber the results already had.
                int iSequenceNumber = 1;
                foreach (QueryResult queryResult in _results)
                {
                    queryResult.SequenceNumber = iSequenceNumber;
                    arrayDataRows.Add(GetQueryResultDataRow(queryResult, _arryColors));
                    iSequenceNumber++;
                }
            }

            BiomeListAdapter<T> listAdapter = new BiomeListAdapter<T>(arrayDataRows);
            // Sets DisableImageThreading to false on this adapter only. The other populate methods
            // leave the adapter's default value.
            listAdapter.DisableImageThreading = false;
            if (typeof(T) == typeof(brvAssetInstance))
                listAdapter.DialogMode = BiomeActionDialogEnum.Mode.edit;
            else if (typeof(T) == typeof(brvInspectionInstance))
                listAdapter.DialogMode = BiomeActionDialogEnum.Mode.go;
            else
                listAdapter.DialogMode = BiomeActionDialogEnum.Mode.add;
            // The empty message is set when there are no rows. Otherwise it is replaced with an
            // empty string, so a message from an earlier empty search does not stay on screen.
            if (arrayDataRows.Count == 0)
                _listView.AddEmptyListMessage(_emptyListMessage);
            else
                _listView.AddEmptyListMessage("");

            // As in the other populate methods, attach failures are logged and not rethrown.
            try
            {
                plListViews.Attach(listAdapter, _listView, PageController.Instance.CurrentPage);
            }
            catch (Exception _exception)
            {
                TraceFileHelper.Exception(_exception);
            }
        }

        /// <summary>
        /// Populate the ListView with the previous results of a search.
        /// </summary>
        /// <param name="_listView">The list to be populated.</param>
        /// <param name="_selectedObjects">The list of selected results</param>
        /// <param name="_queryResults">The list of results to populate with.</param>
        /// <param name="_arryColors">An array of colors to apply to any text displayed. Can be null.</param>
        /// <param name="_emptyListMessage">The message to display if the list is empty.</param>
        public static void PopulateSelectedQueryResults<T>(BiomeListView _listView, List<Answer> _selectedObjects,
            IEnumerable<QueryResult> _queryResults, Color[] _arryColors, string _emptyListMessage) where T : brvStandard
        {
            // The message and attach steps match the other methods, but no DialogMode is set here,
            // so the adapter keeps its default.
            List<BiomeDataRow> arrayDataRows = new List<BiomeDataRow>();

            // Only answers whose Value is a boxed Guid are indexed, and a null answer list counts
            // as empty. For answers valued G1 and "text", the lookup holds only G1. Duplicate
            // Guids are grouped by the lookup, so they cause no error.
            ILookup<Guid,Answer> lookup = (_selectedObjects ?? new List<Answer>()).Where(w => w.Value is Guid).ToLookup(a => (Guid) a.Value);
                // Find the previous results
            int iSequenceNumber = 1;
            // _queryResults is enumerated without a null check, so callers must pass a non-null
            // sequence.
            foreach (QueryResult queryResult in _queryResults)
            {
                // Numbers follow the enumeration order and are written onto the results before
                // each row is built.
                queryResult.SequenceNumber = iSequenceNumber;
                BiomeDataRow row = GetQueryResultDataRow(queryResult, _arryColors);
                // A row counts as selected when any Guid-valued answer equals the result's
                // InternalObjectGuid.
                if (lookup.Contains(queryResult.InternalObjectGuid))
                {
                    // The selected cell is always added as true or false, so the row view can rely
                    // on it being present.
                    row.Cells.Add("COL_DOCUMENT_SELECTED", true);
                }
                else
                {
                    row.Cells.Add("COL_DOCUMENT_SELECTED", false);
                }

                arrayDataRows.Add(row);
                iSequenceNumber++;
            }
         
            BiomeListAdapter<T> listAdapter = new BiomeListAdapter<T>(arrayDataRows);
            // The empty message is only added when there are no rows. An earlier message is not
            // cleared here.
            if (arrayDataRows.Count == 0)
                _listView.AddEmptyListMessage(_emptyListMessage);

            try
            {
                plListViews.Attach(listAdapter, _listView, PageController.Instance.CurrentPage);
            }
            catch (Exception _exception)
            {
                TraceFileHelper.Exception(_exception);
            }
        }
    }
}
