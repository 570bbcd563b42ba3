/*
 * Fills a drilldown list view with the document type groups and document types found under one
 * group, as seen by the current user's party. PopulateDocDrilldown merges the group's child groups
 * with the document types picked for the drilldown, sorts them by sequence and filters them. Each
 * remaining object becomes a row holding the object, its name, optional text colours and image
 * identifiers from AddButtonImage and AddPushPin. The rows go into a list adapter, which is
 * attached to the view on the current page.
 */
using Android.Graphics;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Exceptions;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;
using System;
using System.Collections.Generic;

namespace DalviTor.PresentationLayer
{
    public class plDRDocumentType : PresentationLayerBase
    {
        #region document type drilldown

        /// <summary>
        /// Any exception thrown while building or attaching is caught and written to the trace
        /// file, so a failure before Attach leaves the view without this adapter and the caller
        /// sees no error.
        /// </summary>
        public static void PopulateDocDrilldown(BiomeListView _listView, Type _rootDocType, Guid _curDocGroupGuid, BiomeObjectTypeFlags _drilldownType, Color[] _arryColors, string _emptyListMessage)
        {
            try
            {
                List<BiomeDataRow> dataRows = new List<BiomeDataRow>();
                BiomeListAdapter<brvDocumentType> docTypeListAdapter = new BiomeListAdapter<brvDocumentType>(dataRows);
                var docTypeManager = Core.DocTypeManager;

                Party party;
                Guid currentPartyGuid = Core.MemoryCachedObjects.CurrentSystemUser.PartyGuid;
                // A user whose party is the root party is resolved through GetClientLite instead
                // of a party lookup, and that party is what every object's A2E check runs against.
                if (currentPartyGuid == Core.MemoryCachedObjects.CurrentSystemUser.RootPartyGuid)
                {
                    party = Core.PartyManager.GetClientLite();
                }
                else
                {
                    party = Core.PartyManager.GetParty(currentPartyGuid);
                }

                IEnumerable<IDocumentTypeGroup> objects = ListHelper.GetListSortedBySequence
                    (DictionaryHelper.MergeBiomeDictionaries<IDocumentTypeGroup, IDocumentTypeGroup, IDocumentType>
                        (docTypeManager.GetDocTypeGroups<DocumentTypeGroup>(_curDocGroupGuid), 
                        plDocument.GetDocTypesForDrilldown(_rootDocType, _curDocGroupGuid, _drilldownType)));

                foreach (IDocumentTypeGroup iObj in objects)
                {
                    // Inactive objects, and objects refused by the A2E check for this party, get
                    // no row.
                    if (iObj.Active && plDocument.IsAllowedByA2E(iObj, party))
                    {
                        // A document type always passes this test, but a group is listed only when
                        // its child-object flag contains the requested drilldown type, so a group
                        // holding nothing of that kind is hidden.
                        if (!(iObj is DocumentTypeGroup) || BiomeTypeHelper.TypeFlagContains(iObj.ChildObjectFlag, _drilldownType))
                        {
                            BiomeDataRow dataRow = new BiomeDataRow();
                            dataRow.Cells.Add("COL_DOCUMENT_TYPE_GROUP", iObj);
                            dataRow.Cells.Add("COL_STANDARD_TEXT_1", iObj.Name);

                            // Indexes 0 to 3 are read, so a non-null colour array needs at least
                            // four entries; a shorter one throws, and the catch block ends the
                            // whole population.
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
                            }

                            // The cast requires every merged object to derive from
                            // AbstractAttachableObject, and every row gets a right-button image
                            // cell.
                            AddButtonImage(dataRow, (AbstractAttachableObject)iObj);

                            // Only item types get a push-pin cell.
                            if (iObj is ItemType)
                            {
                                AddPushPin(dataRow, iObj as ItemType);
                            }

                            dataRows.Add(dataRow);
                        }
                    }
                }

                // When every object is filtered out, the empty-list message is added, yet the
                // empty adapter is still attached below.
                if (dataRows.Count == 0)
                {
                    _listView.AddEmptyListMessage(_emptyListMessage);
                }

                plListViews.Attach(docTypeListAdapter, _listView, PageController.Instance.CurrentPage);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }
        /// <summary>
        /// Uses the file blob of the first active blob pointer as the row's right-button image, and
        /// an object with no blob pointers at all gets Guid.Empty.
        /// </summary>
        private static void AddButtonImage(BiomeDataRow _row, AbstractAttachableObject _group)
        {
            if (_group.BlobPointers.Count > 0)
            {
                BlobPointer blobPointer = _group.BlobPointers.GetFirstActiveValue();
                _row.Cells.Add("COL_STANDARD_RIGHT_BTN_GUID", blobPointer.FileBlobGuid);
            }
            else
            {
                _row.Cells.Add("COL_STANDARD_RIGHT_BTN_GUID", Guid.Empty);
            }
        }

        /// <summary>
        /// Looks up the push-pin image by the "Map Push Pin" tag, and stores Guid.Empty when there
        /// is no such pointer, so item type rows always carry this cell.
        /// </summary>
        private static void AddPushPin(BiomeDataRow _row, ItemType _itemType)
        {
            BlobPointer blobPointer = _itemType.PushPinBlobPointers.getByTag("Map Push Pin");
            if (blobPointer != null)
            {
                _row.Cells.Add("COL_PUSHPIN_GUID", blobPointer.FileBlobGuid);
            }
            else
            {
                _row.Cells.Add("COL_PUSHPIN_GUID", Guid.Empty);
            }
        }

        #endregion document type drilldown
    }
}
