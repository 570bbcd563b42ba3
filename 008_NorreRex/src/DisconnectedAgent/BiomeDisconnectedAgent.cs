/*
 * Queues remote calls to run later instead of calling them directly. Each public operation fills
 * an OfflineBehavior with that operation's callback pair and packs its arguments into a Request
 * addressed to the AppCommAgent endpoint. It persists the Request through the RequestQueueDAO
 * given to the constructor and returns the request's GUID. The DataObject wrapper methods expose
 * that DAO's connection and transaction handling. A caller can therefore open a connection, begin
 * a transaction, pass it to PersistArchive or PersistBlob, and commit or roll back the queued row
 * together with its own work.
 */
using System;
using System.Data;

using NorreRex.Communication.Enums;
using NorreRex.DAOs;
using NorreRex.Database;
using NorreRex.DisconnectedAgent;
using NorreRex.Enums;
using NorreRex.Exceptions;
using NorreRex.Objects;
using NorreRex.RestAgents;

namespace NorreRex.DisconnectedAgent
{
    public class BiomeDisconnectedAgent: NorreRex.DisconnectedAgent.IDisconnectedAgent, global::IDisconnectedQueue, IDisposable
    {
        /// <summary>
        /// Static, so every instance hands out the same lock object through LockObject.
        /// </summary>
        private static object m_lockObject = new object();
        private object LockObject
        {
            get
            {
                return m_lockObject;
            }
        }

        private RequestQueueDAO m_RequestQueue;

        /// <summary>
        /// Internal, so instances are built inside this assembly around the DAO that every queue,
        /// connection and transaction call below goes through.
        /// </summary>
        internal BiomeDisconnectedAgent(RequestQueueDAO _requestQueue)
        {
            this.m_RequestQueue = _requestQueue;
        }

#region DataOjbect Wrapper

        public IDbConnection GetDOConnection()
        {
            return m_RequestQueue.GetDataLayer().GetConnection();
        }


        /// <summary>
        /// Pairs with GetDOConnection; the DAO's data layer closes the connection only if it is
        /// still open.
        /// </summary>
        public void ReleaseDOConnection(IDbConnection _connection)
        {
            m_RequestQueue.GetDataLayer().CloseConnectionIfOpen(_connection);
        }

        /// <summary>
        /// The returned transaction is what PersistArchive and PersistBlob accept so the queued
        /// request joins it; end it with CommitDOTransaction or RollbackDOTransaction.
        /// </summary>
        public IDbTransaction BeginDOTransaction(IDbConnection _connection)
		{
            return m_RequestQueue.BeginTransaction(_connection);
        }

        public void CommitDOTransaction(IDbTransaction _transaction)
		{
            m_RequestQueue.CommitTransaction(_transaction);
        }

        public void RollbackDOTransaction(IDbTransaction _transaction)
        { 
            m_RequestQueue.RollbackTransaction(_transaction);
        }
        #endregion

#region Methods

        public Guid PersistArchive(IDbTransaction _trans, string _path, System.Guid _cacheInstanceId, int _priority)
        {
            // PersistBistBiomeArchiveDefaultBehavior builds a new object, so the callbacks written
            // by the overload touch no shared state.
            return this.PersistArchive(_trans, _path, _cacheInstanceId, _priority, PersistBiomeArchiveDefaultBehavior());
        }

        public Guid PersistArchive(IDbTransaction _trans, string _path, System.Guid _cacheInstanceId, int _priority, OfflineBehavior _behavior)
        {
            // Both callbacks are overwritten here, so callbacks set on a caller's behavior are
            // never used; the names must match the callback method names.
            _behavior.ReturnCallback = new CommandCallback(typeof(BiomeDisconnectedAgentCallback), "OnPersistArchiveReturn");
            _behavior.ExceptionCallback = new CommandCallback(typeof(BiomeDisconnectedAgentCallback), "OnPersistArchiveException");

            // A null or empty path throws before anything is persisted, although the callbacks
            // have already been written onto _behavior.
            if (!string.IsNullOrEmpty(_path))
            {
                // Object GUID and request GUID are both fresh, and the first call parameter is a
                // third fresh GUID, so the returned value is not among the arguments.
                return this.EnqueueRequest(_trans, "PersistArchive", _behavior, Guid.NewGuid(), Guid.NewGuid(), _priority, new object[] { Guid.NewGuid(), _path, _cacheInstanceId });
            }
            else
            { 
                throw new Exception("Null data may not be queued for this call (PersistArchive).");
            }
        }

        
        public static OfflineBehavior PersistBiomeArchiveDefaultBehavior()
        {
            OfflineBehavior returnValue = GetAgentDefaultBehavior();
			returnValue.ReturnCallback = new CommandCallback(typeof(BiomeDisconnectedAgentCallback), "OnPersistArchiveReturn");
			returnValue.ExceptionCallback = new CommandCallback(typeof(BiomeDisconnectedAgentCallback), "OnPersistArchiveException");
            // Unlike GetBlobDefaultBehavior, this default also sets DataAgentType to Both.
            returnValue.DataAgentType = DataAgentType.Both;
			return returnValue;
        }
		public Guid GetBlob(System.Guid _blobGuid, ImageStoreFileType _fileType, int _priority)
        {
            return this.GetBlob( _blobGuid, _fileType, _priority, GetBlobDefaultBehavior());
        }

        public Guid GetBlob(System.Guid _blobGuid, ImageStoreFileType _fileType, int _priority, OfflineBehavior _behavior)
        {
            _behavior.ReturnCallback = new CommandCallback(typeof(BiomeDisconnectedAgentCallback), "OnGetBlobReturn");
            _behavior.ExceptionCallback = new CommandCallback(typeof(BiomeDisconnectedAgentCallback), "OnGetBlobException");
            // There is no transaction overload, so this request is always persisted through the
            // DAO's own Persist, outside any caller transaction; the arguments are the blob GUID,
            // a fresh GUID and the file type.
            return EnqueueRequest("GetBlob",
                _behavior,
                 Guid.NewGuid(), Guid.NewGuid(), _priority,_blobGuid, Guid.NewGuid(), _fileType);
        }

        
        public static OfflineBehavior GetBlobDefaultBehavior()
        {
            OfflineBehavior returnValue = GetAgentDefaultBehavior();
			returnValue.ReturnCallback = new CommandCallback(typeof(BiomeDisconnectedAgentCallback), "OnGetBlobReturn");
			returnValue.ExceptionCallback = new CommandCallback(typeof(BiomeDisconnectedAgentCallback), "OnGetBlobException");
			return returnValue;
        }
		public Guid PersistBlob(IDbTransaction _trans, DBBlob _blob, int _priority)
        {
            // The default's CompleteDBBlobPersistVirtual callbacks are replaced by the
            // OnPersistBlob pair in the overload below; only its other settings, such as
            // DataAgentType.Both, reach the queue.
            return this.PersistBlob( _trans, _blob,_priority, CompleteDBBlobPersistVirtualDefaultBehavior());
        }

        public Guid PersistBlob(IDbTransaction _trans, DBBlob _blob, int _priority, OfflineBehavior _behavior)
        {
            _behavior.ReturnCallback = new CommandCallback(typeof(BiomeDisconnectedAgentCallback), "OnPersistBlobReturn");
            _behavior.ExceptionCallback = new CommandCallback(typeof(BiomeDisconnectedAgentCallback), "OnPersistBlobException");
            // archivedGuid is both the request GUID that is returned and the first call parameter,
            // while the blob's own GUID becomes the request's ObjectGuid.
            Guid archivedGuid = Guid.NewGuid();
            return EnqueueRequest(_trans, "PersistBlob",
                _behavior,
                 _blob.Guid, archivedGuid, _priority,archivedGuid, _blob.Guid, _blob.Name, _blob.FileType, _blob.MIMEType, _blob.CreatedDateTime, _blob.PersistSourceGuid, _blob.PersistSourceTypeId, _blob.Extension, _blob.BlobPath);
        }

        
        public static OfflineBehavior CompleteDBBlobPersistVirtualDefaultBehavior()
        {
            OfflineBehavior returnValue = GetAgentDefaultBehavior();
			returnValue.ReturnCallback = new CommandCallback(typeof(BiomeDisconnectedAgentCallback), "OnCompleteDBBlobPersistVirtualReturn");
			returnValue.ExceptionCallback = new CommandCallback(typeof(BiomeDisconnectedAgentCallback), "OnCompleteDBBlobPersistVirtualException");
			returnValue.DataAgentType = DataAgentType.Both;
			return returnValue;
        }

        public static OfflineBehavior GetAgentDefaultBehavior()
        {
            // A new object on each call, so overloads that overwrite callbacks on a default never
            // change another caller's behavior.
            return new OfflineBehavior()
            {
				MaxRetries = 1,
				Stamps = 1,
				Expiration = null
            };
        }

        private Guid EnqueueRequest(string _methodName, OfflineBehavior _behavior, Guid _objectGuid, Guid _guid, int _priority, params object[] _arguments)
        {
           Request request = CreateRequest(_methodName, _behavior, _objectGuid, _guid,  _priority, _arguments);
            m_RequestQueue.Persist(request);
            return request.Guid;
        }

        private Guid EnqueueRequest(IDbTransaction _trans, string _methodName, OfflineBehavior _behavior, Guid _objectGuid, Guid _guid, int _priority, params object[] _arguments)
        {
           Request request = CreateRequest(_methodName, _behavior, _objectGuid, _guid,  _priority, _arguments);
           // A null transaction falls back to the DAO's plain Persist, the same path as the
           // overload above.
           if(_trans != null)
           {
            m_RequestQueue.Persist(_trans, request);
           } else
           {
               m_RequestQueue.Persist(request);
           }
           return request.Guid;
        }

        /// <summary>
        /// _guid becomes Request.Guid, the value the enqueue methods return, and _objectGuid
        /// becomes ObjectGuid; the target is always the AppCommAgent endpoint and proxy type.
        /// </summary>
        public static Request CreateRequest(string _methodName, OfflineBehavior _behavior, Guid _objectGuid, Guid _guid, int _priority, params object[] _arguments)
        {
            Request request = new Request();
            request.MethodName = _methodName;
            request.Behavior = _behavior;
            request.CallParameters = _arguments;
            request.OnlineProxyType = null;
            request.Endpoint = Endpoint;
            request.Guid = _guid;
            request.ObjectGuid = _objectGuid;
            request.QueuePriority = _priority;
            request.OnlineProxyType = typeof(AppCommAgent);
            return request;
        }

        public static string Endpoint
        {
            get
            {
                return "AppCommAgent";
            }
        }
        public static Type OnlineProxyType
        {
            get
            {
                return typeof(AppCommAgent);
            }
        }

#endregion

#region Destructors / Dispose
        /// <summary>
        /// Only drops the reference to the queue DAO and does not dispose it; any later call that
        /// reaches m_RequestQueue throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            this.m_RequestQueue = null;
        }


#endregion
    }
}
