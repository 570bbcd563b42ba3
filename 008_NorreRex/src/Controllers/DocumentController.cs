/*
 * Gives the document layer its mobile-client services, each reached through
 * MobileCoreController.GetInstance(): position, list values, the current user and party, blob
 * copies, server index lookups and queries over the data cache. OnAction applies status actions to
 * the document and, for save actions that changed something, persists the document through
 * DocInstanceManager typed by its concrete class.
 */
using System;
using System.Collections.Generic;

using NorreRex.Constants;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Interfaces.Actions;
using NorreRex.LocalStorage.Query;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Query;
using NorreRex.RestAgents;

namespace NorreRex.Controllers
{
    public class DocumentController : AbstractDocumentController
    {
        #region - Methods -

        /// <summary>
        /// Gets the postition.
        /// </summary>
        /// <returns>The postition.</returns>
        public override Position GetPosition()
        {
            return MobileCoreController.GetInstance().GetPosition();
        }

        public override  BiomeDictionary<ListValue> GetListValuesByParentAndType( Guid? _parentGuid,  Guid _nListTypeGuid)
        {
            return MobileCoreController.GetInstance().ListManager.GetListValuesByParentAndType(_parentGuid, _nListTypeGuid);
        }

        protected override void OnAction(IAction _action, DocumentProcessResult _result)
        {
            // A status action only copies its status onto the document; no persistence happens
            // here.
            if (_action is StatusAction)
            {
                Document.Status = ((StatusAction)_action).Status;
            }
            else if (_action is SaveAction && _result.SomethingChanged)
            {
                if (Document is Item)
                {
                    MobileCoreController.GetInstance().DocInstanceManager.Persist<Item, ItemType>((Item)Document, (ItemType)DocumentType);
                }
                else if (Document is Inspection)
                {
                    MobileCoreController.GetInstance().DocInstanceManager.Persist<Inspection, InspectionType>((Inspection)Document, (InspectionType)DocumentType);
                }
                else
                {
                    MobileCoreController.GetInstance().DocInstanceManager.Persist<Form, FormType>((Form)Document, (FormType)DocumentType);
                }

                // Cleared after persisting so a later save with no new change does not write
                // again.
                _result.SomethingChanged = false;
            }
        }

        public override BlobPointer CreateBarcode(string _value, QuestionType _questionType)
        {
            return NorreRex.Helpers.BarcodeHelper.CreateBarcode(_value, _questionType);
        }

        public override Guid GetCurrentSystemUserGuid()
        {
            SystemUser sys = MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser;
            if (sys != null)
            {
                return sys.Guid;
            }
            // Guid.Empty when no system user is cached.
            return Guid.Empty;
        }

        #region - Objects -

        public override SystemUser GetCurrentSystemUser()
        {
            return MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser;
        }

        public override Party GetCurrentUserParty()
        {
            return MobileCoreController.GetInstance().MemoryCachedObjects.CurrentParty;
        }

        /// <summary>
        /// Copies the blob.
        /// </summary>
        /// <param name="_source">The _source.</param>
        /// <param name="_deepCopy">If set to <c>true</c> [_deep copy].</param>
        /// <returns></returns>
        public override BlobPointer CopyBlob(BlobPointer _source, bool _deepCopy)
        {
            // Shallow copy: the blob pointer is rebuilt from its queued object and given a new
            // Guid, without copying through BlobManager.
            if (!_deepCopy)
            {
                //don't be a deep copy
                BlobPointer b = QueuedObject.GetObject<BlobPointer>(_source.GetQueuedObject());
                b.Guid = Guid.NewGuid();
                return b;
            }

            BlobPointer newBlob = MobileCoreController.GetInstance().BlobManager.CopyBlob(_source);
            // Marked unpersisted so the copy is handled as a new blob.
            newBlob.HasEverBeenPersisted = false;
            return newBlob;
        }

        #endregion
        #region - Server Index Helpers -

        public override List<QueryResult> GetServerIndexedPropertyLookup(String[] _scans, Guid _lookupDocTypeGuid, Guid _lookupQuestionTypeGuid)
        {
            return MobileCoreController.GetInstance().ServerIndexManager.GetServerIndexedPropertyLookup(_scans, _lookupDocTypeGuid, _lookupQuestionTypeGuid);
        }

        #endregion

        public override Handlers.BONHandler GetBONHandler()
        {
            // Builds a new handler on each call, over local client data, with retrieved documents
            // cached.
            return new Handlers.BONHandler(new LocalClientDataProvider(MobileCoreController.GetInstance())) { CacheRetrievedDocs = true };
        }

        #region - Retrival Helpers -

        public override IDocument GetDocumentByChildAndType( Guid _childGuid,  Guid _typeGuid)
        {
            return MobileCoreController.GetInstance().DocInstanceManager.GetDocumentByChildAndType(_childGuid, _typeGuid);
        }

        public override BiomeDictionary<ListValue> GetListValueByValueText( Guid _listTypeGuid, String _valueText)
        {
            // Arguments are passed to ListManager in the reverse order: value text first, then
            // list type.
            return MobileCoreController.GetInstance().ListManager.GetListValuesByValue(_valueText, _listTypeGuid);
        }

        public override ListValue GetListValueByGuid(Guid _listValueGuid)
        {
            ListManager lookup = MobileCoreController.GetInstance().ListManager;
            // Returns null when the list manager is not available.
            if (lookup != null)
            {
                return lookup.GetListValueByGuid(_listValueGuid);
            }
            return null;
        }

        #endregion

        protected override void OnActionException(IAction _action, Exception _ex)
        {
            // Rethrows so action failures reach the caller; `throw _ex` restarts the stack trace
            // at this line.
            throw _ex;
        }

        /// <summary>
        /// Runs the query.
        /// </summary>
        /// <param name="_query">The _query.</param>
        /// <returns></returns>
        protected override List<QueryResult> RunQuery(NorreRex.Objects.Query _query)
        {
            // Each call builds a new runner over the data cache manager and returns its results.
            return new FilterSortQueryRunner(MobileCoreController.GetInstance().DataCacheManager, _query, 1000).Run();
        }

        #endregion
    }
}
