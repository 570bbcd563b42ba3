/*
 * Stores login users for each login client in the LoginSystemUser table, including their database
 * key, IV and department, and maps rows to LoginSystemUser objects. Persist inserts or updates
 * depending on whether the entity already has an ID. The Latest column marks the most recent user
 * for a client: inserts always write 'N', and SetLatest clears the flag for the whole client
 * before setting it on one row. Every public data method locks the DAO instance and disposes its
 * parameter lists; all except SetLatest log and rethrow failures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Local.Objects;

namespace NorreRex.DAOs
{
    internal class LoginSystemUserDAO : AbstractPluggableDAO<LoginSystemUser>
    {
        #region SQL

        #region Queries

        /// <summary>
        /// {0} is filled by GetTableSql with the identity column type. Latest holds 'Y' or 'N' and
        /// is read back as a bool.
        /// </summary>
        private const string CREATE_TABLE =
            @"
            CREATE TABLE LoginSystemUser(
	            LoginSystemUserID {0},
	            Guid uniqueidentifier NOT NULL,
	            UserName nvarchar(255) NULL,
	            LoginClientID BIGINT NOT NULL,
                Latest nchar(1) NOT NULL,
                DatabaseKey nvarchar(4000) NULL,
                IV nvarchar(4000) NULL,
                DepartmentGuid uniqueidentifier NOT NULL,
                Department nvarchar(255) NOT NULL)";

        /// <summary>
        /// The index on LoginClientID serves the lookups, deletes and flag updates that filter by
        /// client.
        /// </summary>
        public override void CreateIndexes()
        {
            DataLayer.ExecuteSQL(CREATE_INDEX1);
        }

        private const string CREATE_INDEX1 =
            @"
            CREATE INDEX IX1_LoginSystemUser ON LoginSystemUser 
                (LoginClientID ASC)";

        public override void DropIndexes()
        {
        }

        private const string BASE_SELECT =
            @"
            LoginSystemUserID, Guid, UserName, LoginClientID, Latest, 
                   DatabaseKey, IV, DepartmentGuid, Department
            FROM LoginSystemUser";

        private const string GET =
            @"
            SELECT 
            LoginSystemUserID, Guid, UserName, LoginClientID, Latest, 
                   DatabaseKey, IV, DepartmentGuid, Department
            FROM LoginSystemUser 
            WHERE LoginSystemUserID = @LoginSystemUserID";

        /// <summary>
        /// Relies on SetLatest leaving at most one 'Y' row per client.
        /// </summary>
        private const string GET_LATEST =
            @"
            SELECT 
            LoginSystemUserID, Guid, UserName, LoginClientID, Latest, 
                   DatabaseKey, IV, DepartmentGuid, Department
            FROM LoginSystemUser 
            WHERE Latest = 'Y'
            AND LoginClientID = @LoginClientID";

        private const string GET_BY_CLIENT =
            @"
            SELECT 
            LoginSystemUserID, Guid, UserName, LoginClientID, Latest, 
                   DatabaseKey, IV, DepartmentGuid, Department
            FROM LoginSystemUser 
            WHERE LoginClientID = @LoginClientID";

        /// <summary>
        /// Latest is always written as 'N', so a new row becomes the latest only through SetLatest.
        /// </summary>
        private const string INSERT =
            @"
            INSERT INTO LoginSystemUser (Guid, UserName, LoginClientID, Latest, DatabaseKey, IV, DepartmentGuid, Department)
            VALUES (@Guid, @UserName, @LoginClientID, 'N', @DatabaseKey, @IV, @DepartmentGuid, @Department)";

        /// <summary>
        /// Guid, UserName, LoginClientID and Latest are never changed by an update.
        /// </summary>
        private const string UPDATE =
            @"
            UPDATE LoginSystemUser
            SET DatabaseKey = @DatabaseKey, IV = @IV, Department = @Department, DepartmentGuid = @DepartmentGuid
            WHERE LoginSystemUserID = @LoginSystemUserID";
            
        private const string DELETE_BY_CLIENT =
            @"
            DELETE FROM LoginSystemUser
            WHERE LoginClientID = @LoginClientID";

        private const string DELETE_SYSTEMUSER =
            @"
            DELETE FROM LoginSystemUser
            WHERE LoginSystemUserID = @LoginSystemUserID";

        private const string CLEAR_LATEST =
            @"
            UPDATE LoginSystemUser
            SET Latest = 'N'
            WHERE LoginClientID = @LoginClientID";

        private const string SET_LATEST =
            @"
            UPDATE LoginSystemUser
            SET Latest = 'Y'
            WHERE LoginSystemUserID = @LoginSystemUserID";

        /// <summary>
        /// Changes only DatabaseKey; IV and the other columns keep their values.
        /// </summary>
        private const string SET_PASSWORD =
            @"
             Update LoginSystemUser
             SET DatabaseKey = @DatabaseKey
             WHERE LoginSystemUserID = @LoginSystemUserID";

        #endregion

        #region Indexes

        #endregion

        #endregion

        #region Constructor

        public LoginSystemUserDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
            : base(_connectionManager, _dbConfig, "LoginSystemUser", true)
        {
        }

        #endregion

        protected override string GetTableSql()
        {
            // The identity type supplied by the data layer is substituted into the {0} slot of
            // CREATE_TABLE.
            return String.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true));
        }

        /// <summary>
        /// Maps each column to a property; the Latest character becomes a bool through
        /// GetCharAsBool.
        /// </summary>
        public override LoginSystemUser Populate(DataRow _dr)
        {
            LoginSystemUser loginSystemUser = GetNewItem();

            loginSystemUser.ID = StaticRowHandler.GetInteger(_dr, "LoginSystemUserID");
            loginSystemUser.LoginClientID = StaticRowHandler.GetInteger(_dr, "LoginClientID");
            loginSystemUser.Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
            loginSystemUser.UserName = StaticRowHandler.GetString(_dr, "UserName");
            loginSystemUser.Latest = StaticRowHandler.GetCharAsBool(_dr, "Latest");
            loginSystemUser.DatabaseKey = StaticRowHandler.GetString(_dr, "DatabaseKey");
            loginSystemUser.IV = StaticRowHandler.GetString(_dr, "IV");
            loginSystemUser.DepartmentGuid = StaticRowHandler.GetStringAsGuid(_dr, "DepartmentGuid");
            loginSystemUser.Department = StaticRowHandler.GetString(_dr, "Department");

            return loginSystemUser;
        }

        /// <summary>
        /// An ID of 0 means a new row: after the insert, the generated ID is written back into the
        /// entity and returned. Otherwise only the key, IV and department fields are updated, and
        /// the result of ExecuteSQL is returned.
        /// </summary>
        public override int Persist(IDbTransaction _transaction, LoginSystemUser _entity)
        {
            DBParameterList dbParameterList = new DBParameterList(ParameterManager);

            try
            {
                Monitor.Enter(this);

                if (_entity.ID == 0)
                {
                    dbParameterList.Add("@Guid", 50, _entity.Guid.ToString());
                    dbParameterList.Add("@UserName", 255, _entity.UserName);
                    dbParameterList.Add("@LoginClientID", DataType.Long, _entity.LoginClientID);
                    dbParameterList.AddNullableString("@DatabaseKey", _entity.DatabaseKey);
                    dbParameterList.AddNullableString("@IV", _entity.IV);
                    // Guid.ToString never yields null, so this column always gets a string, and
                    // Guid.Empty is stored as its all-zero text form.
                    dbParameterList.AddNullableString("@DepartmentGuid", _entity.DepartmentGuid.ToString());
                    dbParameterList.AddNullableString("@Department", _entity.Department);

                    _entity.ID = ExecuteSQLGetID(_transaction, INSERT, dbParameterList);
                    return _entity.ID;
                }
                else
                {
                    dbParameterList.Add("@LoginSystemUserID", DataType.Long, _entity.ID);
                    dbParameterList.AddNullableString("@DatabaseKey", _entity.DatabaseKey);
                    dbParameterList.AddNullableString("@IV", _entity.IV);
                    dbParameterList.AddNullableString("@DepartmentGuid", _entity.DepartmentGuid.ToString());
                    dbParameterList.AddNullableString("@Department", _entity.Department);

                    return ExecuteSQL(_transaction, UPDATE, dbParameterList);
                }
            }
            catch (Exception ee)
            {
                TraceFileHelper.Exception(ee);
                throw;
            }
            finally
            {
                dbParameterList.Dispose();
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Runs without a transaction.
        /// </summary>
        public override LoginSystemUser Get(int _id)
        {
            return Get(null, _id);
        }

        public override LoginSystemUser Get(IDbTransaction _transaction, int _id)
        {
            DBParameterList dbParameterList = new DBParameterList(ParameterManager);

            try
            {
                Monitor.Enter(this);

                // An ID of 0 returns null without a query; the finally block still disposes the
                // parameters and releases the lock.
                if (_id == 0)
                    return null;

                dbParameterList.Add("@LoginSystemUserID", DataType.Long, _id);

                return GetItem(_transaction, GET, dbParameterList);
            }
            catch (Exception ee)
            {
                TraceFileHelper.Exception(ee);
                throw;
            }
            finally
            {
                dbParameterList.Dispose();
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Returns every user row for the client, whether or not it is flagged as latest, and runs
        /// without a transaction.
        /// </summary>
        public List<LoginSystemUser> GetSystemUsersByClientId(int _LoginClientID)
        {
            DBParameterList dbParameterList = new DBParameterList(ParameterManager);

            try
            {
                Monitor.Enter(this);

                dbParameterList.Add("@LoginClientID", DataType.Long, _LoginClientID);

                return GetList(GET_BY_CLIENT, dbParameterList);
            }
            catch (Exception ee)
            {
                TraceFileHelper.Exception(ee);
                throw;
            }
            finally
            {
                dbParameterList.Dispose();
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Returns the single row flagged 'Y' for the client.
        /// </summary>
        public LoginSystemUser GetLatestByClientId(int _LoginClientID)
        {
            DBParameterList dbParameterList = new DBParameterList(ParameterManager);

            try
            {
                Monitor.Enter(this);

                dbParameterList.Add("@LoginClientID", DataType.Long, _LoginClientID);

                return GetItem(GET_LATEST, dbParameterList);
            }
            catch (Exception ee)
            {
                TraceFileHelper.Exception(ee);
                throw;
            }
            finally
            {
                dbParameterList.Dispose();
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes every user row that belongs to the client.
        /// </summary>
        public void DeleteSystemUsersByClientId(int _loginClientID)
        {
            DBParameterList dbParameterList = new DBParameterList(ParameterManager);

            try
            {
                Monitor.Enter(this);
                dbParameterList.Add("@LoginClientID", DataType.Long, _loginClientID);
                ExecuteSQL(DELETE_BY_CLIENT, dbParameterList);
            }
            catch (Exception ee)
            {
                TraceFileHelper.Exception(ee);
                throw;
            }
            finally
            {
                dbParameterList.Dispose();
                Monitor.Exit(this);
            }
        }

        public void DeleteSystemUser(int _id)
        {
            DBParameterList dbParameterList = new DBParameterList(ParameterManager);

            try
            {
                Monitor.Enter(this);
                dbParameterList.Add("@LoginSystemUserID", DataType.Long, _id);
                ExecuteSQL(DELETE_SYSTEMUSER, dbParameterList);
            }
            catch (Exception ee)
            {
                TraceFileHelper.Exception(ee);
                throw;
            }
            finally
            {
                dbParameterList.Dispose();
                Monitor.Exit(this);
            }
        }

        public override LoginSystemUser GetNewItem()
        {
            return new LoginSystemUser();
        }

        /// <summary>
        /// Writes only DatabaseKey, leaving IV unchanged, so a caller that also changes the IV
        /// needs Persist instead.
        /// </summary>
        public void UpdatePassword(LoginSystemUser _systemUser)
        {
            DBParameterList dbParameterList = new DBParameterList(ParameterManager);
            try
            {
                Monitor.Enter(this);
                dbParameterList.Add("@LoginSystemUserID", DataType.Long, _systemUser.ID);
                dbParameterList.Add("@DatabaseKey", DataType.String, _systemUser.DatabaseKey);
                ExecuteSQL(SET_PASSWORD, dbParameterList);
            }
            catch (Exception ee)
            {
                TraceFileHelper.Exception(ee);
                throw;
            }
            finally
            {
                dbParameterList.Dispose();
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Demo sessions leave the flags untouched. Clearing must come first, or the row just set
        /// would be cleared too: for client 7 with user 5 flagged, SetLatest(7, 3, false) sets both
        /// rows to 'N' and then user 3 to 'Y'. There is no catch here, so failures reach the caller
        /// without being logged.
        /// </summary>
        public void SetLatest(int _clientId, int _userId, bool _isDemo)
        {
            if (_isDemo) return;
            
            var params1 = new DBParameterList(ParameterManager);
            var params2 = new DBParameterList(ParameterManager);
            try
            {
                Monitor.Enter(this);
                params1.Add("@LoginClientID", DataType.Long, _clientId);
                ExecuteSQL(CLEAR_LATEST, params1);

                params2.Add("@LoginSystemUserID", DataType.Long, _userId);
                ExecuteSQL(SET_LATEST, params2);
            }
            finally
            {
                Monitor.Exit(this);
                params1.Dispose();
                params2.Dispose();
            }
        }
    }
}
