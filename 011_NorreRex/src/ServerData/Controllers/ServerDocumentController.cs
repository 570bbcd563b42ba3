using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using NorreRex.Controllers;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Handlers;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Interfaces.Actions;
using NorreRex.Objects;
using NorreRex.ServerData.Enums;
using NorreRex.ServerData.Objects;
using NorreRex.ServerMedia.Managers;
using NorreRex.Subscribing;

namespace NorreRex.ServerData.Controllers {
    /// <summary>
    /// Server-side controller that answers document lookups straight from the client data provider
    /// rather than from any user session.
    /// </summary>
    public class ServerDocumentController : AbstractDocumentController
    {
        private readonly Guid m_ClientGuid;
        private readonly Guid m_SystemUserGuid;
        private readonly IClientDataProvider m_clientDataProvider;
        private readonly BlobManager m_blobManager;

        /// <summary>
        /// Copied onto every BONHandler at the moment GetBONHandler creates it; changing it later
        /// does not affect handlers already handed out.
        /// </summary>
        public bool CacheRetrievedData { get; set; }

        /// <summary>
        /// Creates the Document Controller
        /// </summary>
        /// <param name="_clientGuid"></param>
        /// <param name="_systemUserGuid"></param>
        /// <param name="_clientDataProvider">Interface to access the primary Sellaren database.</param>
        public ServerDocumentController(Guid _clientGuid, Guid _systemUserGuid, IClientDataProvider _clientDataProvider)
        {
            // The blob manager stays null when this constructor is used directly, so only the
            // four-argument constructor supplies one.
            m_ClientGuid = _clientGuid;
            m_SystemUserGuid = _systemUserGuid;
            m_clientDataProvider = _clientDataProvider;
        }

        /// <summary>
        /// Creates the Document Controller
        /// </summary>
        /// <param name="_clientGuid"></param>
        /// <param name="_systemUserGuid"></param>
        /// <param name="_clientDataProvider">Interface to access the primary Sellaren database.</param>
        /// <param name="_blobManager">Media manager for getting documents</param>
        public ServerDocumentController(Guid _clientGuid, Guid _systemUserGuid, IClientDataProvider _clientDataProvider, BlobManager _blobManager)
            : this(_clientGuid, _systemUserGuid, _clientDataProvider)
        {
            m_blobManager = _blobManager;
        }

        /// <summary>
        /// Gets the position for the server.  Server always has null position.
        /// </summary>
        /// <returns></returns>
        public override Position GetPosition()
        {
            return null;
        }

        /// <summary>
        /// Return the ListValue associated with the _valueText and the _listTypeName.
        /// </summary>
        /// <param name="_listTypeGuid"></param>
        /// <param name="_valueText"></param>
        /// <returns></returns>
        public override BiomeDictionary<ListValue> GetListValueByValueText(Guid _listTypeGuid, string _valueText)
        {
            return m_clientDataProvider.GetListValuesByValue(_listTypeGuid, _valueText);
        }

        /// <summary>
        /// Get an intilaized BONHandle to use.
        /// </summary>
        /// <returns></returns>
        public override BONHandler GetBONHandler()
        {
            // A new handler is built on every call, so handlers share no state except the provider
            // and the cache flag.
            BONHandler m_BONHandle = new BONHandler(m_clientDataProvider);
            m_BONHandle.CacheRetrievedDocs = this.CacheRetrievedData;
            return m_BONHandle;
        }

        public override BlobPointer CreateBarcode(string _value, QuestionType _questionType)
        {
            ZXing.Common.EncodingOptions options;

            // The question type decides the format and the size, whitespace and text options
            // below, so one question type always yields the same kind of image.
            ZXing.BarcodeFormat bf = BarcodeHelper.GetBarcodeFormat(_questionType);
            if (bf == ZXing.BarcodeFormat.DATA_MATRIX)
            {
                // Data Matrix needs its own options type to carry the shape hint; FORCE_SQUARE
                // keeps the symbol square rather than rectangular.
                options = new ZXing.Datamatrix.DatamatrixEncodingOptions();
                options.Hints.Add(ZXing.EncodeHintType.DATA_MATRIX_SHAPE, ZXing.Datamatrix.Encoder.SymbolShapeHint.FORCE_SQUARE);
            }
            else
            {
                options = new ZXing.Common.EncodingOptions();
            }
            options.Height = BarcodeHelper.GetHeight(_questionType);
            options.Width = BarcodeHelper.GetWidth(_questionType);
            options.PureBarcode = BarcodeHelper.GetPureBarcode(_questionType);
            // Margin is fixed at 10 for every format, whatever size BarcodeHelper returns.
            options.Margin = 10;

            ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter()
            {
                Format = bf,
                Options = options
            };

            // Write throws if the value cannot be encoded in the chosen format, for example text
            // that is too long or has the wrong characters, and then no file is written.
            using (Bitmap tempImg = writer.Write(_value))
            {
                BlobPointer newBlobPointer = new BlobPointer(MIMETypes.PNG);
                newBlobPointer.Description = _value;
                // A new GUID as the file name keeps concurrent barcode renders from overwriting
                // each other's temp files.
                String filename = Path.Combine(FileSystem.GetTempPath(), Guid.NewGuid().ToString());
                // Saving a copy rather than the writer's bitmap means the file is written from a
                // separate Bitmap; both are disposed by the using blocks.
                using (Bitmap savedImage = new Bitmap(tempImg))
                {
                    // Save with no format argument uses the bitmap's own raw format, which for a
                    // freshly created Bitmap is PNG, matching the pointer's MIME type.
                    savedImage.Save(filename);
                }
                return newBlobPointer;
            }
        }
        
        /// <summary>
        /// Creates a DBBlob from the given file data.
        /// </summary>
        /// <param name="_docGuid"></param>
        /// <param name="_filename"></param>
        /// <param name="_imageType"></param>
        /// <param name="_bytes"></param>
        protected NorreRex.Objects.DBBlob GetDBBlob(Guid _docGuid, String _filename, ImageStoreFileType _imageType, byte[] _bytes)
        {
            DBBlob newBlob = new DBBlob(_filename, _imageType, _bytes);
            return newBlob;
        }
        
        /// <summary>
        /// The system user the server acts as.
        /// </summary>
        /// <returns></returns>
        public override Guid GetCurrentSystemUserGuid()
        {
            return m_SystemUserGuid;
        }

        public override SystemUser GetCurrentSystemUser()
        {
            return m_clientDataProvider.GetSystemUser(m_SystemUserGuid);
        }

        public override Party GetCurrentUserParty()
        {
            return m_clientDataProvider.GetCurrentParty();
        }

        /// <summary>
        /// The nearest document of the type among the child and its parents.
        /// </summary>
        public override IDocument GetDocumentByChildAndType(Guid _childGuid, Guid _typeGuid)
        {
            AbstractDocument document = m_clientDataProvider.GetDocument(_childGuid) as AbstractDocument;
            while (document != null && document.TypeGuid != _typeGuid)
            {
                document = document.ParentObjectGuid.HasValue ? m_clientDataProvider.GetDocument(document.ParentObjectGuid.Value) as AbstractDocument : null;
            }
            return document;
        }

        public override BiomeDictionary<ListValue> GetListValuesByParentAndType(Guid? _parentGuid, Guid _nListTypeGuid)
        {
            BiomeDictionary<ListValue> result = new BiomeDictionary<ListValue>();
            BiomeDictionary<ListValue> all = m_clientDataProvider.GetAllListValues(_nListTypeGuid);
            if (all != null)
            {
                foreach (ListValue listValue in all.Values)
                {
                    if (listValue.ParentObjectGuid == _parentGuid)
                        result.Add(listValue);
                }
            }
            return result;
        }

        /// <summary>
        /// The server has no property index; like RunQuery it returns no results.
        /// </summary>
        public override List<QueryResult> GetServerIndexedPropertyLookup(string[] _scans, Guid _lookupDocTypeGuid, Guid _lookupQuestionTypeGuid)
        {
            return new List<QueryResult>();
        }

        /// <summary>
        /// A copy of the pointer under a new Guid. A deep copy also stores copies of the blob's
        /// original and drawing records under that Guid, pointing at the same stored media.
        /// </summary>
        public override BlobPointer CopyBlob(BlobPointer _source, bool _deepCopy)
        {
            BlobPointer copy = QueuedObject.GetObject<BlobPointer>(_source.GetQueuedObject());
            copy.Guid = Guid.NewGuid();
            if (_deepCopy)
            {
                copy.HasEverBeenPersisted = false;
                if (m_blobManager != null)
                {
                    foreach (ImageStoreFileType fileType in new[] { ImageStoreFileType.Original, ImageStoreFileType.Drawing })
                    {
                        DBBlob blob = m_blobManager.GetBlob(m_ClientGuid, _source.Guid, fileType);
                        if (blob != null)
                        {
                            blob.Guid = copy.Guid;
                            m_blobManager.PersistDBBlob(blob);
                        }
                    }
                }
            }
            return copy;
        }

        /// <summary>
        /// This is the call needed to get the List Value object using the guid.
        /// </summary>
        /// <param name="_listValueGuid"></param>
        /// <returns></returns>
        public override ListValue GetListValueByGuid(Guid _listValueGuid)
        {
            return m_clientDataProvider.GetListValue(_listValueGuid);
        }
        
        /// <summary>
        /// Successful actions need no follow-up on the server.
        /// </summary>
        protected override void OnAction(IAction _action, DocumentProcessResult _result)
        {
        }

        protected override void OnActionException(IAction _action, Exception _ex)
        {
            // Any action failure is sent back to the caller instead of being logged and swallowed.
            throw _ex;
        }

        /// <summary>
        /// Runs a query. The server returns no results.
        /// </summary>
        /// <param name="_query"></param>
        /// <returns></returns>
        protected override List<QueryResult> RunQuery(NorreRex.Objects.Query _query)
        {
            // Always empty, so query-driven logic run on the server finds no matches.
            return new List<QueryResult>();
        }
    }
}
