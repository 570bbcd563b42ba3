using System;
using System.Linq;
using NorreRex.DisconnectedAgent;
using NorreRex.Enums;
using System.Data;
using NorreRex.DAOs;

namespace NorreRex.LocalStorage.DisconnectedAgent
{
    /// <summary>
    /// The blob request disconnected agent. </summary>
    /// <remarks>
    /// Queues requests from business objects and creates the requests so that they can be performed when online,
    /// handles the results and any exceptions, retries and status updates on the requests.
    /// </remarks>
    /// <example>
    /// Construct a DisconnectedAgent provide it with an AbstractConnectionManager for the persistence of queued requests.
    /// </example>
    public class BlobRequestDisconnectedAgent : IDisconnectedAgent, IDisposable
    {
        RequestQueueDAO m_RequestQueueDAO;
        public bool IsObjectRequestedButUndispatched(Guid _objectGuid)
        {
            return m_RequestQueueDAO.IsObjectRequestedButUndispatched(_objectGuid);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BlobRequestDisconnectedAgent"/> class.
        /// </summary>
        public BlobRequestDisconnectedAgent(RequestQueueDAO _requestQueue)
        {
            m_RequestQueueDAO = _requestQueue;
        }

        /// <include file='Document.xml' path='Documentation/Member[@name="M:ZalveLor.ImageStore.DisconnectedAgent.BlobRequestDisconnectedAgent.GetBlob``2(System.Data.IDbTransaction,System.Guid,ZalveLor.ImageStore.Enums.ImageStoreFileType,System.Int32,System.Boolean,System.Boolean)"]/GetBlob[@name="GetBlob"]/*'/>
        public Guid GetBlob(IDbTransaction _transaction, Guid _blobGuid, ImageStoreFileType _fileType, int _priority, bool _autoDownload, bool _bCacheData)
        {
            return GetBlob(_transaction, _blobGuid, _fileType, _priority, _autoDownload, _bCacheData, GetBlobDefaultBehavior());
        }

        /// <include file='Document.xml' path='Documentation/Member[@name="M:ZalveLor.ImageStore.DisconnectedAgent.BlobRequestDisconnectedAgent.GetBlob``2(System.Data.IDbTransaction,System.Guid,ZalveLor.ImageStore.Enums.ImageStoreFileType,System.Int32,System.Boolean,System.Boolean,ZalveLor.Communication.DisconnectedAgent.OfflineBehavior)"]/GetBlob[@name="GetBlobOfflineBehavior"]/*'/>
        public Guid GetBlob(IDbTransaction _transaction,
            Guid _blobGuid,
            ImageStoreFileType _fileType, 
            int _priority, 
            bool _autoDownload, 
            bool _bCacheData,
            OfflineBehavior _behavior)
        {
            // callbacks
            _behavior.ReturnCallback = new CommandCallback(typeof(BlobRequestDisconnectedAgentCallback), "OnGetBlobReturn");
            // The callbacks are set on the supplied behavior even if it already has its own, so
            // every blob request is always answered by BlobRequestDisconnectedAgentCallback.
            _behavior.ExceptionCallback = new CommandCallback(typeof(BlobRequestDisconnectedAgentCallback), "OnGetBlobException");

            // When caching is off, the Tag already on the behavior is left unchanged.
            if (_bCacheData) { _behavior.Tag = "CacheDataBlob"; }

            // this is a new request so generate a new guid for it
            Guid objectGuid = Guid.NewGuid();

            // The blob guid is used as the request's object guid, so
            // IsObjectRequestedButUndispatched can be called with the blob guid. The order of the
            // trailing arguments (blob guid, request guid, file type, auto download) must match
            // the casts on _parameters[0..3] in OnGetBlobReturn.
            return EnqueueRequest(_transaction,
                            "GetBlob",
                            _behavior,
                            _blobGuid,
                            objectGuid,
                            _priority,
                            _blobGuid,
                            objectGuid,
                            _fileType,
                            _autoDownload);
        }

        /// <summary>
        /// Used to support legacy clients that are defining thier own OfflineBehavior
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// Creates an OfflineBehavior with default values using the GetAgentDefaultBehavior method
        /// and sets the blob callbacks on it.
        /// </remarks>
        public static OfflineBehavior GetBlobDefaultBehavior()
        {
            // Builds on the agent default settings of one retry and one stamp, then adds the blob
            // callbacks.
            OfflineBehavior behavior = GetAgentDefaultBehavior();

            //callbacks
            behavior.ReturnCallback = new CommandCallback(typeof(BlobRequestDisconnectedAgentCallback), "OnGetBlobReturn");
            behavior.ExceptionCallback = new CommandCallback(typeof(BlobRequestDisconnectedAgentCallback), "OnGetBlobException");

            return behavior;
        }

        /// <summary>
        /// Gets the agent default behavior.
        /// Used to reduce throughput and prevent a backlog of old requests from going through.
        /// Only allows one retry. 
        /// Expires the request immediately if there is only one "stamp" remaining.
        /// A stamp is a check of the request queue for eligeble requests to dispatch
        /// </summary>
        /// <returns></returns>
        /// <remarks>This method is used in place of behavior attribute inspections.
        /// Removed behavior attribute to prevent the win agent from trying to interrogate
        /// all types in the app domain</remarks>
        public static OfflineBehavior GetAgentDefaultBehavior()
        {
            OfflineBehavior behavior = new OfflineBehavior();

            behavior.MaxRetries = 1;
            // With one stamp left the request expires straight away, so an old backlog is not
            // dispatched later.
            behavior.Stamps = 1;
            // No fixed expiration time is set; expiry is governed only by the stamps.
            behavior.Expiration = null;

            return behavior;
        }
        /// <summary>
        /// The returned guid is the request's own guid (_guid), not the object guid.
        /// </summary>
        private Guid EnqueueRequest(IDbTransaction _transaction, string _methodName, OfflineBehavior _behavior, Guid _objectGuid, Guid _guid, int _priority, params object[] _arguments)
        {
           Request request = CreateRequest(_methodName, _behavior, _objectGuid,_guid, _priority, _arguments);
            // Persisting under the caller's transaction means the request is only queued if that
            // transaction commits.
            m_RequestQueueDAO.Persist(_transaction, request);
            return request.Guid;
        }

        /// <summary>
        /// Provides a Request object, after serializing passed in arguement, creating the method to call and loading the schedule and behavior attributes.
        /// </summary>
        /// <param name="_arguments">The arguments.</param>
        /// <param name="_methodName">Name of the method.</param>
        /// <param name="_behavior">The behavior.</param>
        /// <returns></returns>
        public static Request CreateRequest(string _methodName, OfflineBehavior _behavior, Guid _objectGuid, Guid _guid, int _priority, params object[] _arguments)
        {
            Request request = new Request();
            request.MethodName = _methodName;
            request.Behavior = _behavior;
            request.CallParameters = _arguments;
            // The proxy type and endpoint are fixed by this class for every request it creates.
            request.OnlineProxyType = OnlineProxyType;
            request.Endpoint = Endpoint;
            request.Guid = _guid;
            request.ObjectGuid = _objectGuid;
            request.QueuePriority = _priority;
            return request;
        }


        /// <summary>
        /// Gets the endpoint for the BlobRequestDisconnectAgent.
        /// </summary>
        /// <value>The endpoint.</value>
        public static string Endpoint
        {
            get { return "AppComAgent"; }
        }

        /// <summary>
        /// Gets the type of the online proxy used for the worker methods.
        /// </summary>
        /// <value>The type of the online proxy.</value>
        public static Type OnlineProxyType
        {
            get { return typeof(NorreRex.RestAgents.AppCommAgent); }
        }
        /// <summary>
        /// Disposes resources.
        /// </summary>
        public void Dispose()
        {
            // The agent owns the DAO it was given and disposes it, so the caller must not use that
            // DAO afterwards. A second Dispose call throws, because the field is null by then.
            m_RequestQueueDAO.Dispose();
            m_RequestQueueDAO = null;
        }
    }
}
