/*
 * Wraps a single IronWorkDAO that stores and queries iron tracking records, built on the
 * data-layer connection manager chosen by the config's database type. Each operation comes in a
 * pair: one takes an open transaction, the other passes null to the DAO. To group calls
 * atomically, a caller gets a connection, begins a transaction on it, passes that transaction to
 * the operations, commits or rolls back, and finally releases the connection.
 */
using System;
using System.Collections.Generic;
using NorreRex.Database;
using NorreRex.Objects;
using NorreRex.Reporting.DAOs;
using NorreRex.Reporting.Objects;
using NorreRex.Helpers;
using System.Data;
using NorreRex.Database.Configuration;

namespace NorreRex.Reporting.Managers 
{
    public class IronWorkManager : AbstractManager
    {
        private static Object m_lockObject = new Object();
        private AbstractConnectionManager m_connectionManager = null;
        /// <summary>
        /// Protected so derived managers can reach the DAO directly.
        /// </summary>
        protected IronWorkDAO m_ironDAO;

        private Object LockObject
        {
            get { return m_lockObject; }
        }

        public IronWorkManager(DatabaseConfig _dbConfig) : base(_dbConfig)
        {
            // The numeric DBType is cast to DataLayerTypes to pick the connection manager. The DAO
            // gets both the manager and the config, so every call below goes through this one DAO.
            m_connectionManager = DBFactory.GetConnectionManager((DataLayerTypes)_dbConfig.DBType);
            m_ironDAO = new IronWorkDAO(m_connectionManager, _dbConfig);
        }

        //Persist Methods
        public void Persist(IronTracking _tracking)
        {
            // Calls the DAO directly with a null transaction rather than through the overload
            // below; both end in the same DAO call.
            m_ironDAO.Persist(null, _tracking);
        }

        public void Persist(IDbTransaction _trans, IronTracking _tracking)
        {
            m_ironDAO.Persist(_trans, _tracking);
        }

        //Delete Methods
        public void Delete(IronTracking _tracking)
        {
            // Routes through the transactional overload with null, the pattern used by most of the
            // remaining no-transaction methods.
            Delete(null, _tracking);
        }

        public void Delete(IDbTransaction _transaction, IronTracking _tracking)
        {
            m_ironDAO.Delete(_transaction, _tracking);
        }

        public void DeleteIron(IronTracking _tracking)
        {
            // Like Persist, goes straight to the DAO with a null transaction.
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

        //Retrieve Methods
        public IronTracking GetNextCompleteSite()
        {
            return GetNextCompleteSite(null);
        }

        public IronTracking GetNextCompleteSite(IDbTransaction _transaction)
        {
            return m_ironDAO.GetNextCompleteSite(_transaction);
        }

        public IronTracking GetJobAsset(Guid __ironGuid, Guid _sourceGuid)
        {
            return GetJobAsset(null, __ironGuid, _sourceGuid);
        }

        public IronTracking GetJobAsset(IDbTransaction _transaction, Guid __ironGuid, Guid _sourceGuid)
        {
            return m_ironDAO.GetJobAsset(_transaction, __ironGuid, _sourceGuid);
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

        //Data Transaction Methods
        public IDbConnection GetDOConnection()
        {
            // The connection comes from the DAO's data layer, and ReleaseDOConnection closes it
            // through that same data layer, so both ends of the connection's life go through one
            // object.
            return m_ironDAO.GetDataLayer().GetConnection();
        }

        public IDbTransaction BeginDOTransaction(IDbConnection _connection)
        {
            // The returned transaction belongs to this connection, so it must be committed or
            // rolled back before the connection is released.
            return _connection.BeginTransaction();
        }

        public void CommitDOTransaction(IDbTransaction _transaction)
        {
            // After Commit or Rollback the transaction is finished and should not be passed to
            // further operations.
            _transaction.Commit();
        }

        public void RollbackDOTransaction(IDbTransaction _transaction)
        {
            _transaction.Rollback();
        }

        //Release Connection
        public void ReleaseDOConnection(IDbConnection _connection)
        {
            // Call this last, after commit or rollback, to hand the connection back through the
            // same data layer that supplied it.
            this.m_ironDAO.GetDataLayer().CloseConnectionIfOpen(_connection);
        }
    }
}
