/*
 * Stores and reads parent-child links between data objects in a DataRelationship table, using the
 * connection, transaction, parameter and row-mapping helpers of AbstractPluggableDAO. Reads run
 * one of the SELECT statements through GetItem or GetList, and Populate turns each row into a
 * DataRelationship. Writes go through Persist: unless InsertOnly is set, it first deletes any row
 * for the entity's child and then inserts, so a child keeps one parent row. The list overload of
 * Persist opens its own connection and transaction, commits once after every entity, and rolls
 * back if any step throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Objects;

namespace NorreRex.LocalStorage.DAOs
{
    /// <summary>
    /// Rows in this table hold only guids and an identity ID, so each relationship is inserted or
    /// deleted, never updated.
    /// </summary>
    public class DataRelationshipDAO : AbstractPluggableDAO<DataRelationship>
    {
        /// <summary>
        /// Names the same four columns, in the same order, as the SELECT statements below.
        /// </summary>
        private const string BASE_SELECT_COLUMNS = @"
            DataRelationshipID, Guid, 
            ParentDataObjectGuid, ChildDataObjectGuid";

        #region SQL

        private const string GET = @"
            SELECT 
            DataRelationshipID, Guid, 
            ParentDataObjectGuid, ChildDataObjectGuid
            FROM DataRelationship
            WHERE DataRelationshipID = @DataRelationshipID";

        /// <summary>
        /// Matches rows by child; the query itself does not limit how many rows come back.
        /// </summary>
        private const string GET_PARENT = @"
            SELECT 
            DataRelationshipID, Guid, 
            ParentDataObjectGuid, ChildDataObjectGuid
            FROM DataRelationship
            WHERE ChildDataObjectGuid = @ChildDataObjectGuid";

        /// <summary>
        /// Has no ORDER BY, so children come back in whatever order the database returns them.
        /// </summary>
        private const string GET_CHILDREN = @"
            SELECT 
            DataRelationshipID, Guid, 
            ParentDataObjectGuid, ChildDataObjectGuid
            FROM DataRelationship
            WHERE ParentDataObjectGuid = @ParentDataObjectGuid";

        private const string INSERT = @"
            INSERT INTO DataRelationship (ParentDataObjectGuid, ChildDataObjectGuid, Guid)
            VALUES (@ParentDataObjectGuid, @ChildDataObjectGuid, @Guid)";

        private const string DELETE_CHILD = @"
            DELETE FROM DataRelationship
            WHERE ChildDataObjectGuid = @ChildDataObjectGuid";

        private const string DELETE_CHILDREN = @"
            DELETE FROM DataRelationship
            WHERE ParentDataObjectGuid = @ParentDataObjectGuid";

        /// <summary>
        /// Removes the outgoing links of every DataObject row with the given type and internal type
        /// guid, in one statement; the DataObject rows and the child objects stay in place.
        /// </summary>
        private const string DELETE_CHILDREN_INSTANCES = @"
            DELETE FROM DataRelationship
            WHERE ParentDataObjectGuid IN (SELECT Guid
					   FROM DataObject do
					   WHERE do.DataObjectType = @DataObjectType
					   AND InternalObjectTypeGuid = @InternalObjectTypeGuid)";

        /// <summary>
        /// GetTableSql fills {0} with the identity type from the data layer, so the ID column
        /// definition depends on the database; parent and child are uniqueidentifier while Guid is
        /// nvarchar(50).
        /// </summary>
        private const string CREATE_TABLE = @"
                    CREATE TABLE DataRelationship(
	                DataRelationshipID {0},
	                Guid nvarchar(50) NOT NULL,
	                ParentDataObjectGuid uniqueidentifier NOT NULL,
	                ChildDataObjectGuid uniqueidentifier NOT NULL)";

        /// <summary>
        /// This index and the next cover the two columns in opposite orders, so lookups by parent
        /// (GetChildren, DeleteChildren) and by child (GetParent, DeleteChild) each have a leading
        /// column to seek on.
        /// </summary>
        private const string CREATE_INDEX_PARENT_CHILD = @"
            CREATE INDEX IX1_DataRelationship_P_C ON DataRelationship 
                (ParentDataObjectGuid ASC, ChildDataObjectGuid ASC)";

        private const string CREATE_INDEX_CHILD_PARENT = @"
            CREATE INDEX IX3_DataRelationship ON DataRelationship 
                (ChildDataObjectGuid ASC, ParentDataObjectGuid ASC)";

        private const string CREATE_INDEX_GUID = @"
            CREATE INDEX IX2_DataRelationship ON DataRelationship 
                ([Guid] ASC)";

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults to creating indexes, passing true on to the base constructor.
        /// </summary>
        internal DataRelationshipDAO(
                AbstractConnectionManager _connectionManager,
                DatabaseConfig _dbConfig)
                : this(_connectionManager, _dbConfig, true) { }

        internal DataRelationshipDAO(
                AbstractConnectionManager _connectionManager,
                DatabaseConfig _dbConfig,
                bool _createIndexes)
            : base(_connectionManager, _dbConfig, "DataRelationship", _createIndexes) { }

        #endregion

        protected override string GetTableSql()
        {
            return String.Format(CREATE_TABLE, DataLayer.GetIdentityDataType());
        }

        #region Data access methods

        /// <summary>
        /// Reads columns by name, so each SELECT must alias nothing and return these four names;
        /// HandlePostPopulate runs only after every field is set.
        /// </summary>
        public override DataRelationship Populate(DataRow _dr)
        {
            var dataRelationship = GetNewItem();
            dataRelationship.ID = StaticRowHandler.GetInteger(_dr, "DataRelationshipID");
            dataRelationship.Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
            dataRelationship.ParentDataObjectGuid = StaticRowHandler.GetStringAsGuid(_dr, "ParentDataObjectGuid");
            dataRelationship.ChildDataObjectGuid = StaticRowHandler.GetStringAsGuid(_dr, "ChildDataObjectGuid");

            HandlePostPopulate(dataRelationship);

            return dataRelationship;
        }

        /// <summary>
        /// Each statement runs on its own, outside any transaction, so if one fails the indexes
        /// created before it remain.
        /// </summary>
        public override void CreateIndexes()
        {
            DataLayer.ExecuteSQL(CREATE_INDEX_GUID);
            DataLayer.ExecuteSQL(CREATE_INDEX_CHILD_PARENT);
            DataLayer.ExecuteSQL(CREATE_INDEX_PARENT_CHILD);
        }

        public override void DropIndexes()
        {
        }

        /// <summary>
        /// Passes a null transaction, so the lookup runs outside any caller's transaction.
        /// </summary>
        public override DataRelationship Get(int _id)
        {
            return Get(null, _id);
        }

        public override DataRelationship Get(IDbTransaction _transaction, int _id)
        {
            var parms = new DBParameterList(ParameterManager);

            try
            {
                parms.Add("@DataRelationshipID", DataType.Int, _id);
                return GetItem(_transaction, GET, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Returns 1 as the row count for one insert and writes the new identity into _entity.ID,
        /// so the caller's object carries the database ID afterwards.
        /// </summary>
        private int Insert(IDbTransaction _trans, DataRelationship _entity)
        {
            var parms = new DBParameterList(ParameterManager);

            try
            {
                // Guid.ToString gives the 36-character hyphenated form, which fits the
                // 50-character parameter size.
                parms.Add("@Guid", 50, _entity.Guid.ToString());
                parms.Add("@ParentDataObjectGuid", 50, _entity.ParentDataObjectGuid.ToString());
                parms.Add("@ChildDataObjectGuid", 50, _entity.ChildDataObjectGuid.ToString());
                _entity.ID = ExecuteSQLGetID(_trans, INSERT, parms);
                return 1;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Runs without a transaction, so it will not see uncommitted rows written through another
        /// connection's transaction.
        /// </summary>
        public DataRelationship GetParent(Guid _childDataObjectGuid)
        {
            var parms = new DBParameterList(ParameterManager);

            try
            {
                parms.Add("@ChildDataObjectGuid", 50, _childDataObjectGuid.ToString());
                return GetItem(GET_PARENT, parms);
                // there can only be one parent
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Deletes every row whose child matches, whichever parent it names.
        /// </summary>
        public void DeleteChild(IDbTransaction _trans, Guid _childDataObjectGuid)
        {
            var parms = new DBParameterList(ParameterManager);

            try
            {
                parms.Add("@ChildDataObjectGuid", 50, _childDataObjectGuid.ToString());

                ExecuteSQL(_trans, DELETE_CHILD, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Example: child C currently has a row for parent P1; persisting (P2, C) with InsertOnly
        /// false deletes the P1 row and inserts the P2 row, leaving one row for C, while with
        /// InsertOnly true both rows remain.
        /// </summary>
        public override int Persist(IDbTransaction _transaction, DataRelationship _entity)
        {
            var parms = new DBParameterList(ParameterManager);

            try
            {
                // kind of a special case - DataRelationships don't change, and there can only be one parent relationship for any
                // given object (single-inheritance), so if it's flagged as "InsertOnly" then just insert the thing, if not, then
                // delete it first and then insert

                if (InsertOnly)
                {
                    return Insert(_transaction, _entity);
                }

                // The delete and the insert share _transaction, so a rollback by the caller undoes
                // both and C does not end up with no parent row.
                DeleteChild(_transaction, _entity.ChildDataObjectGuid);
                // this is the only scenario where we can have one row, because there can only be one parent
                return Insert(_transaction,_entity);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// With an empty list this still opens a connection and commits an empty transaction.
        /// </summary>
        public void Persist(List<DataRelationship> _entities)
        {
            IDbConnection conn = null;
            IDbTransaction trans = null;

            try
            {
                conn = DataLayer.GetConnection();
                trans = BeginTransaction(conn);

                Persist(trans, _entities);

                CommitTransaction(trans);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                // trans is still null when GetConnection or BeginTransaction threw, and then there
                // is nothing to roll back.
                if (trans != null)
                {
                    RollbackTransaction(trans);
                }
                throw;
            }
            finally
            {
                // Disposal follows commit or rollback on both paths, and the connection is closed
                // last, after the transaction that uses it.
                if (trans != null)
                {
                    trans.Dispose();
                }
                if (conn != null)
                {
                    DataLayer.CloseConnectionIfOpen(conn);
                }
            }
        }

        /// <summary>
        /// Does no commit or rollback itself; the caller owns the transaction, and an exception
        /// from one entity stops the loop with earlier entities already written in it.
        /// </summary>
        public void Persist(IDbTransaction _transaction, List<DataRelationship> _entities)
        {
            foreach (var dr in _entities)
            {
                Persist(_transaction, dr);
            }
        }


        /// <summary>
        /// Removes the parent's links to all of its children within the caller's transaction; the
        /// child objects keep their own rows.
        /// </summary>
        public void DeleteChildren(IDbTransaction _trans, Guid _parentDataObjectGuid)
        {
            var parms = new DBParameterList(ParameterManager);

            try
            {
                parms.Add("@ParentDataObjectGuid", 50, _parentDataObjectGuid.ToString());
                ExecuteSQL(_trans, DELETE_CHILDREN, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Same delete as the overload above, but run through ExecuteSQL without a caller's
        /// transaction.
        /// </summary>
        public void DeleteChildren(Guid _parentDataObjectGuid)
        {
            var parms = new DBParameterList(ParameterManager);

            try
            {
                parms.Add("@ParentDataObjectGuid", 50, _parentDataObjectGuid.ToString());
                ExecuteSQL(DELETE_CHILDREN, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        public void DeleteChildren(Type _dataObjectType, Guid _internalObjectTypeGuid)
        {
            var parms = new DBParameterList(ParameterManager);

            try
            {
                // The type goes in as its portable type name, up to 255 characters, and must match
                // how DataObjectType is stored for the subquery to find any rows.
                parms.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));
                parms.Add("@InternalObjectTypeGuid", 50, _internalObjectTypeGuid.ToString());
                ExecuteSQL(DELETE_CHILDREN_INSTANCES, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Same delete as the overload above, run inside the caller's transaction so it can be
        /// rolled back with related changes.
        /// </summary>
        public void DeleteChildren(IDbTransaction _transaction, Type _dataObjectType, Guid _internalObjectTypeGuid)
        {
            var parms = new DBParameterList(ParameterManager);

            try
            {
                parms.Add("@DataObjectType", 255, XmlSerializationHelper.GetPortableTypeName(_dataObjectType));
                parms.Add("@InternalObjectTypeGuid", 50, _internalObjectTypeGuid.ToString());
                ExecuteSQL(_transaction, DELETE_CHILDREN_INSTANCES, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Returns every relationship row naming this parent, one per child link.
        /// </summary>
        public List<DataRelationship> GetChildren(Guid _parentDataObjectGuid)
        {
            var parms = new DBParameterList(ParameterManager);

            try
            {
                parms.Add("@ParentDataObjectGuid", 50, _parentDataObjectGuid.ToString());
                return GetList(GET_CHILDREN, parms);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                parms.Dispose();
            }
        }

        /// <summary>
        /// Populate calls this for each row, so an override here changes the object type every read
        /// returns.
        /// </summary>
        public override DataRelationship GetNewItem()
        {
            return new DataRelationship();
        }

        #endregion
    }
}
