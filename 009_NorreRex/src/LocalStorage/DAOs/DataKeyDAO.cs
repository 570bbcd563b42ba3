/*
 * Reads and writes DataKey rows, which are type/value pairs tied to a data object by its guid,
 * through SQL kept as constants and run by the AbstractPluggableDAO base. Single-entity Persist
 * chooses between insert and update by looking up the entity's Guid. The list overloads of Persist
 * delete every key of the object and then insert the given list again. DeleteKeys can remove keys
 * by object guid or by object type plus an internal type guid. Overloads that take an
 * IDbTransaction run inside the caller's transaction; the others run without one, and the list
 * Persist opens its own.
 */
using System;
using System.Collections.Generic;
using System.Data;

using NorreRex.Database;
using NorreRex.Objects;
using NorreRex.Helpers;
using NorreRex.Database.Configuration;

namespace NorreRex.LocalStorage.DAOs
{
    /// <summary>
    /// Data Access Object class for DataKey.
    /// </summary>
    public class DataKeyDAO : AbstractPluggableDAO<DataKey>
    {
        #region SQL

        /// <summary>
        /// Selects one key by its integer id. The inner join to DataObject means a key whose owning
        /// DataObject row is missing is not returned, and DataObjectGuid is read from d.Guid, which
        /// the join makes equal to dk.DataObjectGuid.
        /// </summary>
        private const string GET =
        @"
            SELECT dk.DataKeyID, dk.Guid, dk.DataObjectID,
                   dk.DataKeyType, dk.Value,
                   d.Guid as DataObjectGuid
            FROM DataKey dk
                JOIN DataObject d on dk.DataObjectGuid = d.Guid
            WHERE dk.DataKeyID = @DataKeyID";

        /// <summary>
        /// Selects the same columns as GET for every key of one data object; GetDataKeys uses it,
        /// and the inner join drops keys without a matching DataObject row.
        /// </summary>
        private const string GET_KEYS =
        @"
            SELECT dk.DataKeyID, dk.Guid, dk.DataObjectID,
                   dk.DataKeyType, dk.Value,
                   d.Guid as DataObjectGuid
            FROM DataKey dk
                JOIN DataObject d on dk.DataObjectGuid = d.Guid
            WHERE dk.DataObjectGuid = @DataObjectGuid";

        /// <summary>
        /// DataKeyID is left out, so its value comes from the column definition that GetTableSql
        /// puts into CREATE_TABLE.
        /// </summary>
        private const string INSERT =
        @"
            INSERT INTO DataKey (Guid, DataObjectGuid, DataKeyType, Value)
            VALUES (@Guid, @DataObjectGuid, @DataKeyType, @Value)";

        /// <summary>
        /// Only Value is changed; Guid, DataKeyType and DataObjectGuid keep whatever values were
        /// inserted.
        /// </summary>
        private const string UPDATE =
        @"
            UPDATE DataKey
            SET Value = @Value
            WHERE DataKeyID = @DataKeyID";

        private const string DELETE =
        @"
            DELETE FROM DataKey
            WHERE DataKeyID = @DataKeyID";

        /// <summary>
        /// Removes every key of one data object; the list Persist overloads run it before inserting
        /// the new set.
        /// </summary>
        private const string DELETE_KEYS =
        @"
            DELETE FROM DataKey
            WHERE DataObjectGuid = @DataObjectGuid";

        /// <summary>
        /// Removes the keys of every DataObject whose type name and InternalObjectTypeGuid both
        /// match; the type name must be the string produced by GetPortableTypeName in DeleteKeys.
        /// </summary>
        private const string DELETE_KEYS_INSTANCES =
        @"
            DELETE FROM DataKey
            WHERE DataObjectGuid IN (SELECT Guid
				                     FROM DataObject do
				                     WHERE do.DataObjectType = @DataObjectType
				                     AND do.InternalObjectTypeGuid = @InternalObjectTypeGuid)";

        /// <summary>
        /// The {0} placeholder holds the id column definition filled in by GetTableSql. Guid is
        /// nvarchar(50) while DataObjectGuid is uniqueidentifier, which is why Insert binds the
        /// Guid as a string; the 255 lengths match the parameter sizes in Insert and Update.
        /// </summary>
        private const string CREATE_TABLE =
        @"
            CREATE TABLE DataKey(
	            DataKeyID {0},
	            Guid nvarchar(50) NOT NULL,
	            DataObjectGuid uniqueidentifier NOT NULL,
	            DataKeyType nvarchar(255) NOT NULL,
	            Value nvarchar(255) NOT NULL)";

        private const string CREATE_INDEX_GUID =
        @"
            CREATE INDEX IX_DataKey2 ON DataKey ([Guid] ASC)";

        /// <summary>
        /// Composite index on type first, then owning object guid.
        /// </summary>
        private const string CREATE_INDEX_1 =
        @"
            CREATE INDEX IX_DataKey ON DataKey 
                ([DataKeyType] ASC, [DataObjectGuid] ASC)";

        private const string CREATE_INDEX_DATAOBJECTGUID =
        @"
            CREATE INDEX IX_DataKeyDOG ON DataKey 
                ([DataObjectGuid] ASC)";

        /// <summary>
        /// Only an index name, passed to DataLayer.DropIndex; DropIndexes drops just IX_DataKey and
        /// leaves IX_DataKey2 and IX_DataKeyDOG in place.
        /// </summary>
        private const string DROP_INDEX_1 =
        @"IX_DataKey";

        #endregion

        #region Constructor
        /// <summary>
        /// Convenience constructor that passes true for _createIndexes.
        /// </summary>
        internal DataKeyDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
            : this(_connectionManager, _dbConfig, true)
        {
        }

        /// <summary>
        /// Gives the base the table name "DataKey" and forwards _createIndexes, which the base acts
        /// on.
        /// </summary>
        internal DataKeyDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, bool _createIndexes)
            : base(_connectionManager, _dbConfig, "DataKey", _createIndexes)
        {
        }

        #endregion

        #region Public override methods

        protected override string GetTableSql()
        {
            // The id column's type comes from DataLayer, so the table definition follows the
            // database in use.
            return String.Format(CREATE_TABLE, DataLayer.GetIdentityDataType());
        }

        /// <summary>
        /// Populates DataKey object with values provided from data row.
        /// </summary>
        /// <param name="_datarow"></param>
        /// <returns></returns>
        public override DataKey Populate(DataRow _datarow)
        {
            // The Guid column is stored as text and read back through GetStringAsGuid;
            // DataObjectGuid is read from the DataObjectGuid alias that GET and GET_KEYS select.
            DataKey key = new DataKey
            {
                ID = StaticRowHandler.GetInteger(_datarow, "DataKeyID"),
                Guid = StaticRowHandler.GetStringAsGuid(_datarow, "Guid"),
                DataKeyType = StaticRowHandler.GetString(_datarow, "DataKeyType"),
                DataObjectGuid = StaticRowHandler.GetStringAsGuid(_datarow, "DataObjectGuid"),
                Value = StaticRowHandler.GetString(_datarow, "Value")
            };
            // Base hook that runs after all fields are set and before the key is returned.
            HandlePostPopulate(key);
            return key;
        }

        public override void CreateIndexes()
        {
            // Creates the three indexes defined above in a fixed order: guid, object guid, then
            // type with object guid.
            DataLayer.ExecuteSQL(CREATE_INDEX_GUID);
            DataLayer.ExecuteSQL(CREATE_INDEX_DATAOBJECTGUID);
            DataLayer.ExecuteSQL(CREATE_INDEX_1);
        }

        public override void DropIndexes()
        {
            DataLayer.DropIndex(TableName, DROP_INDEX_1);
        }

        /// <summary>
        /// Makes decision whether to insert or update DataKey object.
        /// </summary>
        /// <param name="_transaction"></param>
        /// <param name="_entity"></param>
        /// <returns></returns>
        /// <exception cref="Exception">On error.</exception>
        public override int Persist(IDbTransaction _transaction, DataKey _entity)
        {
            // In insert-only mode no lookup is made: a key that already has a Guid is inserted
            // with that Guid as given, and ID is reset only when a new Guid is generated. The
            // result is 1 whatever the database reports.
            if (InsertOnly)
            {
                // always generate a new guid
                if (_entity.Guid == System.Guid.Empty)
                {
                    _entity.Guid = Guid.NewGuid();
                    _entity.ID = 0;
                }
                Insert(_transaction, _entity);
                return 1;
            }
            else
            {
                // A key with an empty Guid is treated as new: it gets a fresh Guid and ID 0, which
                // leads to Insert below.
                if (_entity.Guid == System.Guid.Empty)
                {
                    _entity.Guid = Guid.NewGuid();
                    _entity.ID = 0;
                }
                else
                {
                    // Any ID set by the caller is replaced by the value GetID returns for the
                    // Guid. For example, a Guid whose row has id 42 yields ID 42 and goes to
                    // Update, and a result of 0 goes to Insert.
                    _entity.ID = GetID(_transaction, _entity.Guid);
                }

                if (_entity.ID == 0)
                {
                    Insert(_transaction, _entity);
                }
                else
                {
                    // update
                    return Update(_transaction, _entity);
                }

                // The insert path returns the constant 1, while the update path returns what
                // ExecuteSQL reports.
                return 1;
            }
        }

        #endregion

        #region Update, Insert private methods

        /// <summary>
        /// Updates DataKey record with values provided from DataKey object.
        /// </summary>
        /// <param name="_transaction"></param>
        /// <param name="_entity"></param>
        /// <exception cref="Exception">On error.</exception>
        private int Update(IDbTransaction _transaction, DataKey _entity)
        {
            // The parameter list is disposed in finally on success and on failure alike.
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                // Only Value (size 255, matching the column) and the row id are bound, as UPDATE
                // needs nothing else.
                paramList.Add("@Value", 255, _entity.Value);
                paramList.Add("@DataKeyID", DataType.Integer, _entity.ID);

                return ExecuteSQL(_transaction, UPDATE, paramList);
            }
            catch (Exception ex)
            {
                // Logs the exception, then rethrows with a bare throw, which keeps the original
                // stack trace for the caller.
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                paramList.Dispose();
            }
        }

        /// <summary>
        /// Inserts new DataKey record with values provided from DataKey object.
        /// </summary>
        /// <param name="_trans"></param>
        /// <param name="_entity"></param>
        /// <exception cref="Exception">On error.</exception>
        private void Insert(IDbTransaction _trans, DataKey _entity)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                // Guid is bound as a string for its nvarchar(50) column, while DataObjectGuid is
                // bound as a Guid value for its uniqueidentifier column.
                paramList.Add("@Guid", 50, _entity.Guid.ToString());
                paramList.Add("@DataKeyType", 255, _entity.DataKeyType);
                paramList.Add("@DataObjectGuid", 50, _entity.DataObjectGuid);
                paramList.Add("@Value", 255, _entity.Value);
                // The ExecuteSQL result is discarded, and the entity's ID is not set from the new
                // row, so a key inserted through Persist keeps ID 0.
                ExecuteSQL(_trans, INSERT, paramList);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                paramList.Dispose();
            }
        }

        #endregion

        #region Get

        /// <summary>
        /// Gets DataKey based on primary key.
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public override DataKey Get(int _id)
        {
            // Delegates with a null transaction, so the query runs outside any caller transaction.
            return Get(null, _id);
        }

        /// <summary>
        /// Gets DataKey based on primary key.
        /// </summary>
        /// <param name="_transaction">Transaction</param>
        /// <param name="_id">Data key id</param>
        /// <returns>Requested data key</returns>
        public override DataKey Get(IDbTransaction _transaction, int _id)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DataKeyID", DataType.Integer, _id);
                // The row is turned into a DataKey by the base GetItem.
                return GetItem(_transaction, GET, paramList);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex.ToString());
                throw;
            }
            finally
            {
                paramList.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Deletes DataKey marked by primary key.
        /// </summary>
        /// <param name="_dataKeyID"></param>
        public void Delete(int _dataKeyID)
        {
            // Has no transaction overload; the delete runs through the non-transactional
            // ExecuteSQL.
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DataKeyID", DataType.Integer, _dataKeyID);
                ExecuteSQL(DELETE, paramList);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                paramList.Dispose();
            }
        }

        /// <summary>
        /// Does save collection of custom loaded keys.
        /// </summary>
        /// <param name="_dataObjectGuid"></param>
        /// <param name="_entities"></param>
        /// <exception cref="Exception">On error.</exception>
        public void Persist(Guid _dataObjectGuid, List<DataKey> _entities)
        {
            // This overload owns its connection and transaction and both are released in finally.
            IDbConnection con = null;
            IDbTransaction trans = null;
            try
            {
                con = DataLayer.GetConnection();
                trans = BeginTransaction(con);

                // wipe out all keys for this object and re-insert them
                DeleteKeys(trans, _dataObjectGuid);

                // Each key is moved to this object's guid before it is inserted. No Guid is
                // generated here, so each key's Guid is written as the caller set it.
                foreach (DataKey key in _entities)
                {
                    key.DataObjectGuid = _dataObjectGuid;
                    Insert(trans, key);
                }

                // The commit comes only after the delete and all inserts have run. A failure in
                // any of them rolls back the delete as well, so the object does not end up with
                // only part of its new key set.
                CommitTransaction(trans);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex.ToString());
                // trans is still null when GetConnection or BeginTransaction throws, so there is
                // nothing to roll back.
                if (trans != null)
                {
                    RollbackTransaction(trans);
                }
                throw;
            }
            finally
            {
                // Runs on both success and failure: disposes the transaction, then closes the
                // connection if it is open.
                if (trans != null)
                {
                    trans.Dispose();
                }
                DataLayer.CloseConnectionIfOpen(con);
            }
        }

        /// <summary>
        /// Does save collection of custom loaded keys with already started transaction.
        /// </summary>
        /// <param name="_transaction">Transaction</param>
        /// <param name="_dataObjectGuid">Data key object Guid</param>
        /// <param name="_entities">Collection data keys</param>
        /// <exception cref="Exception">On error.</exception>
        public void Persist(IDbTransaction _transaction, Guid _dataObjectGuid, List<DataKey> _entities)
        {
            // The caller owns the transaction, so this overload neither commits nor rolls back; it
            // only logs and rethrows, leaving that decision to the caller.
            try
            {
                // wipe out all keys for this object and re-insert them
                DeleteKeys(_transaction, _dataObjectGuid);

                foreach (DataKey key in _entities)
                {
                    // Unlike the overload that opens its own transaction, this one gives keys with
                    // an empty Guid a fresh Guid and resets ID to 0 before inserting.
                    if (key.Guid == Guid.Empty)
                    {
                        key.Guid = Guid.NewGuid();
                        key.ID = 0;
                    }
                    key.DataObjectGuid = _dataObjectGuid;
                    Insert(_transaction, key);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        #region Delete methods

        /// <summary>
        /// Deletes all keys belonging to DataObject.
        /// </summary>
        /// <param name="_dataObjectGuid"></param>
        /// <exception cref="Exception">On error.</exception>
        public void DeleteKeys(Guid _dataObjectGuid)
        {
            // Runs without a transaction, so the delete takes effect on its own.
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DataObjectGuid", 50, _dataObjectGuid);
                ExecuteSQL(DELETE_KEYS, paramList);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                paramList.Dispose();
            }
        }

        /// <summary>
        /// Deletes all keys belonging to specific Type.
        /// </summary>
        /// <param name="_dataObjectType">Actual object type</param>
        /// <param name="_internalObjectGuid"></param>
        /// <exception cref="Exception">On error.</exception>
        public void DeleteKeys(Type _dataObjectType, Guid _internalObjectGuid)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                // Converts the type to its portable name, the form compared against
                // DataObject.DataObjectType in the subquery.
                string typeName = XmlSerializationHelper.GetPortableTypeName(_dataObjectType);
                paramList.Add("@DataObjectType", 255, typeName);
                // The internal type guid is bound as a Guid value here, while the transactional
                // overload binds it as a string.
                paramList.Add("@InternalObjectTypeGuid", 50, _internalObjectGuid);
                ExecuteSQL(DELETE_KEYS_INSTANCES, paramList);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                paramList.Dispose();
            }
        }

        /// <summary>
        /// Deletes all keys belonging to specific Type with already opened transaction.
        /// </summary>
        /// <param name="_trans">Transaction</param>
        /// <param name="_dataObjectType">Actual object type</param>
        /// <param name="_internalObjectTypeGuid"></param>
        /// <exception cref="Exception">On error.</exception>
        public void DeleteKeys(IDbTransaction _trans, Type _dataObjectType, Guid _internalObjectTypeGuid)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                // Same lookup as the non-transactional overload, but ExecuteSQL runs inside the
                // caller's transaction, so the delete is undone if that transaction rolls back.
                string typeName = XmlSerializationHelper.GetPortableTypeName(_dataObjectType);
                paramList.Add("@DataObjectType", 255, typeName);
                paramList.Add("@InternalObjectTypeGuid", 50, _internalObjectTypeGuid.ToString());
                ExecuteSQL(_trans, DELETE_KEYS_INSTANCES, paramList);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                paramList.Dispose();
            }
        }

        /// <summary>
        /// Deletes all keys belonging to DataObject with already opened transaction.
        /// </summary>
        /// <param name="_trans"></param>
        /// <param name="_dataObjectGuid"></param>
        /// <exception cref="Exception">On error.</exception>
        public void DeleteKeys(IDbTransaction _trans, Guid _dataObjectGuid)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DataObjectGuid", 50, _dataObjectGuid);
                // Called by both list Persist overloads; within their transaction the delete is
                // undone on rollback.
                ExecuteSQL(_trans, DELETE_KEYS, paramList);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex.ToString());
                throw;
            }
            finally
            {
                paramList.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Gets DataKeys by data object guid.
        /// </summary>
        /// <param name="_dataObjectGuid"></param>
        /// <returns></returns>
        /// <exception cref="Exception">On error.</exception>
        public List<DataKey> GetDataKeys(Guid _dataObjectGuid)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DataObjectGuid", 50, _dataObjectGuid);
                // The list is built by the base GetList from the GET_KEYS rows and holds only keys
                // whose owning DataObject row exists.
                return GetList(GET_KEYS, paramList);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                paramList.Dispose();
            }
        }

        public override DataKey GetNewItem()
        {
            // Returns an empty DataKey with default field values.
            return new DataKey();
        }
    }
}
