/*
 * Builds pick-list rows for a list view from list values and marks the values already chosen in a
 * question's answers. For depleting lists, GetListValues keeps only the values that are still
 * available or already selected, then returns the list ordered by sequence and active state.
 * PopulateListValues turns each value into a row through GetListValueDataRow, flags selected
 * values, and can stop the drilldown at one column. It then picks an adapter through CreateAdapter
 * by row view type, sets the adapter's dialog mode and attaches it to the current page. The two
 * nested adapter subclasses give the HSP and HMP row views concrete adapter types.
 */
using Android.App;
using Android.Graphics;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Exceptions;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DalviTor.PresentationLayer
{
    public static class plDRPickList
    {
        #region list

        /// <summary>
        /// Concrete subclass of the generic adapter for brvListValueHSP rows; the IntPtr and
        /// JniHandleOwnership constructor is the form Xamarin.Android uses when it must create a
        /// managed wrapper for an existing Java object.
        /// </summary>
        public class HSPAdapter : BiomeListAdapter<brvListValueHSP>
        {
            public HSPAdapter(IntPtr _ptr, Android.Runtime.JniHandleOwnership _handle) : base(_ptr, _handle) { }
            public HSPAdapter(List<BiomeDataRow> _bdr) : base(_bdr) { }
        }
        /// <summary>
        /// Same arrangement as HSPAdapter, for brvListValueHMP rows.
        /// </summary>
        public class HMPAdapter : BiomeListAdapter<brvListValueHMP>
        {
            public HMPAdapter(IntPtr _ptr, Android.Runtime.JniHandleOwnership _handle) : base(_ptr, _handle) { }
            public HMPAdapter(List<BiomeDataRow> _bdr) : base(_bdr) { }
        }

        /// <summary>
        /// Dictionary overload: takes the dictionary's values as a list and defers to the list
        /// overload.
        /// </summary>
        public static IEnumerable<ListValue> GetListValues(List<Answer> _selectedAnswers, BiomeDictionary<ListValue> _dListValues, DocumentController _documentController, Guid _listTypeGuid, bool _isDepleting, string _depletionId)
        {
            return GetListValues(_selectedAnswers, _dListValues.Values.ToList(), _documentController, _listTypeGuid, _isDepleting, _depletionId);
        }
        /// <summary>
        /// Example for a depleting list with values A, B and C where B is depleted: if an answer
        /// already holds B the result is A, B, C, otherwise A and C. A non-depleting list is passed
        /// through unfiltered, and both paths end in the same sort.
        /// </summary>
        public static IEnumerable<ListValue> GetListValues(List<Answer> _selectedAnswers, List<ListValue> _listValues, DocumentController _documentController, Guid _listTypeGuid, bool _isDepleting, string _depletionId)
        {
            List<ListValue> cValues;
            if (_isDepleting)
            {
                cValues = new List<ListValue>();

                foreach (ListValue valueToChoose in _listValues)
                {
                    bool selected = false;
                    // With no answers nothing counts as selected, so only values not yet depleted
                    // are kept.
                    if (_selectedAnswers != null)
                    {
                        foreach (Answer selectedAnswer in _selectedAnswers)
                        {
                            // A value without a list value reference is matched to an answer by
                            // its text, while a referenced value is matched by its own Guid
                            // against the answer's ListValueGuid.
                            if (GuidHelper.IsNullOrEmpty(valueToChoose.ListValueGuid)) // Non referenced values
                            {
                                if (valueToChoose.Value == selectedAnswer.Value)
                                {
                                    selected = true;
                                    break;
                                }
                            }
                            else // ReferencedValues
                            {
                                if (valueToChoose.Guid == selectedAnswer.ListValueGuid)
                                {
                                    selected = true;
                                    break;
                                }
                            }
                        }
                    }

                    // A value that is already chosen stays visible even when depleted, so the
                    // current answer can still be shown and kept.
                    if (selected || !_documentController.IsListValueDepleted(_listTypeGuid, _depletionId, valueToChoose.Guid))
                    {
                        cValues.Add(valueToChoose);
                    }
                }
            }
            else
            {
                cValues = _listValues;
            }

            return ListHelper.GetListSortedBySequenceAndActive<ListValue>(cValues);
        }

        /// <summary>
        /// Overload without a stop column: Guid.Empty makes the stop-column test fail for every
        /// value, so each row keeps its value's HasChildren.
        /// </summary>
        public static void PopulateListValues<T>(BiomeListView _listView, IEnumerable<ListValue> _listValues, List<Answer> _selectedAnswers, Color[] _arryColors, string _emptyListMessage, BiomeActionDialogEnum.Mode _dialogMode) where T : brvListValue
        {
            PopulateListValues<T>(_listView, _listValues, _selectedAnswers, _arryColors, _emptyListMessage, Guid.Empty, _dialogMode);
        }
        public static void PopulateListValues<T>(BiomeListView _listView, IEnumerable<ListValue> _listValues, List<Answer> _selectedAnswers, Color[] _arryColors, string _emptyListMessage, Guid? _stopAtColumn, BiomeActionDialogEnum.Mode _dialogMode) where T : brvListValue
        {
            List<BiomeDataRow> dataRows = new List<BiomeDataRow>();
            foreach (ListValue listValue in _listValues)
            {
                bool selected = false;

                // A null or empty answer list leaves every row unselected, and null entries in the
                // list are skipped.
                if (_selectedAnswers != null && _selectedAnswers.Count > 0)
                {
                    foreach (Answer selectedAnswer in _selectedAnswers)
                    {
                        if (selectedAnswer != null)
                        {
                            // Unreferenced values are compared by text and referenced ones by
                            // ListValueGuid on both sides; the first match ends the scan.
                            if (GuidHelper.IsNullOrEmpty(listValue.ListValueGuid)) // Non referenced values
                            {
                                if (listValue.Value == selectedAnswer.Value)
                                {
                                    selected = true;
                                    break;
                                }
                            }
                            else // ReferencedValues
                            {
                                if (listValue.ListValueGuid == selectedAnswer.ListValueGuid)
                                {
                                    selected = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                bool ignoreHasChildren = false;
                // A value in the stop column is shown as having no children whatever its
                // HasChildren says, so the drilldown ends at that column.
                if (!GuidHelper.IsNullOrEmpty(_stopAtColumn) && listValue.ListColumnGuid == _stopAtColumn)
                {
                    ignoreHasChildren = true;
                }

                // Rows are built outside the try block, so an exception while building them
                // reaches the caller instead of the trace file.
                dataRows.Add(GetListValueDataRow(listValue, _arryColors, selected, ignoreHasChildren));
            }


            var adapter = CreateAdapter<T>(dataRows);
            adapter.DialogMode = _dialogMode;

            // An empty value list still gets an adapter attached, and the empty-list message is
            // added to the view first.
            if (dataRows.Count == 0)
            {
                _listView.AddEmptyListMessage(_emptyListMessage);
            }

            try
            {
                plListViews.Attach(adapter, _listView, PageController.Instance.CurrentPage);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        /// <summary>
        /// Maps the row view type to an adapter: brvListValueHSP and brvListValueHMP get their own
        /// subclasses, and any other brvListValue type gets the generic BiomeListAdapter&lt;T&gt;.
        /// </summary>
        private static BiomeListAdapterBase CreateAdapter<T>(List<BiomeDataRow> _dataRows) where T : brvListValue
        {
            BiomeListAdapterBase adapter = null;

            if (typeof(T) == typeof(brvListValueHSP))
            {
                adapter = new HSPAdapter(_dataRows);
            }
            else if (typeof(T) == typeof(brvListValueHMP))
            {
                adapter = new HMPAdapter(_dataRows);
            }
            else
            {
                adapter = new BiomeListAdapter<T>(_dataRows);
            }

            return adapter;
        }
        private static BiomeDataRow GetListValueDataRow(ListValue _listValue, Color[] _arryColors, bool _selected, bool _ignoreHasChildren)
        {
            BiomeDataRow dataRow = new BiomeDataRow();

            dataRow.Cells.Add("COL_STANDARD_TEXT_1", _listValue.Value);
            dataRow.Cells.Add("COL_STANDARD_TEXT_2", _listValue.ExtendedValue);
            dataRow.Cells.Add("COL_STANDARD_TEXT_3", _listValue.ExternalIdentifier);
            // A value without an image falls back to the empty image identifier, and the push-pin
            // cell below always holds that identifier for list values.
            dataRow.Cells.Add("COL_STANDARD_RIGHT_BTN_GUID", _listValue.ImageGuid ?? GuidConstants.EMPTY_IMAGE_IDENTIFIER);
            dataRow.Cells.Add("COL_LISTVALUE_GUID", _listValue.Guid);
            dataRow.Cells.Add("COL_LISTTYPE_GUID", _listValue.ListTypeGuid);
            dataRow.Cells.Add("COL_LISTVALUE", _listValue);
            dataRow.Cells.Add("COL_LIST_SELECTED", _selected);
            dataRow.Cells.Add("COL_PUSHPIN_GUID", GuidConstants.EMPTY_IMAGE_IDENTIFIER);

            if (_ignoreHasChildren)
            {
                dataRow.Cells.Add("COL_HAS_CHILDREN", false);
            }
            else
            {
                dataRow.Cells.Add("COL_HAS_CHILDREN", _listValue.HasChildren);
            }

            // Colour slots 0 to 7 are read, so a non-null array needs at least eight entries, each
            // copied into the matching COL_TEXT_COLOR cell.
            if (_arryColors != null)
            {
                if (_arryColors.GetValue(0) != null)
                {
                    dataRow.Cells.Add("COL_TEXT_COLOR_1", _arryColors.GetValue(0));
                }
                if (_arryColors.GetValue(1) != null)
                {
                    dataRow.Cells.Add("COL_TEXT_COLOR_2", _arryColors.GetValue(1));
                }
                if (_arryColors.GetValue(2) != null)
                {
                    dataRow.Cells.Add("COL_TEXT_COLOR_3", _arryColors.GetValue(2));
                }
                if (_arryColors.GetValue(3) != null)
                {
                    dataRow.Cells.Add("COL_TEXT_COLOR_4", _arryColors.GetValue(3));
                }
                if (_arryColors.GetValue(4) != null)
                {
                    dataRow.Cells.Add("COL_TEXT_COLOR_5", _arryColors.GetValue(4));
                }
                if (_arryColors.GetValue(5) != null)
                {
                    dataRow.Cells.Add("COL_TEXT_COLOR_6", _arryColors.GetValue(5));
                }
                if (_arryColors.GetValue(6) != null)
                {
                    dataRow.Cells.Add("COL_TEXT_COLOR_7", _arryColors.GetValue(6));
                }
                if (_arryColors.GetValue(7) != null)
                {
                    dataRow.Cells.Add("COL_TEXT_COLOR_8", _arryColors.GetValue(7));
                }
            }

            return dataRow;
        }

        #endregion
    }
}
