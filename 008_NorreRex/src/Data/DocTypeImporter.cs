/*
 * Reads a file written by DocTypeExporter and rebuilds its document types, groups and blob
 * pointers for this client. Import deserializes the queued-object tree and builds a guid remap
 * that matches list types and list values to local ones by BonIdentifier. It then rewrites the
 * guids in the tree through that remap and hands the same remap to a BlobPointerImporter before
 * the nodes become objects. HandleDocContainer walks the child group and child type entries
 * recursively, attaching each child to its parent and collecting each one in flat lists on the
 * DataImportResult.
 */
using System;
using System.ComponentModel;
using System.IO;

using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;

using System.Collections.Generic;
using System.Linq;

namespace NorreRex.Data
{

    /*
     * DocTypeImporter Class
     * ====================================================================================================
     * Imports a DocumentType directory struction from a specified file location
     * ====================================================================================================
     */
    public class DocTypeImporter : DataTranslator
    {

        // Private Members
        // ====================================================================================================

        IClientDataProvider m_dataProvider;
        string m_fileLocation;
        /// <summary>
        /// Local client guid that takes the place of the exporting client's guid.
        /// </summary>
        Guid m_clientGuid;


        // Constructors
        // ====================================================================================================

        public DocTypeImporter(IClientDataProvider _dataProvider, Guid _clientGuid, string _fileLocation)
            : base()
        {
            m_dataProvider = _dataProvider;
            m_clientGuid = _clientGuid;
            m_fileLocation = _fileLocation;
        }

        // Public Methods
        // ====================================================================================================

        public DataImportResult Import()
        {
            DataImportResult _result = new DataImportResult();

            BiDictionary<Guid, Guid> _guidRemap = new BiDictionary<Guid, Guid>();
            // Gives the empty guid an entry that maps it to itself before any other guid is added.
            _guidRemap.Add(Guid.Empty, Guid.Empty);

            try
            {
                using (FileStream _fs = new FileStream(m_fileLocation, FileMode.Open, FileAccess.Read))
                {
                    using (var sr = new StreamReader(_fs))
                    {
                        QueuedObject _docTypeQueuedObjects
                            = XmlSerializationHelper.DeSerializeObject<QueuedObject>(sr.ReadToEnd(), true);

                        // First pass: the guids in the tree are entered into the remap, and the
                        // steps below reassign the entries for the client, list types and list
                        // values.
                        QueuedObjectHelper.Traverse(_docTypeQueuedObjects
                            , QueuedObjectHelper.CollectAllGuidsOperation, _guidRemap);

                        // DocType 
                        Guid _dtgClientGuid = _docTypeQueuedObjects.GetGuid(CLIENTGUID);

                        _guidRemap[_dtgClientGuid] = m_clientGuid;

                        // ListType Lookup
                        Dictionary<Guid, ListTypeExport> _listValuesLookup
                            = _docTypeQueuedObjects.GetDictionary<Guid, ListTypeExport>(LISTVALUELOOKUP);

                        foreach (var _item in _listValuesLookup)
                        {
                            BiomeDictionary<ListType> _existingLists 
                                = m_dataProvider.GetListTypesByBonId(_item.Value.BonIdentifier);

                            Guid _localGuid = Guid.Empty;

                            // Matching order: the same list type guid if it exists locally,
                            // otherwise the first local list type with the same BonIdentifier,
                            // otherwise an error. The import still continues after that error.
                            if (_existingLists.ContainsKey(_item.Key))
                            {
                                _localGuid = _item.Key;
                                _guidRemap[_item.Key] = _item.Key;
                            }
                            else if (_existingLists.Count > 0)
                            {
                                _localGuid = _existingLists.First().Key;
                                _guidRemap[_item.Key] = _localGuid;
                            }
                            else
                            {
                                OnError("List type {0} not found in model please add list type before import can complete", _item.Value);
                            }

                            // List values are matched only inside the chosen local list, by
                            // BonIdentifier, taking the first match. A value with no match keeps
                            // what the first pass gave it.
                            if (_localGuid != Guid.Empty)
                            {
                                // List Value
                                foreach (var _listValue in _item.Value.ListValues)
                                {
                                    BiomeDictionary<ListValue> _existingListValues 
                                        = m_dataProvider.GetListValuesByBonId(_localGuid, _listValue.Value.BonIdentifier);

                                    if (_existingListValues.Any())
                                    {
                                        _guidRemap[_listValue.Key] = _existingListValues.First().Key;
                                    }
                                }
                            }

                        }

                        // Second pass: rewrites the guids in the tree through the remap, which
                        // isn't changed after this point.
                        QueuedObjectHelper.Traverse(_docTypeQueuedObjects,
                            QueuedObjectHelper.ReplaceGuids, _guidRemap);

                        // Built after the rewrite; BlobPointerImporter reads the Reverse side of
                        // the remap to get from a pointer's guid back to the exported guid that
                        // names its files.
                        BlobPointerImporter _bpi = new BlobPointerImporter(m_dataProvider, m_fileLocation, _guidRemap);

                        _bpi.Progress += new ProgressChangedEventHandler(HandleProgressEvent);
                        _bpi.Warning += new EventHandler<Objects.EventArguments.StringMessageEventArgs>(HandleWarningEvent);
                        _bpi.Error += new EventHandler<Objects.EventArguments.StringMessageEventArgs>(HandleErrorEvent);

                        // Runs on the raw nodes before any object is created, so the
                        // IncrementalSavePath entries added to blob pointer nodes are present when
                        // those nodes become objects.
                        QueuedObjectHelper.Traverse(_docTypeQueuedObjects,PreloadBlobsWithSavedLocations, _bpi);

                        _result.PrimaryDocumentType = QueuedObject.GetObject<IDocumentType>(_docTypeQueuedObjects);

                        // The primary document type is not added to result.DocumentTypes; only its
                        // descendants are.
                        HandleDocContainer(_result.PrimaryDocumentType, _docTypeQueuedObjects, _result);
                        
                        _result.BlobPointers = _docTypeQueuedObjects.GetBlobPointerDictionary(BLOBPOINTERS);
                    }
                }
            }
            catch (Exception _ex)
            {
                // Any exception ends the import here. The partly filled result is still returned,
                // so callers must check Errors.
                OnError(_ex);
            }

            return _result;
        }

        /// <summary>
        /// Static traversal callback. The parameter must be the BlobPointerImporter, and only
        /// BlobPointer nodes are passed to it.
        /// </summary>
        public static void PreloadBlobsWithSavedLocations(QueuedObject _qObj, object _param, string propertyName)
        {
            BlobPointerImporter _bpi = _param as BlobPointerImporter;

            if (_qObj.QueuedObjectTypeName == TypeHelper.GetPortableTypeName(typeof(BlobPointer)))
            {
                _bpi.Import(ref _qObj);
            }
        }

        /// <summary>
        /// Groups are handled before types. Each child is built, added to the flat result list,
        /// filled from its own node recursively, and only then attached to the parent. Example: a
        /// root with one group holding one type yields one entry in DocumentTypeGroups and one in
        /// DocumentTypes.
        /// </summary>
        private void HandleDocContainer(IDocumentTypeGroup _parent, QueuedObject qo, DataImportResult result)
        {
            object childDocumentGroups = qo.Get(DOCTYPEGROUP);

            // A missing key, or one holding anything other than QueuedObjects, counts as no
            // children.
            if (childDocumentGroups is QueuedObjects)
            {
                foreach (QueuedObject item in (childDocumentGroups as QueuedObjects))
                {
                    DocumentTypeGroup _dtg = QueuedObject.GetObject<DocumentTypeGroup>(item);
                    result.DocumentTypeGroups.Add(_dtg);
                    HandleDocContainer(_dtg, item, result);
                    _parent.ChildDocumentGroups.Add(_dtg);

                }
            }

            object childDocumentTypes = qo.Get(CHILDDOCTYPES);

            if (childDocumentTypes is QueuedObjects)
            {
                foreach (QueuedObject item in (childDocumentTypes as QueuedObjects))
                {
                    IDocumentType _docType = QueuedObject.GetObject<IDocumentType>(item);
                    result.DocumentTypes.Add(_docType);
                    HandleDocContainer(_docType, item, result);
                    _parent.ChildDocumentTypes.Add(_docType);
                }
            }
        }
    }
}
