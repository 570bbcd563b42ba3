/*
 * Wraps an IronTrackingDAO and passes each iron tracking call straight through to it: persisting,
 * several kinds of delete, fetching the next complete site, listing iron by site, crew or shop
 * receipt, and site and rig-up updates. Every operation comes in a pair: the overload without a
 * transaction sends null as the transaction, and the other hands the caller's transaction to the
 * DAO unchanged. The connection and transaction helpers let a caller group several of these calls.
 * Get a connection, begin a transaction on it, pass that transaction to the overloads, commit or
 * roll back, then release the connection.
 */
namespace NorreRex.Reporting.Managers
{
    using System;
    using System.Collections.Generic;
    using Objects;
    using DAOs;
    using System.Data;
    using System.Linq;
    using Exceptions;
    using NorreRex.Interfaces;
    using NorreRex.Database.Configuration;
    using Workers;
    using Factories;
    using NorreRex.Objects.InputMethods;
    using NorreRex.Objects.InputMethods.Workflow;
    using NorreRex.Database;
    
    
    /// <summary>
    /// Construction needs the database config twice: the base manager receives it, and its DBType
    /// also picks the connection manager the DAO uses.
    /// </summary>
    public class IronTrackingManager : NorreRex.Objects.AbstractManager
    {
        /// <summary>
        /// Static, so this one lock instance is shared by every IronTrackingManager in the process,
        /// not just by a single manager.
        /// </summary>
        private static object m_lockObject = new object();

        private object LockObject { get { return m_lockObject; } }
        /// <summary>
        /// Chosen once in the constructor from the config's DBType and shared with the DAO; it is
        /// not replaced afterwards.
        /// </summary>
        private AbstractConnectionManager m_connectionManager;
        
        /// <summary>
        /// Protected, so subclasses reach the same DAO instance that every method here forwards to.
        /// </summary>
        protected IronTrackingDAO m_ironDAO;
        
        
        public IronTrackingManager( DatabaseConfig _dbConfig) : base(_dbConfig)
        {
            // The integer DBType is cast to DataLayerTypes, so the config's number must match a
            // member of that enum for the factory to pick the right connection manager.
            this.m_connectionManager = DBFactory.GetConnectionManager((DataLayerTypes)_dbConfig.DBType);
            m_ironDAO = new IronTrackingDAO(this.m_connectionManager, _dbConfig);
        }


        /// <summary>
        /// Calls the DAO directly with a null transaction rather than going through the
        /// transactional overload; the effect is the same.
        /// </summary>
        public void Persist(IronTracking _tracking)
        {
            m_ironDAO.Persist(null, _tracking);
        }

        public void Persist(IDbTransaction _trans, IronTracking _tracking)
        {
            m_ironDAO.Persist(_trans, _tracking);
        }

        public void Delete(IronTracking _tracking)
        {
            // A null transaction here leaves the DAO to run the delete outside any caller-managed
            // transaction.
            Delete(null, _tracking);
        }

        public void Delete(IDbTransaction _transaction, IronTracking _tracking)
        {
            m_ironDAO.Delete(_transaction, _tracking);
        }

        public void DeleteIron(IronTracking _tracking)
        {
            m_ironDAO.DeleteIron(null, _tracking);
        }

        public void DeleteIron(IDbTransaction _transaction, IronTracking _tracking)
        {
            m_ironDAO.DeleteIron(_transaction, _tracking);
        }

        public void DeleteSite(IronTracking _tracking)
        {
            DeleteSite(null, _tracking);
        }

        public void DeleteSite(IDbTransaction _transaction, IronTracking _tracking)
        {
            m_ironDAO.DeleteSite(_transaction, _tracking);
        }

        public void DeleteByDocument(IronTracking _tracking)
        {
            DeleteByDocument(null, _tracking);
        }

        public void DeleteByDocument(IDbTransaction _transaction, IronTracking _tracking)
        {
            m_ironDAO.DeleteByDocument(_transaction, _tracking);
        }

        public IronTracking GetNextCompleteSite()
        {
            return GetNextCompleteSite(null);
        }

        public IronTracking GetNextCompleteSite(IDbTransaction _transaction)
        {
            // Whatever the DAO returns is passed back as is, including no site when none
            // qualifies.
            IronTracking trackedSite = m_ironDAO.GetNextCompleteSite(_transaction);
            return trackedSite;
        }

        public List<IronTracking> GetIronBySite(Guid _keysetGuid, Guid _siteGuid)
        {
            return GetIronBySite(null, _keysetGuid, _siteGuid);
        }

        public List<IronTracking> GetIronBySite(IDbTransaction _transaction, Guid _keysetGuid, Guid _siteGuid)
        {
            return m_ironDAO.GetIronBySite(_transaction, _keysetGuid, _siteGuid);
        }

        public List<IronTracking> GetIronByCrew(Guid _keysetGuid, Guid _crewGuid)
        {
            return GetIronByCrew(null, _keysetGuid, _crewGuid);
        }

        public List<IronTracking> GetIronByCrew(IDbTransaction _transaction, Guid _keysetGuid, Guid _crewGuid)
        {
            return m_ironDAO.GetIronByCrew(_transaction, _keysetGuid, _crewGuid);
        }

        public List<IronTracking> GetShopReceivedIron(Guid _keysetGuid)
        {
            return GetShopReceivedIron(null, _keysetGuid);
        }

        public List<IronTracking> GetShopReceivedIron(IDbTransaction _transaction, Guid _keysetGuid)
        {
            return m_ironDAO.GetShopReceivedIron(_transaction, _keysetGuid);
        }

        public void UpdateSite(Guid _crewGuid, Guid _siteGuid, string _siteName)
        {
            UpdateSite(null, _crewGuid, _siteGuid, _siteName);
        }

        public void UpdateSite(IDbTransaction _transaction, Guid _crewGuid, Guid _siteGuid, string _siteName)
        {
            m_ironDAO.UpdateSite(_transaction, _crewGuid, _siteGuid, _siteName);
        }

        public void ResetFleetIron(Guid _crewGuid)
        {
            ResetFleetIron(null, _crewGuid);
        }

        public void ResetFleetIron(IDbTransaction _transaction, Guid _crewGuid)
        {
            m_ironDAO.ResetFleetIron(_transaction, _crewGuid);
        }

        public void AssumeRiggedUp(Guid _crewGuid)
        {
            AssumeRiggedUp(null, _crewGuid);
        }

        public void AssumeRiggedUp(IDbTransaction _transaction, Guid _crewGuid)
        {
            m_ironDAO.AssumeRiggedUp(_transaction, _crewGuid);
        }

        public void RiggedUp(Guid _crewGuid)
        {
            RiggedUp(null, _crewGuid);
        }

        public void RiggedUp(IDbTransaction _transaction, Guid _crewGuid)
        {
            m_ironDAO.RiggedUp(_transaction, _crewGuid);
        }

        #region Connection and Transactions

        /// <summary>
        /// get a connection to manage a transaction from this object
        /// </summary>
        public IDbConnection GetDOConnection()
        {
            // The connection comes from the DAO's data layer, so transactions begun on it belong
            // to the same data layer the DAO queries. The caller owns it until
            // ReleaseDOConnection.
            return m_ironDAO.GetDataLayer().GetConnection();
        }

        /// <summary>
        /// begin transaction on DO connection
        /// </summary>
        public IDbTransaction BeginDOTransaction(IDbConnection _connection)
        {
            // ADO.NET requires the connection to be open before BeginTransaction. The returned
            // transaction is what the transactional overloads above expect.
            return _connection.BeginTransaction();
        }

        /// <summary>
        /// commit a DeliverableObject transaction
        /// </summary>
        public void CommitDOTransaction(IDbTransaction _transaction)
        {
            // After Commit the transaction cannot be reused; the connection still has to be
            // released separately.
            _transaction.Commit();
        }

        /// <summary>
        /// rollback a DeliverableObject transaction
        /// </summary>
        public void RollbackDOTransaction(IDbTransaction _transaction)
        {
            // Undoes every call made with this transaction; as with commit, the connection is
            // released separately.
            _transaction.Rollback();
        }

        /// <summary>
        /// if the dos connection is open, close it.
        /// </summary>
        public void ReleaseDOConnection(IDbConnection _connection)
        {
            // Delegates closing to the data layer, which closes only when the connection is still
            // open, so calling it after an error path is allowed.
            m_ironDAO.GetDataLayer().CloseConnectionIfOpen(_connection);
        }

        #endregion
    }
}
