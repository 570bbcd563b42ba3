#region

using System;

using NorreRex.Controllers;
using NorreRex.DisconnectedAgent;
using NorreRex.Interfaces;
using NorreRex.LocalStorage.Managers;
using NorreRex.Managers.EventArguments;

using Data = System.Data;

#endregion

namespace NorreRex.Managers
{
    /// <summary>
    /// The base abstract class of every manager class, each of
    /// which handles a specific type of object (ie dispatch,
    /// job, unit? or even things not available over web
    /// service handled thru device-specific managers)
    /// </summary>
    public abstract class AbstractDesktopManager : IDisposable
    {

        #region .: EVENT :.

        /// <summary>
        /// Static, so every manager instance raises the same event and a subscriber hears saves
        /// from all managers. Handlers stay attached until removed, which keeps the subscriber
        /// alive.
        /// </summary>
        public static event ObjectedPersistedEventHandler ObjectPersisted;
        public delegate void ObjectedPersistedEventHandler(object _sender, ObjectPersistedEventArgs _e);


        #endregion

        #region .: PROPERTIES :.

        /// <summary>
        /// Null once Dispose has run, because Dispose clears the controller reference.
        /// </summary>
        internal BiomeDisconnectedAgent Agent
        {
            get
            {
                if (MobileCoreController != null)
                {
                    return (MobileCoreController.DisconnectedAgent);
                }
                return (null);
            }
        }


        /// <summary>
        /// The DataCacheManager allows managers access to the local DB.
        /// </summary>
        protected DataCacheManager DataCacheManager { get; private set; }

        /// <summary>
        /// All manager classes are instantiated with a reference
        /// back to the controller, so that they have access
        /// to global resources like other managers.
        /// </summary>
        protected MobileCoreController MobileCoreController { get; private set; }

        #endregion

        #region .: CONSTRUCTOR :.

        protected AbstractDesktopManager(MobileCoreController _mobileCoreController)
        {
            MobileCoreController = _mobileCoreController;
            // The controller must not be null here; passing null throws before any field is set.
            DataCacheManager = _mobileCoreController.DataCacheManager;
        }

        #endregion

        #region .: PUBLIC VIRTUAL METHODS :.



        /// <summary>
        /// Overload that raises the Persisted Event with the transaction used
        /// </summary>
        public void OnObjectPersisted(IBiomeObject _abstractObject, Data.IDbTransaction _transaction)
        {
            // The null check and the Invoke read the event twice, so a handler removed on another
            // thread in between can make Invoke throw.
            if (ObjectPersisted != null)
            {
                // Handlers run synchronously on the saving thread with the open transaction, so
                // they can read within it before commit.
                ObjectPersisted.Invoke(this,
                                       new ObjectPersistedEventArgs(_abstractObject,
                                                                    _transaction));
            }
        }

        /// <summary>
        /// Core call to raise the Persisted Event
        /// </summary>
        /// <param name="_abstractObject">persisted object</param>
        public void OnObjectPersisted(IBiomeObject _abstractObject)
        {
            if (ObjectPersisted != null)
            {
                ObjectPersisted.Invoke(this,
                                       new ObjectPersistedEventArgs(_abstractObject));
            }
        }


        /// <summary>
        /// Closes all the areas where the manager uses a resource
        /// that should be disposed
        /// </summary>
        public virtual void Dispose()
        {
            // Only the references are dropped; the shared cache manager and controller are not
            // disposed, since other managers still use them.
            DataCacheManager = null;
            MobileCoreController = null;
        }

        #endregion

        #region .: PUBLIC VIRTUAL DATA TRANSACTION METHODS :.

        /// <summary>
        /// Offers the ability to run a DB transaction thru the Manager API, or manage your own (delete), through the Manager API
        /// </summary>
        public virtual Data.IDbTransaction BeginTransaction(Data.IDbConnection _connection)
        {
            // Fails with a null reference once Dispose has cleared DataCacheManager.
            return (DataCacheManager.BeginDOTransaction(_connection));
        }

        /// <summary>
        /// Offers the ability to commit a DB transaction thru the Manager API, or manage your own (delete), through the Manager API
        /// </summary>
        public virtual void CommitTransaction(Data.IDbTransaction _transaction)
        {
            DataCacheManager.CommitDOTransaction(_transaction);
        }

        /// <summary>
        /// Offers the ability to rollback a DB transaction thru the Manager API, or manage your own (delete), through the Manager API
        /// </summary>
        public virtual void RollBackTransaction(Data.IDbTransaction _transaction)
        {
            DataCacheManager.RollbackDOTransaction(_transaction);
        }

        #endregion


    }
}
