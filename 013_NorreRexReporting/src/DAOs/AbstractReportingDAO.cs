using System;
using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// Base of the reporting DAOs: one table per DAO (created when missing), keyed by Guid, with
    /// the row ID in the column table name plus "ID". Each DAO persists through PersistWithResult;
    /// the plain Persist of the base class runs it in its own transaction.
    /// </summary>
    internal abstract class AbstractReportingDAO<T> : AbstractPluggableDAO<T> where T : AbstractObject
    {
        private const string GET_BY_ID = @"
            SELECT *
            FROM [{0}]
            WHERE [{0}ID] = @ID";

        private const string GET_ID_AND_ROWVER = @"
            SELECT [{0}ID], [RowVer]
            FROM [{0}]
            WHERE [Guid] = @Guid";

        private const string SET_ACTIVE = @"
            UPDATE [{0}]
            SET [Active] = @Active
            WHERE [Guid] = @Guid";

        private const string CREATE_GUID_INDEX = @"
            CREATE UNIQUE INDEX [{0}_Guid_Unique_Index] ON [{0}] ([Guid])";

        protected ReportManager m_manager;

        /// <summary>
        /// When false an existing row is left as it is; only new rows are written.
        /// </summary>
        protected bool m_processUpdates = true;

        public AbstractReportingDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_connectionManager, _dbConfig, _tableName, true)
        {
            m_manager = _manager;
        }

        public abstract PersistResult PersistWithResult(IDbTransaction _transaction, T _entity);

        /// <summary>
        /// Persists the entity in its own transaction; commits on success, rolls back and rethrows
        /// on failure.
        /// </summary>
        public PersistResult PersistWithResult(T _entity)
        {
            IDbConnection connection = null;
            IDbTransaction transaction = null;
            try
            {
                connection = DataLayer.GetConnection();
                transaction = BeginTransaction(connection);
                PersistResult result = PersistWithResult(transaction, _entity);
                CommitTransaction(transaction);
                return result;
            }
            catch
            {
                if (transaction != null)
                {
                    RollbackTransaction(transaction);
                }
                throw;
            }
            finally
            {
                if (transaction != null)
                    transaction.Dispose();

                DataLayer.CloseConnectionIfOpen(connection);
            }
        }

        /// <summary>
        /// Returns the row ID the entity is stored under.
        /// </summary>
        public override int Persist(IDbTransaction _transaction, T _entity)
        {
            PersistWithResult(_transaction, _entity);
            return GetID(_transaction, _entity.Guid);
        }

        public override T Get(int _id)
        {
            return Get(null, _id);
        }

        public override T Get(IDbTransaction _transaction, int _id)
        {
            // An id of 0 never matches a row.
            if (_id == 0)
            {
                return null;
            }
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@ID", DataType.Integer, _id);
                return GetItem(_transaction, string.Format(GET_BY_ID, TableName), p);
            }
        }

        /// <summary>
        /// Both outputs are 0 when no row has the Guid.
        /// </summary>
        public virtual void GetIdAndRowVer(IDbTransaction _transaction, Guid _objectGuid, out int _id, out ulong _rowVer)
        {
            _id = 0;
            _rowVer = 0;
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Guid", 50, _objectGuid.ToString());
                string sql = string.Format(GET_ID_AND_ROWVER, TableName);
                using (DataSet ds = _transaction != null ? DataLayer.GetDataSet(_transaction, sql, p) : DataLayer.GetDataSet(sql, p))
                {
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];
                        _id = StaticRowHandler.GetInteger(dr, TableName + "ID");
                        _rowVer = dr.IsNull("RowVer") ? 0 : Convert.ToUInt64(dr["RowVer"]);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the row when no row has the entity's Guid, else updates it (when updates are
        /// processed). The UPDATE finds its row by @Guid, which the parameters must hold. Reports
        /// ObjectChanged for an insert, and for an update only when the stored RowVer is older.
        /// </summary>
        protected PersistResult InsertOrUpdate(IDbTransaction _transaction, T _entity, string _insertSql, string _updateSql, DBParameterList _parameters)
        {
            int id;
            ulong rowVer;
            GetIdAndRowVer(_transaction, _entity.Guid, out id, out rowVer);
            if (id == 0)
            {
                ExecuteSQL(_transaction, _insertSql, _parameters);
                return PersistResult.Success | PersistResult.Insert | PersistResult.ObjectChanged;
            }
            if (m_processUpdates)
            {
                ExecuteSQL(_transaction, _updateSql, _parameters);
            }
            if (rowVer < _entity.RowVersion)
            {
                return PersistResult.Success | PersistResult.Update | PersistResult.ObjectChanged;
            }
            return PersistResult.Success;
        }

        /// <summary>
        /// Rows are never removed; a deleted object is marked inactive.
        /// </summary>
        public void SetActive(Guid _guid, bool _active)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Active", DataType.Boolean, _active);
                p.Add("@Guid", 50, _guid.ToString());
                ExecuteSQL(string.Format(SET_ACTIVE, TableName), p);
            }
        }

        public override void CreateIndexes()
        {
            ExecuteSQL(string.Format(CREATE_GUID_INDEX, TableName));
        }

        public override void DropIndexes()
        {
            throw new NotImplementedException("Reporting tables keep their indexes.");
        }

        /// <summary>
        /// Reads the columns every reporting row carries (Guid, Active, RowVer) where the row has
        /// them.
        /// </summary>
        protected static void PopulateBase(AbstractObject _entity, DataRow _dr)
        {
            _entity.Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
            if (_dr.Table.Columns.Contains("Active"))
            {
                _entity.Active = StaticRowHandler.GetBoolean(_dr, "Active");
            }
            if (_dr.Table.Columns.Contains("RowVer") && !_dr.IsNull("RowVer"))
            {
                _entity.RowVersion = Convert.ToUInt64(_dr["RowVer"]);
            }
        }

        /// <summary>
        /// Reads the Document columns shared by assets, inspections and forms.
        /// </summary>
        protected static void PopulateDocument(AbstractDocument _document, DataRow _dr)
        {
            PopulateBase(_document, _dr);
            _document.ParentObjectGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ParentGuid");
            _document.TypeName = StaticRowHandler.GetString(_dr, "TypeName");
            _document.CreatedDateTime = StaticRowHandler.GetDate(_dr, "CreatedDateTime");
            _document.LastModifiedDateTime = StaticRowHandler.GetDate(_dr, "LastModifiedDateTime");
            _document.CreatedBySystemUserGuid = StaticRowHandler.GetStringAsGuid(_dr, "CreatedBySystemUserGuid");
            _document.LastModifiedBySystemUserGuid = StaticRowHandler.GetStringAsGuid(_dr, "LastModifiedBySystemUserGuid");
        }
    }
}
