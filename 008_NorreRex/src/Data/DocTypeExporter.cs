/*
 * Writes a document type, and optionally its child document types, to an XML file as one
 * queued-object tree. The blob pointers and list values the tree refers to are stored with it, and
 * when media is included the image files are copied beside it. CollectBlobsAndListTypes and
 * ProcessDocTypeGroup call each other: the first gathers blob pointers and list values for one
 * document type, then hands it to the second, which nests child groups and child types under its
 * node. The two dictionaries passed down are shared across the whole recursion.
 */
using System;
using System.IO;
using System.ComponentModel;

using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;

using System.Collections.Generic;
using System.Linq;

namespace NorreRex.Data
{

    /*
     * DocTypeExporter Class
     * ====================================================================================================
     * Exports a DocumentType directory struction and saves to a specified file location
     * ====================================================================================================
     */

    public class DocTypeExporter : DataTranslator
    {
        // Private Members
        // ====================================================================================================
        private IClientDataProvider m_dataProvider;
        private IDocumentType m_documentType;
        private bool m_includeMedia;
        private bool m_overwriteMedia;
        private Guid m_clientGuid;
        /// <summary>
        /// When false, child document types are left out, though child groups are still walked.
        /// </summary>
        private bool m_exportChildren;
        private string m_fileLocation;
        private string m_folderLocation { get { return Path.GetDirectoryName(m_fileLocation); } }

        // Constructors
        // ====================================================================================================
        public DocTypeExporter(IClientDataProvider _dataProvider, Guid _clientGuid, IDocumentType _documentType, string _fileLocation, bool _includeMedia, bool _overwriteMedia, bool _exportChildren)
            : base()
        {
            m_dataProvider = _dataProvider;
            m_documentType = _documentType;
            m_clientGuid = _clientGuid;
            m_fileLocation = _fileLocation;
            m_includeMedia = _includeMedia;
            m_overwriteMedia = _overwriteMedia;
            m_exportChildren = _exportChildren;
        }

        // Public Methods
        // ====================================================================================================
        public bool Export()
        {
            // Variables
            BiomeDictionary<BlobPointer> _allBlobPointers = new BiomeDictionary<BlobPointer>();
            // Maps a list type guid to that list type plus the list values its default answers
            // use.
            Dictionary<Guid, ListTypeExport> _allListValues = new Dictionary<Guid, ListTypeExport>();

            // Push pin blob pointers of the top document type are added up front; those of child
            // types are not added here.
            _allBlobPointers.AddRange(m_documentType.PushPinBlobPointers.Values);

            FileSystem.BuildFolderIfMissing(m_fileLocation);

            QueuedObject _qo = CollectBlobsAndListTypes(m_documentType, _allBlobPointers, _allListValues);

            // Export Blob Logic Blobs are exported before xml is serialized
            if (m_includeMedia)
            {
                // Running this first means the IncrementalSavePath set on each media reference is
                // already on the pointers when they are added to the queued object below.
                BlobPointerExporter _bpe = new BlobPointerExporter(m_dataProvider, m_fileLocation, m_overwriteMedia);
                _bpe.Progress += new ProgressChangedEventHandler(HandleProgressEvent);
                _bpe.Warning += new EventHandler<Objects.EventArguments.StringMessageEventArgs>(HandleWarningEvent);
                _bpe.Error += new EventHandler<Objects.EventArguments.StringMessageEventArgs>(HandleErrorEvent);

                foreach (var item in _allBlobPointers)
                {
                    // The result of each blob export is ignored; a failing blob shows up only
                    // through the forwarded Error event.
                    _bpe.Export(item.Value);
                }
            }

            if (File.Exists(m_fileLocation))
            {
                // The old file is deleted because FileMode.OpenOrCreate doesn't truncate, so
                // shorter XML written over a longer file would leave stale bytes at its end.
                File.Delete(m_fileLocation);
            }

            using (FileStream _fs = new FileStream(m_fileLocation, FileMode.OpenOrCreate))
            {
                using (StreamWriter sw = new StreamWriter(_fs))
                {
                    // These three entries go onto the root only now, after the tree and both
                    // dictionaries are complete.
                    _qo.Add(CLIENTGUID, m_clientGuid);
                    _qo.AddDictionary<Guid, ListTypeExport>(LISTVALUELOOKUP, _allListValues);
                    _qo.AddDictionary<BlobPointer>(BLOBPOINTERS, _allBlobPointers);

                    string xmlSerializedItem = XmlSerializationHelper.SerializeObject<QueuedObject>(_qo, true, false);
                    sw.Write(xmlSerializedItem);
                }
            }

            // Returns true whenever it gets here; exceptions from I/O or serialization reach the
            // caller instead of going through OnError.
            return true;
        }

        // Private Methods
        // ====================================================================================================

        private QueuedObject CollectBlobsAndListTypes(IDocumentType _docType, BiomeDictionary<BlobPointer> blobPointers, Dictionary<Guid, ListTypeExport> listValues)
        {
            // Blob pointers are gathered by walking the document type's queued object with
            // CollectBlobPointers as the callback.
            foreach (var item in _docType.AllQuestionTypes)
            {
                QueuedObjectHelper.Traverse(_docType.GetQueuedObject(), CollectBlobPointers, blobPointers);
                // Only question types with a list type guid contribute list values.
                if (!GuidHelper.IsNullOrEmpty(item.Value.ListTypeGuid))
                {
                    Guid _listGuid = (Guid)item.Value.ListTypeGuid;
                    ListType _list = m_dataProvider.GetListType(_listGuid);
                    if (item.Value.DefaultAnswers.Any())
                    {

                        foreach (var answer in item.Value.DefaultAnswers)
                        {
                            // Default answers that aren't ListValue objects are skipped, and the
                            // ListTypeExport entry is created lazily, so a list type with no list
                            // value defaults never enters the lookup.
                            if (answer.Value is ListValue)
                            {
                                ListValue _listValue = answer.Value as ListValue;
                                if (!listValues.ContainsKey(_listGuid))
                                {
                                    listValues.Add(_listGuid, new ListTypeExport(_list));
                                }
                                // A list value used by several questions is stored once per list
                                // type, keyed by its guid.
                                if (!listValues[_listGuid].ListValues.ContainsKey(_listValue.Guid))
                                {
                                    listValues[_listGuid].ListValues.Add(_listValue.Guid, _listValue);
                                }
                            }
                        }
                    }
                }
            }
            // A document type is also an IDocumentTypeGroup, so its child groups and child types
            // are nested by ProcessDocTypeGroup.
            return ProcessDocTypeGroup(_docType, blobPointers, listValues);
        }

        /// <summary>
        /// Static callback for QueuedObjectHelper.Traverse. The parameter must be the
        /// BiomeDictionary&lt;BlobPointer&gt; being filled, and only nodes whose type name matches
        /// BlobPointer's portable name are turned into objects.
        /// </summary>
        public static void CollectBlobPointers(QueuedObject _qObj, object _param, string propertyName)
        {
            BiomeDictionary<BlobPointer> _blobPointers = _param as BiomeDictionary<BlobPointer>;

            if (_qObj.QueuedObjectTypeName == TypeHelper.GetPortableTypeName(typeof(BlobPointer)))
            {
                BlobPointer _bp = QueuedObject.GetObject<BlobPointer>(_qObj);

                if (_bp != null)
                {
                    _blobPointers.Add(_bp);
                }
            }
        }

        private QueuedObject ProcessDocTypeGroup(IDocumentTypeGroup dtg, BiomeDictionary<BlobPointer> blobPointers, Dictionary<Guid, ListTypeExport> listValues)
        {
            QueuedObjects _groups = new QueuedObjects();

            foreach (var _childGroup in dtg.ChildDocumentGroups)
            {
                // Child groups are recursed into regardless of m_exportChildren.
                _groups.Add(ProcessDocTypeGroup(_childGroup.Value, blobPointers, listValues));
            }

            QueuedObjects _docTypes = new QueuedObjects();
            if (m_exportChildren)
            {
                foreach (var _childType in dtg.ChildDocumentTypes)
                {
                    // Each child type goes back through CollectBlobsAndListTypes, so its blobs and
                    // list values land in the same shared dictionaries.
                    _docTypes.Add(this.CollectBlobsAndListTypes(_childType.Value, blobPointers, listValues));
                }
            }

            QueuedObject _qo = dtg.GetQueuedObject();

            // Empty collections are left out of the node; the importer treats a missing key the
            // same as no children.
            if (_groups.Count > 0)
            {
                _qo.Add(DOCTYPEGROUP, _groups);
            }

            if (_docTypes.Count > 0)
            {
                _qo.Add(CHILDDOCTYPES, _docTypes);
            }

            return _qo;
        }
    }
}
