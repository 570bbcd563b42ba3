using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using System.Data;
using NorreRex.LocalStorage.DataCache;

namespace NorreRex.LocalStorage.DAOs
{
    public class CacheSettingDAO : AbstractPluggableDAO<CacheSetting>
    {
        /// <summary>
        /// {0} is replaced with the identity column type supplied by the data layer in GetTableSql.
        /// </summary>
        const string CREATE_TABLE = @"
            CREATE TABLE CacheSetting(
	            CacheSettingID {0},
	            Name nvarchar(50) NOT NULL,
	            Value nvarchar(255) NOT NULL,
	            Guid nvarchar(50) NULL)";

        /// <summary>
        /// Create indexes in CacheSetting table.
        /// </summary>
        public override void CreateIndexes()
        {
        }

        /// <summary>
        /// Drop indexes in CacheSetting table.
        /// </summary>
        public override void DropIndexes()
        {
        }

        /// <summary>
        /// Name is not declared unique in the table; if several rows share a name, the scalar query
        /// returns just one of them.
        /// </summary>
        const string GET_ID_BY_NAME = @"
            SELECT CacheSettingID
            FROM CacheSetting
            WHERE Name = @Name";

        const string BASE_SELECT = @"
            SELECT CacheSettingID, Name, Value, Guid
            FROM CacheSetting";

        const string GET_CACHE_SETTING = @"
            SELECT *
            FROM (
            SELECT CacheSettingID, Name, Value, Guid
            FROM CacheSetting) base
            WHERE CacheSettingID = @CacheSettingID";

        const string INSERT = @"
            INSERT INTO CacheSetting(Name, Value, Guid)
            VALUES (@Name, @Value, @Guid)";

        const string UPDATE = @"
            UPDATE CacheSetting
            SET Value = @Value
            WHERE CacheSettingID = @CacheSettingID";
        /// <summary>
        /// Initializes a new instance of the <see cref="CacheSettingDAO"/> class.
        /// </summary>
        /// <param name="_connectionManager">The connection manager.</param>
        /// <param name="_dbConfig">The database configuration.</param>
        public CacheSettingDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
            : base(_connectionManager,_dbConfig, "CacheSetting", true)
        {
        }

        /// <summary>
        /// Get the table creation SQL.
        /// </summary>
        /// <returns>A string containing the SQL.</returns>
        protected override string GetTableSql()
        {
            // The arguments (false, true) are passed through unchanged to the data layer; their
            // meaning is defined there.
            return String.Format(CREATE_TABLE, this.DataLayer.GetIdentityDataType(false, true));
        }

       

        /// <summary>
        /// Provide a a CacheSetting object baced on the specifed data row.
        /// </summary>
        /// <param name="_dr">The row containing the data.</param>
        /// <returns>The CacheSetting object.</returns>
        public override CacheSetting Populate(DataRow _dr)
        {
            CacheSetting cacheSetting = GetNewItem();
            cacheSetting.Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
            cacheSetting.ID = StaticRowHandler.GetInteger(_dr, "CacheSettingID");
            cacheSetting.Name = StaticRowHandler.GetString(_dr, "Name");
            cacheSetting.Value = StaticRowHandler.GetString(_dr, "Value");
            return cacheSetting;
        }

        /// <summary>
        /// Provide the database ID for the specified cache setting.
        /// </summary>
        /// <param name="_transaction">The trasaction to used for this function.</param>
        /// <param name="_name">The cacheSetting for which to retrieve the database ID.</param>
        /// <returns>The database ID.</returns>
        public int GetID(IDbTransaction _transaction, string _name)
        {
            // When no row matches, the scalar result converts to 0, and Persist reads that 0 as
            // "not present".
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                // create the parametered sql
                parameters.Add("@Name", DataType.VarChar255, _name);

                // return the ID
                return Convert.ToInt32(DataLayer.GetScalarValue(_transaction, GET_ID_BY_NAME, parameters));
            }
            catch (Exception e)
            {
                // trace the exception
                TraceFileHelper.Exception(e);
                // The exception is traced and then rethrown so the caller's transaction can roll
                // back.
                throw;
            }
            finally
            {
                // make sure we don't generate a memory leak
                parameters.Dispose();
            }
        }

        /// <summary>
        /// Provide the database ID for the specified cache setting.
        /// </summary>
        /// <param name="_name">The cacheSetting for which to retrieve the database ID.</param>
        /// <returns>The database ID.</returns>
        public int GetID(string _name)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                // create the parametered sql
                parameters.Add("@Name", DataType.VarChar255, _name);

                // return the ID
                return Convert.ToInt32(DataLayer.GetScalarValue(GET_ID_BY_NAME, parameters));
            }
            catch (Exception e)
            {
                // trace the exception
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                // make sure we don't generate a memory leak
                parameters.Dispose();
            }
        }

        /// <summary>
        /// Method that persists a cacheSetting to the database.
        /// </summary>
        /// <param name="_transaction">The transaction to be used to persist the CacheSetting.</param>
        /// <param name="_entity">cacheSetting.</param>
        /// <returns>result of database transaction.</returns>
        public override int Persist(IDbTransaction _transaction, CacheSetting _entity)
        {
            // Check if the cacheSetting exist in the database.
            int cacheCacheSettingID = this.GetID(_transaction, _entity.Name);

            // If it does not exist, insert it in the database.
            if (cacheCacheSettingID == 0)
            {
                // An insert keeps the entity's Guid, while an update changes only Value; Name and
                // Guid stay as they were.
                return this.Insert(_transaction, _entity.Name,_entity.Value, _entity.Guid);
            }

            // Update it in the database.
            return this.Update(_transaction, cacheCacheSettingID, _entity.Value);
        }


        /// <summary>
        /// Persists a CacheSetting to the database with the specified name and value.
        /// </summary>
        /// <param name="_name">The name.</param>
        /// <param name="_value">The value.</param>
        public void Persist(string _name, string _value) 
        {
            // The new setting has a default Guid, which Insert stores as its string form.
            CacheSetting cacheSetting = new CacheSetting(); cacheSetting.Name = _name; cacheSetting.Value = _value;
            this.Persist(cacheSetting);
        }

        /// <summary>
        /// Updates the specified CacheSetting in the database.
        /// </summary>
        /// <param name="_transaction">The transaction.</param>
        /// <param name="_id">The id.</param>
        /// <param name="_value">The value.</param>
        /// <returns></returns>
        private int Update(IDbTransaction _transaction, int _id, string _value)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                parameters.Add("@CacheSettingID", DataType.Integer, _id);
                parameters.Add("@Value", DataType.VarChar255, _value);
                return ExecuteSQL(_transaction, UPDATE, parameters);
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                // prevent memory leaks
                parameters.Dispose();
            }
        }

        /// <summary>
        /// Inserst the specified CacheSetting intothe database
        /// </summary>
        /// <param name="_transaction">The transaction.</param>
        /// <param name="_name">The name.</param>
        /// <param name="_value">The value.</param>
        /// <returns></returns>
        private int Insert(IDbTransaction _transaction, string _name, string _value, System.Guid _guid)
        {
            DBParameterList parameters = new DBParameterList(ParameterManager);

            try
            {
                parameters.Add("@Name", DataType.VarChar255, _name);
                parameters.Add("@Value", DataType.VarChar255, _value);
                parameters.Add("@Guid", DataType.Guid, _guid.ToString());
                return ExecuteSQL(_transaction, INSERT, parameters);
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                // prevent memory leaks
                parameters.Dispose();
            }
        }
        /// <summary>
        /// Get a cache setting from the database using the provided ID.
        /// </summary>
        /// <param name="_id">The provided ID</param>
        /// <returns>The cache setting object</returns>
        public override CacheSetting Get(int _id)
        {
            // A null transaction is passed to the transactional overload.
            return this.Get(null,_id);
        }


        /// <summary>
        /// Get a cacheSetting from the database using the provided ID.
        /// </summary>
        /// <param name="_transaction">The transaction to use for this function.</param>
        /// <param name="_id">The provided ID.</param>
        /// <returns>The cacheSetting object.</returns>
        public override CacheSetting Get(IDbTransaction _transaction, int _id)
        {
            // Create a database parameter list
            DBParameterList parameters = new DBParameterList(this.ParameterManager);

            try
            {
                // Add parameters to the query
                parameters.Add("@CacheSettingID", DataType.Integer, _id);

                // Execute the query
                return base.GetItem(_transaction, GET_CACHE_SETTING, parameters);
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                throw;
            }
            finally
            {
                // Prevent memory leaks
                parameters.Dispose();
            }
        }

        /// <summary>
        /// Provides an empty CacheSetting.
        /// </summary>
        /// <returns></returns>
        public override CacheSetting GetNewItem()
        {
            return new CacheSetting();
        }

        /// <summary>
        /// Gets the cache settings.
        /// </summary>
        /// <returns></returns>
        public List<CacheSetting> GetCacheSettings()
        {
            // The rows are read in no particular order, because the query has no ORDER BY.
            return base.GetList(BASE_SELECT);
        }

        /// <summary>
        /// Gets the cache setting dictionary.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string,string> GetCacheSettingDictionary()
        {
            List<CacheSetting> settings = this.GetCacheSettings();
            Dictionary<string, string> dic = new Dictionary<string, string>(); 
            // Dictionary.Add throws ArgumentException when two rows share a name, and also when a
            // Name is null.
            foreach (CacheSetting setting in settings) { dic.Add(setting.Name, setting.Value); }
            return dic;
        }
    }
}
