/*
 * Fills a list view with one button row per value of the given list type, in sequence order, and
 * returns the text of the fixed or selected unit. When no fixed unit is given, only that unit gets
 * a row. Otherwise every value gets a row. If no unit is fixed or selected yet, the first sorted
 * value becomes the selection through the ref parameter. If the list type is not found, nothing is
 * attached and an empty string is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.PresentationLayer;
using NorreRex.Objects;

namespace DalviTor.PresentationLayer
{
    public static class plUnitOfMeasure
    {
        public static string PopulateUnitOfMeasure(Guid _nListGuid, BiomeListView _listView, Guid? _nFixedUOM , ref Guid? _nSelectedUOM, string _emptyListMessage)
        {
            List<BiomeDataRow> lstRowViews = new List<BiomeDataRow>();

            string strDescription = "";
            ListManager listManager = (ListManager)NorreRex.Controllers.MobileCoreController.GetInstance().ListManager;
            ListType ltType = listManager.GetListType(_nListGuid);

            if (ltType != null)
            {
                // Now get the items
                List<ListValue> answers = listManager.GetListValuesByParentAndType(Guid.Empty, ltType.Guid).Values.ToList();

                // Sort them by sequence
                List<ListValue> answersSorted = NorreRex.Helpers.ListHelper.GetListSortedBySequence(answers).ToList();

                foreach (ListValue future in answersSorted)
                {
                    // Only the first sorted value can be chosen here, because the selection has a
                    // value from then on. Example: values [kg, lb], neither fixed nor selected,
                    // gives selection kg, rows for kg and lb, and the description "kg".
                    if (_nFixedUOM.HasValue == false && _nSelectedUOM.HasValue == false)
                        _nSelectedUOM = future.Guid;

                    // A non-empty fixed unit filters out every other value. A fixed Guid.Empty
                    // filters nothing, yet it still blocks the default selection above because
                    // HasValue is true.
                    if (GuidHelper.IsNullOrEmpty(_nFixedUOM) == false && future.Guid != _nFixedUOM)
                        continue;

                    BiomeDataRow _row = new BiomeDataRow();

                    // If fixed UOM, make sure UOM is only one in list, and hide uom selector
                    if (_nFixedUOM == future.Guid)
                    {
                        _row.Cells.Add("COL_GUID", future.Guid);
                        _row.Cells.Add("COL_STANDARD_TEXT_1", future.Value);
                        lstRowViews.Add(_row);
                        strDescription = future.Value.ToString();
                    }
                    else
                    {
                        _row.Cells.Add("COL_GUID", future.Guid);
                        _row.Cells.Add("COL_STANDARD_TEXT_1", future.Value);
                        lstRowViews.Add(_row);
                    }

                    // Checked after the fixed branch, so a selected unit that has a row sets the
                    // description last. A selection that was filtered out leaves the fixed unit's
                    // text in place.
                    if (_nSelectedUOM == future.Guid)
                        strDescription = future.Value.ToString();
                }

                _listView.AllowLongClick = false;
                _listView.AllowRightButtonClick = false;

                BiomeListAdapter<brvButton> _adapter = new BiomeListAdapter<brvButton>(lstRowViews);
                _adapter.DisableImageThreading = true;

                // With no rows, the list view shows the caller's empty-list message instead.
                if (lstRowViews.Count == 0)
                    _listView.AddEmptyListMessage(_emptyListMessage);


                try
                {
                    // A failure to attach is only logged, and the description is still returned.
                    plListViews.Attach(_adapter, _listView, (Android.App.Activity)PageController.Instance.CurrentPage);
                }
                catch (Exception _ex)
                {
                    TraceFileHelper.Exception(_ex);
                }
            }

            return strDescription;
        }
    }
}
