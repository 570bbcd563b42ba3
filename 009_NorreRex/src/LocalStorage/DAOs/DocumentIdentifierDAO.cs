/*
 * Stores and reads DocumentIdentifier rows, which are typed string values each tied to a
 * DataObject by its guid, on top of AbstractPluggableDAO. The base class gets the table SQL, index
 * statements and the Populate row mapper from here, and Persist chooses between insert and update
 * by looking up the row ID for the entity's guid. The list overloads of Persist replace every
 * identifier of one data object: they delete its rows first and then insert the new set. Lookups
 * by type and value use exact or substring matching. The full variant joins DataObject so Populate
 * can attach a query result, and the lite variant reads only the identifier table. Most methods
 * build a DBParameterList, dispose it in finally, and log and rethrow any exception.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using System.Text;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.LocalStorage;
using NorreRex.LocalStorage.DataCache;

#endregion

namespace NorreRex.LocalStorage.DAOs
{
    /// <summary>
    /// Data access object for the DocumentIdentifier table, where each row links a DataObject guid
    /// to an identifier type and a value.
    /// </summary>
    public class DocumentIdentifierDAO : AbstractPluggableDAO<DocumentIdentifier>
    {
        #region Fields

        /// <summary>
        /// Reads one identifier by its numeric ID. The inner join drops identifiers whose
        /// DataObject row is missing, and no DataObjectID column is selected, so Populate leaves
        /// Result unset.
        /// </summary>
        private const string GET =
            @"
            SELECT di.DocumentIdentifierID, di.Guid,
                   di.DocumentIdentifierType, di.Value, di.QuestionTypeGuid,
                   di.DocumentTypeGuid,
                   d.Guid as DataObjectGuid
            FROM DocumentIdentifier di
                JOIN DataObject d on di.DataObjectGuid = d.Guid
            WHERE di.DocumentIdentifierID = @DocumentIdentifierID";

        /// <summary>
        /// Reads all identifiers of one data object, with the same join rule as GET and no Result
        /// attached.
        /// </summary>
        private const string GET_IDENTIFIERS =
            @"
            SELECT di.DocumentIdentifierID, di.Guid,
                   di.DocumentIdentifierType, di.Value, di.QuestionTypeGuid,
                   di.DocumentTypeGuid,
                   d.Guid as DataObjectGuid
            FROM DocumentIdentifier di
                JOIN DataObject d on di.DataObjectGuid = d.Guid
            WHERE di.DataObjectGuid = @DataObjectGuid";

        /// <summary>
        /// Format template: {0} is the column expression for Value, {1} is "=" or "LIKE", and {2}
        /// is an optional LIMIT clause. DataObjectID is selected, so Populate builds Result from
        /// the joined columns, and rows come back newest-modified first.
        /// </summary>
        private const string GET_BY_TYPE_AND_VALUE =
            @"
            SELECT di.DocumentIdentifierID, di.Guid,
                   di.DocumentIdentifierType, di.Value, di.QuestionTypeGuid,
                   di.DocumentTypeGuid,
                   di.DataObjectGuid,
                   do.DataObjectID, do.DataObjectType, do.DateTimeStamp,
                   do.Name, do.Description, do.ParentGuid, 
                   do.Latitude, do.Longitude, do.Altitude, do.InternalObjectTypeName, 
                   do.InternalObjectTypeGuid, do.CreatedBySystemUserGuid, do.CreatedDateTime, 
                   do.LastModifiedBySystemUserGuid, do.LastModifiedDateTime, 
                   do.ImageGuid, do.SecondaryImageGuid, do.ObjectDescriptor1, do.ObjectDescriptor2, 
                   do.ObjectDescriptor3, do.ObjectDescriptor4, do.ObjectDescriptor5, 
                   do.ObjectDescriptor6, do.ObjectDescriptor7, do.ObjectDescriptor8,
                   do.Status
            FROM DocumentIdentifier di
                JOIN DataObject do on di.DataObjectGuid = do.Guid
            WHERE {0} {1} @Value
            AND di.DocumentIdentifierType = @DocumentIdentifierType
            ORDER BY do.LastModifiedDateTime DESC
			{2}";

        /// <summary>
        /// Lighter lookup with no join, no ordering and no limit. With no DataObjectID column,
        /// Populate attaches no Result.
        /// </summary>
        private const string GET_BY_TYPE_AND_VALUE_LITE =
            @"
            SELECT di.DocumentIdentifierID, di.Guid,
                   di.DocumentIdentifierType, di.Value, di.QuestionTypeGuid,
                   di.DocumentTypeGuid,
                   di.DataObjectGuid
            FROM DocumentIdentifier di
            WHERE {0} {1} @Value
            AND di.DocumentIdentifierType = @DocumentIdentifierType";

        /// <summary>
        /// DocumentIdentifierID is left out because the database assigns it as the identity column.
        /// </summary>
        private const string INSERT =
            @"
            INSERT INTO DocumentIdentifier (Guid, DataObjectGuid, DocumentIdentifierType, Value, QuestionTypeGuid, DocumentTypeGuid)
            VALUES (@Guid, @DataObjectGuid, @DocumentIdentifierType, @Value, @QuestionTypeGuid, @DocumentTypeGuid)";

        /// <summary>
        /// Only Value is changed. Type, question, document type and owner of an existing row keep
        /// their stored values.
        /// </summary>
        private const string UPDATE =
            @"
            UPDATE DocumentIdentifier
            SET Value = @Value
            WHERE DocumentIdentifierID = @DocumentIdentifierID";

        /// <summary>
        /// Removes a single identifier by its numeric ID.
        /// </summary>
        private const string DELETE =
            @"
            DELETE FROM DocumentIdentifier
            WHERE DocumentIdentifierID = @DocumentIdentifierID";

        /// <summary>
        /// Removes every identifier tagged with the given document type guid, across all data
        /// objects.
        /// </summary>
        private const string DELETE_BY_DOC_TYPE =
            @"
            DELETE FROM DocumentIdentifier
            WHERE DocumentTypeGuid = @DocumentTypeGuid";

        /// <summary>
        /// Removes every identifier that belongs to one data object.
        /// </summary>
        private const string DELETE_KEYS =
            @"
            DELETE FROM DocumentIdentifier
            WHERE DataObjectGuid = @DataObjectGuid";

        /// <summary>
        /// Removes the identifiers of all data objects that have the given type name and
        /// InternalObjectTypeGuid, found through a subquery on DataObject.
        /// </summary>
        private const string DELETE_KEYS_INSTANCES =
            @"
            DELETE FROM DocumentIdentifier
            WHERE DataObjectGuid IN (SELECT Guid
				                     FROM DataObject do
				                     WHERE do.DataObjectType = @DataObjectType
				                     AND do.InternalObjectTypeGuid = @InternalObjectTypeGuid)";

        /// <summary>
        /// Removes every identifier tagged with the given question type guid.
        /// </summary>
        private const string DELETE_BY_Q_GUID =
            @"
            DELETE FROM DocumentIdentifier
            WHERE QuestionTypeGuid = @QuestionTypeGuid";

        /// <summary>
        /// {0} takes the identity column type supplied by DataLayer. Guid fields are stored as
        /// nvarchar(50), except DataObjectGuid, which is uniqueidentifier.
        /// </summary>
        private const string CREATE_TABLE =
            @"
            CREATE TABLE DocumentIdentifier(
	            DocumentIdentifierID {0},
	            Guid nvarchar(50) NOT NULL,
	            DataObjectGuid uniqueidentifier NOT NULL,
	            DocumentIdentifierType nvarchar(255) NOT NULL,
	            Value nvarchar(255) NOT NULL,
                QuestionTypeGuid nvarchar(50) NOT NULL,
                DocumentTypeGuid nvarchar(50) NOT NULL)";

        private const string CREATE_INDEX_GUID =
            @"
            CREATE INDEX IX_DocumentIdentifier0 ON DocumentIdentifier 
                ([Guid] ASC)";

        private const string CREATE_INDEX_DATA_OBJECT_GUID =
            @"
            CREATE INDEX IX_DocumentIdentifierDOG ON DocumentIdentifier 
                ([DataObjectGuid] ASC)";

        private const string CREATE_INDEX2 =
            @"
            CREATE INDEX IX_DocumentIdentifier2 ON DocumentIdentifier 
                (QuestionTypeGuid ASC)";

        /// <summary>
        /// Covers Value, type and owner together, the columns that the type-and-value lookups
        /// filter on.
        /// </summary>
        private const string CREATE_INDEX3 =
            @"
            CREATE INDEX IX_DocumentIdentifier3 ON DocumentIdentifier 
                (Value ASC, DocumentIdentifierType ASC, DataObjectGuid ASC)";

        /// <summary>
        /// Covers Value with document type guid.
        /// </summary>
        private const string CREATE_INDEX4 =
            @"
            CREATE INDEX IX_DocumentIdentifier4 ON DocumentIdentifier 
                (Value ASC, DocumentTypeGuid ASC)";
        /// <summary>
        /// Only indexes 2, 3 and 4 have drop names, so the Guid and DataObjectGuid indexes stay in
        /// place during a bulk load.
        /// </summary>
        private const string DROP_INDEX2 = "IX_DocumentIdentifier2";
        private const string DROP_INDEX3 = "IX_DocumentIdentifier3";
        private const string DROP_INDEX4 = "IX_DocumentIdentifier4";
        #endregion

        #region Public Methods

        
        /// <summary>
        /// Convenience constructor that always asks the base class to create indexes.
        /// </summary>
        internal DocumentIdentifierDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
            :this(_connectionManager, _dbConfig, true)
        {
        }

        /// <summary>
        /// Passes the table name "DocumentIdentifier" and the index flag on to the base DAO.
        /// </summary>
        internal DocumentIdentifierDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, bool _createIndexes)
            : base(_connectionManager, _dbConfig, "DocumentIdentifier", _createIndexes)
        {
        }

        protected override string GetTableSql()
        {
            // Inserts the database-specific identity type into the CREATE TABLE template.
            return String.Format(CREATE_TABLE, DataLayer.GetIdentityDataType());
        }

        public override void CreateIndexes()
        {
            // Runs all five index statements in order on DataLayer.
            DataLayer.ExecuteSQL(CREATE_INDEX_GUID);
            DataLayer.ExecuteSQL(CREATE_INDEX_DATA_OBJECT_GUID);
            DataLayer.ExecuteSQL(CREATE_INDEX2);
            DataLayer.ExecuteSQL(CREATE_INDEX3);
            DataLayer.ExecuteSQL(CREATE_INDEX4);
        }

        /// <summary>Use this method to drop the base table indexes prior to major db load (during sync).</summary>
        public override void DropIndexes()
        {
            // Drops the three value and question indexes by name, which are the indexes rebuilt by
            // CreateIndexes.
            DataLayer.DropIndex(TableName, DROP_INDEX2);
            DataLayer.DropIndex(TableName, DROP_INDEX3);
            DataLayer.DropIndex(TableName, DROP_INDEX4);
        }

        /// <summary>Populate an Entity with data from a single row of a database recordset.</summary>
        public override DocumentIdentifier Populate(DataRow _dr)
        {
            // The guid columns hold text and are converted back to Guid values. ID comes from the
            // identity column.
            DocumentIdentifier item = new DocumentIdentifier()
            {
                ID = StaticRowHandler.GetInteger(_dr, "DocumentIdentifierID"),
                Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid"),
                QuestionTypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "QuestionTypeGuid"),
                DocumentIdentifierType =
                    StaticRowHandler.GetString(_dr, "DocumentIdentifierType"),
                DataObjectGuid = StaticRowHandler.GetStringAsGuid(_dr, "DataObjectGuid"),
                Value = StaticRowHandler.GetString(_dr, "Value"),
                DocumentTypeGuid = StaticRowHandler.GetStringAsGuid(_dr, "DocumentTypeGuid")
            };

            // Only the full type-and-value query selects DataObjectID, so this check decides
            // whether the joined DataObject columns are turned into a Result.
            if(StaticRowHandler.ContainsColumn(_dr, "DataObjectID"))
            {
                // We joined w/ DataObject table, so create it now
                item.Result = DataObjectDAO.PopulateQueryResult(_dr, null, null);
                // Both guids of the result are set to the identifier's owning data object guid, so
                // callers can reach that object from the result.
                item.Result.InternalObjectGuid = item.DataObjectGuid;
                item.Result.Guid = item.DataObjectGuid;
            }

            // Hands the entity to the base class hook before it is returned.
            this.HandlePostPopulate(item);

            return item;
        }

        /// <summary>Persist the specified object to the Database.</summary>
        public override int Persist(IDbTransaction _transaction,
            DocumentIdentifier _entity)
        {
            // In insert-only mode no lookup is done. An entity without a guid gets a new one and
            // ID 0, and every entity is inserted as a new row.
            if (InsertOnly)
            {
                if (_entity.Guid == Guid.Empty)
                {
                    _entity.Guid = Guid.NewGuid();
                    _entity.ID = 0;
                }
                return Insert(_transaction, _entity);
            }

            // A new guid means the row cannot exist yet, so ID 0 sends it to Insert.
            if (_entity.Guid == Guid.Empty)
            {
                _entity.Guid = Guid.NewGuid();
                _entity.ID = 0;
            }
            else
                _entity.ID = GetID(_transaction, _entity.Guid);

            if (_entity.ID == 0)
                return Insert(_transaction, _entity);
            return this.Update(_transaction, _entity);
        }

        /// <summary>Update the specified entity record.</summary>
        private int Update(IDbTransaction _transaction,
            DocumentIdentifier _entity)
        {
            // Binds only Value (size 255, the column width) and the ID, matching the UPDATE
            // statement.
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@Value", 255, _entity.Value);
                paramList.Add("@DocumentIdentifierID", DataType.Integer, _entity.ID);

                return ExecuteSQL(_transaction, UPDATE, paramList);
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

        /// <summary>Insert the specified entity record.</summary>
        private int Insert(IDbTransaction _trans, DocumentIdentifier _entity)
        {
            // Guid fields are bound as strings of size 50 to fit the nvarchar(50) columns. Value
            // and type use size 255.
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@Guid", 50, _entity.Guid.ToString());
                paramList.Add("@DocumentIdentifierType", 255, _entity.DocumentIdentifierType);
                paramList.Add("@DataObjectGuid", 50, _entity.DataObjectGuid);
                paramList.Add("@Value", 255, _entity.Value);
                paramList.Add("@QuestionTypeGuid", 50, _entity.QuestionTypeGuid.ToString());
                paramList.Add("@DocumentTypeGuid", 50, _entity.DocumentTypeGuid.ToString());


                // With no transaction the insert runs on its own connection through the base
                // ExecuteSQL.
                if (_trans != null)
                {
                    return ExecuteSQL(_trans, INSERT, paramList);
                }
                else
                {
                    return ExecuteSQL(INSERT, paramList);
                }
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

        /// <summary>Returns a DocumentIdentifier specified by its ID.</summary>
        public override DocumentIdentifier Get(int _id)
        {
            // Reads outside any transaction by passing null.
            return Get(null, _id);
        }

        /// <summary>Returns a DocumentIdentifier specified by its ID.</summary>
        public override DocumentIdentifier Get(IDbTransaction _transaction,
            int _id)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DocumentIdentifierID", DataType.Integer, _id);

                // GetItem runs GET and maps the row through Populate.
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

        /// <summary>
        /// Deletes one identifier by ID, outside any transaction.
        /// </summary>
        public void Delete(int _dataKeyID)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DocumentIdentifierID", DataType.Integer, _dataKeyID);

                this.ExecuteSQL(DELETE, paramList);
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
        /// Deletes every identifier that refers to the given question type, outside any
        /// transaction.
        /// </summary>
        public void DeleteByQuestionTypeGuid(Guid _questionTypeGuid)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@QuestionTypeGuid", 50, _questionTypeGuid);

                ExecuteSQL(DELETE_BY_Q_GUID, paramList);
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
        /// Deletes every identifier that has the given document type, inside the caller's
        /// transaction.
        /// </summary>
        public void DeleteByDocumentTypeGuid(IDbTransaction _transaction, Guid _documentTypeGuid)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DocumentTypeGuid", 50, _documentTypeGuid);

                this.ExecuteSQL(_transaction, DELETE_BY_DOC_TYPE, paramList);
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

        // Meant for persisting only, to delete all document identifiers
        // for a document it is best to first delete the document
        public void Persist(Guid _dataObjectGuid, List<DocumentIdentifier> _entities)
        {
            // Opens its own connection and transaction, so the delete and all inserts succeed or
            // fail together. Unlike the transactional overload, items with an empty Guid are
            // inserted with that guid unchanged.
            IDbConnection conn = null;
            IDbTransaction trans = null;
            try
            {
                conn = DataLayer.GetConnection();
                trans = BeginTransaction(conn);

                // The delete runs first, so the list replaces the stored set rather than adding to
                // it. An empty list leaves the data object with no identifiers.
                DeleteKeys(trans, _dataObjectGuid);
                foreach (DocumentIdentifier item in _entities)
                {
                    // Overwrites each caller item's owner guid with the given data object guid
                    // before inserting it.
                    item.DataObjectGuid = _dataObjectGuid;
                    Insert(trans, item);
                }

                CommitTransaction(trans);
            }
            catch (Exception ex)
            {
                // The failure is logged and the transaction rolled back, so the previous
                // identifiers remain, and the exception is rethrown.
                TraceFileHelper.Exception(ex.ToString());
                if (trans != null)
                    RollbackTransaction(trans);
                throw;
            }
            finally
            {
                // Disposes the transaction and closes the connection whether the commit succeeded
                // or not.
                if (trans != null)
                    trans.Dispose();

                DataLayer.CloseConnectionIfOpen(conn);
            }
        }

        // Meant for persisting only, to delete all document identifiers
        // for a document it is best to first delete the document
        public void Persist(IDbTransaction _transaction, Guid _dataObjectGuid,
            List<DocumentIdentifier> _entities)
        {
            // Runs inside the caller's transaction. This method never commits or rolls back, so
            // the caller must do so after an exception.
            try
            {
                DeleteKeys(_transaction, _dataObjectGuid);
                foreach (DocumentIdentifier item in _entities)
                {
                    // Items without a guid get a fresh one before they are inserted.
                    if (item.Guid == Guid.Empty)
                    {
                        item.Guid = Guid.NewGuid();
                        item.ID = 0;
                    }
                    item.DataObjectGuid = _dataObjectGuid;
                    Insert(_transaction, item);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Deletes one data object's identifiers outside any transaction.
        /// </summary>
        public void DeleteKeys(Guid _dataObjectGuid)
        {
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
        /// The type is turned into its portable name to match DataObject.DataObjectType. A null
        /// type throws ArgumentNullException before any SQL runs.
        /// </summary>
        public void DeleteKeys(Type _dataObjectType, Guid _internalObjectGuid)
        {
            if (_dataObjectType == null)
                throw new ArgumentNullException("_dataObjectType");

            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DataObjectType", 255, _dataObjectType.GetPortableTypeName());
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
        /// Transactional form of the type-based delete. The guid is bound as its string form.
        /// </summary>
        public void DeleteKeys(IDbTransaction _trans, Type _dataObjectType,
            Guid _internalObjectTypeGuid)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DataObjectType", 255, _dataObjectType.GetPortableTypeName());
                paramList.Add("@InternalObjectTypeGuid", 50,
                    _internalObjectTypeGuid.ToString());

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
        /// A null transaction sends the delete through the non-transactional ExecuteSQL.
        /// </summary>
        public void DeleteKeys(IDbTransaction _trans, Guid _dataObjectGuid)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DataObjectGuid", 50, _dataObjectGuid);

                if (_trans != null)
                {
                    ExecuteSQL(_trans, DELETE_KEYS, paramList);
                }
                else
                {
                    ExecuteSQL(DELETE_KEYS, paramList);
                }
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

        /// <summary>
        /// Returns every identifier owned by the data object, read through GET_IDENTIFIERS without
        /// a Result.
        /// </summary>
        public List<DocumentIdentifier> GetDocumentIdentifiers(Guid _dataObjectGuid)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DataObjectGuid", 50, _dataObjectGuid);

                return GetList(GET_IDENTIFIERS, paramList);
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
        /// Finds identifiers of one type whose Value either equals the given string or contains it,
        /// each with its joined data object as Result.
        /// </summary>
        public List<DocumentIdentifier> GetByTypeAndValue(string _strType, 
            string _strValue, bool _bExact)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DocumentIdentifierType", 255, _strType);
                // A non-exact search wraps the value in '%' for a substring LIKE. Any '%' or '_'
                // already in the value still acts as a wildcard.
                if (_bExact)
                    paramList.Add("@Value", 255, _strValue);
                else
                    paramList.Add("@Value", 255, "%" + _strValue + "%");

                string strGet = GET_BY_TYPE_AND_VALUE;
                string strValueCompare = "di.Value";
                string strLimit = "";
                // The SQLite settings differ from other databases. An exact search compares the
                // expression (di.Value || ''), so SQLite cannot use an index on Value for that
                // term, and it returns at most one row, the most recently modified. A substring
                // search is capped at 1000 rows. Other databases get no LIMIT clause.
                if (DataLayer.DataLayerType == DataLayerTypes.SQLite)
                {
                    if (_bExact)
                    {
                        strValueCompare = "(di.Value || '')";
                        strLimit = "LIMIT 1";
                    }
                    else
                    {
                        strLimit = "LIMIT 1000";
                    }
                }
                if (!_bExact)
                {
                    // For example, an exact search on SQLite produces "WHERE (di.Value || '') =
                    // @Value ... LIMIT 1", while on other databases it produces "WHERE di.Value =
                    // @Value" with an empty limit.
                    strGet = String.Format(strGet, strValueCompare, "LIKE", strLimit);
                }
                else
                {
                    strGet = String.Format(strGet, strValueCompare, "=", strLimit);
                }

                // Get a result and store it in the item for any outside use
                return GetList(strGet, paramList);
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
        /// Supplies an empty entity for the base class to fill.
        /// </summary>
        public override DocumentIdentifier GetNewItem()
        {
            return new DocumentIdentifier();
        }

        /// <summary>
        /// Same matching as GetByTypeAndValue, but it reads only the identifier table, attaches no
        /// Result, and has no row limit on any database.
        /// </summary>
        public List<DocumentIdentifier> GetByTypeAndValueLite(string _strType, 
            string _strValue, bool _bExact)
        {
            DBParameterList paramList = new DBParameterList(ParameterManager);
            try
            {
                paramList.Add("@DocumentIdentifierType", 255, _strType);
                if (_bExact)
                    paramList.Add("@Value", 255, _strValue);
                else
                    paramList.Add("@Value", 255, "%" + _strValue + "%");

                string strGet = GET_BY_TYPE_AND_VALUE_LITE;
                string strValueCompare = "di.Value";
                // Only exact SQLite searches use the concatenated expression. A LIKE search
                // compares di.Value directly.
                if (DataLayer.DataLayerType == DataLayerTypes.SQLite && _bExact)
                {
                    strValueCompare = "(di.Value || '')";
                }
                if (!_bExact)
                {
                    strGet = String.Format(strGet, strValueCompare, "LIKE");
                }
                else
                {
                    strGet = String.Format(strGet, strValueCompare, "=");
                }

                // Do not get a result.  Built for speed
                return GetList(strGet, paramList);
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
    }
}
