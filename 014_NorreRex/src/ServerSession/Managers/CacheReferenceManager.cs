/*
 * Thin manager over a cache reference DAO, plus cleanup of the cache files that references point
 * to. The constructor picks a connection manager from the configured database type and builds the
 * DAO on it. Every query and persist method forwards its arguments unchanged, so callers supply
 * the transaction. For transactional work a caller gets a connection with GetDOConnection, begins
 * a transaction, passes it to the data methods, commits or rolls back, then hands the connection
 * back through ReleaseDOConnection. DeleteByClientAndType also deletes the matching files from
 * disk.
 */
#region

using System;
using System.Collections.Generic;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.ServerCacheBuilder.DAOs;
using System.Data;
using System.IO;
using NorreRex.Helpers;

#endregion

namespace NorreRex.ServerSession.Managers
{
    public class CacheReferenceManager : AbstractManager
    {
        #region private properties

        private AbstractConnectionManager m_connectionManager;
        protected const string INC_OPERATION = "Incremental";
        protected const string PBC_OPERATION = "PBC";
        protected CacheReferenceDAO m_refDAO;

        private object LockObject
        {
            get { return m_lockObject; }
        }

        private static object m_lockObject = new object();

        #endregion

        public CacheReferenceManager(DatabaseConfig _dbConfig)
            : base(_dbConfig)
        {
            // The integer DBType from configuration is cast straight to DataLayerTypes; the DAO
            // created next shares this connection manager and the same config.
            m_connectionManager = DBFactory.GetConnectionManager((DataLayerTypes)_dbConfig.DBType);
            m_refDAO = new CacheReferenceDAO(m_connectionManager, _dbConfig);
        }

        /// <summary>
        /// Pure pass-through: the DAO runs the query, and _trans lets the read join a transaction
        /// the caller already holds.
        /// </summary>
        public List<CacheReference> GetRefsByTaskID(IDbTransaction _trans, int _id, CacheRecipientType _type)
        {
            return m_refDAO.GetByTaskID(_trans, _id, _type);
        }

        public List<CacheReference> GetRefsByRecipient(IDbTransaction _trans, Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            return m_refDAO.GetByRecipient(_trans, _keysetGuid, _recipientGuid, _type);
        }

        /// <summary>
        /// Unlike the incremental lookups below, the PBC lookup returns a list rather than a single
        /// reference.
        /// </summary>
        public List<CacheReference> PBCGetPrevRefByRecipient(IDbTransaction _trans, Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            return m_refDAO.PBCGetPrevByRecipient(_trans, _keysetGuid, _recipientGuid, _type);
        }

        /// <summary>
        /// Each of the following incremental lookups forwards to its own DAO query, one per kind of
        /// incremental cache, with identical arguments; choose the one matching the task's
        /// operation.
        /// </summary>
        public CacheReference IncrementalGetPrevRefByRecipient(IDbTransaction _trans, Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            return m_refDAO.IncrementalGetPrevByRecipient(_trans, _keysetGuid, _recipientGuid, _type);
        }

        public CacheReference ReportingIncrementalGetPrevRefByRecipient(IDbTransaction _trans, Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            return m_refDAO.ReportingIncrementalGetPrevByRecipient(_trans, _keysetGuid, _recipientGuid, _type);
        }

        public CacheReference ElasticIncrementalGetPrevRefByRecipient(IDbTransaction _trans, Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            return m_refDAO.ElasticIncrementalGetPrevByRecipient(_trans, _keysetGuid, _recipientGuid, _type);
        }

        public CacheReference APUsageIncrementalGetPrevRefByRecipient(IDbTransaction _trans, Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            return m_refDAO.APUsageIncrementalGetPrevByRecipient(_trans, _keysetGuid, _recipientGuid, _type);
        }

        public CacheReference LibraryIncrementalGetPrevRefByRecipient(IDbTransaction _trans, Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            return m_refDAO.LibraryIncrementalGetPrevByRecipient(_trans, _keysetGuid, _recipientGuid, _type);
        }

        public CacheReference ClientIncrementalGetPrevRefByRecipient(IDbTransaction _trans, Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _type)
        {
            return m_refDAO.ClientIncrementalGetPrevByRecipient(_trans, _keysetGuid, _recipientGuid, _type);
        }

        public void Persist(IDbTransaction _trans, CacheReference _reference)
        {
            m_refDAO.Persist(_trans, _reference);
        }

        /// <summary>
        /// This takes a DataLayerTypes value rather than a CacheRecipientType, which is passed to
        /// the DAO as given.
        /// </summary>
        public CacheReference GetLatestPBC(IDbTransaction _transaction, Guid _keysetGuid, Guid _recipientGuid, ulong _cacheVer, DataLayerTypes _type)
        {
            return m_refDAO.GetLatestPBC(_transaction, _keysetGuid, _recipientGuid, _cacheVer, _type);
        }

        public CacheReference GetNextIncremental(IDbTransaction _transaction, Guid _keysetGuid, Guid _recipientGuid, ulong _cacheVer)
        {
            return m_refDAO.GetNextIncremental(_transaction, _keysetGuid, _recipientGuid, _cacheVer);
        }

        /// <summary>
        /// The count queries take no transaction, so they run outside any transaction the caller
        /// has open.
        /// </summary>
        public int GetPBCCount(Guid _keysetGuid, Guid _recipientGuid, ulong _cacheVer, DataLayerTypes _type)
        {
            return m_refDAO.GetPBCCount(_keysetGuid, _recipientGuid, _cacheVer, _type);
        }

        public int GetIncrementalCount(Guid _keysetGuid, Guid _recipientGuid, ulong _cacheVer)
        {
            return m_refDAO.GetIncrementalCount(_keysetGuid, _recipientGuid, _cacheVer);
        }

        /// <summary>
        /// _retainedCaches is only passed through; which references count as old is decided by the
        /// DAO query.
        /// </summary>
        public List<CacheReference> GetOldCaches(IDbTransaction _transaction, int _retainedCaches, Guid _keysetGuid, Guid _recipientGuid, CacheRecipientType _recipientType, CacheType _cacheType)
        {
            return m_refDAO.GetOldCaches(_transaction, _retainedCaches, _keysetGuid, _recipientGuid, _recipientType, _cacheType);
        }

        public void Delete(IDbTransaction _transaction, CacheReference _reference)
        {
            // A null transaction selects the DAO overload that takes no transaction, so the delete
            // runs outside any caller transaction.
            if (_transaction == null)
            {
                m_refDAO.Delete(_reference);
            }
            else
            {
                m_refDAO.Delete(_transaction, _reference);
            }
        }

        public void DeleteByClientAndType(IDbTransaction _transaction, Guid _clientGuid, CacheType _type)
        {
            // The DAO call deletes the rows and returns the removed references, whose files are
            // then deleted here. Files go as soon as this runs, so a later rollback of
            // _transaction restores rows whose files are already gone.
            foreach (CacheReference reference in m_refDAO.DeleteByClientAndType(_transaction, _clientGuid, _type))
            {
                if (!File.Exists(reference.Path))
                {
                    // A missing file only logs a warning and moves on to the next reference.
                    TraceFileHelper.Warning("{0} CachReference {1} was in SQL but not on disk", _type, reference.Path);
                    continue;
                }
                try
                {
                    File.Delete(reference.Path);
                }
                catch (Exception e)
                {
                    // A failed file delete is logged and swallowed, so the remaining references
                    // are still processed and nothing is thrown to the caller.
                    TraceFileHelper.Exception("Unable to delete {0} CacheReference {1}, {2}", _type, reference.Path, e.Message);
                }
            }
        }

        #region Connection and Transaction Methods

        public IDbConnection GetDOConnection()
        {
            // Pair each connection obtained here with ReleaseDOConnection.
            return m_refDAO.GetDataLayer().GetConnection();
        }

        public IDbTransaction BeginDOTransaction(IDbConnection _connection)
        {
            return _connection.BeginTransaction();
        }

        public void CommitDOTransaction(IDbTransaction _transaction)
        {
            _transaction.Commit();
        }

        public void RollbackDOTransaction(IDbTransaction _transaction)
        {
            _transaction.Rollback();
        }

        public void ReleaseDOConnection(IDbConnection _connection)
        {
            // Closing goes through the data layer, which closes the connection only if it is still
            // open, so releasing twice is tolerated.
            m_refDAO.GetDataLayer().CloseConnectionIfOpen(_connection);
        }

        #endregion
    }
}
