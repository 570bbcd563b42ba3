/*
 * Maps SystemUser objects to and from the Person reporting table. Populate and PersistWithResult
 * are the row-to-object and object-to-parameter halves the base DAO calls, and GetTableSql
 * supplies the CREATE text with the identity and large-string types filled in. The Email column is
 * bound to the EmailAddress property in both directions, the one place where a column and its
 * property have different names.
 */
using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// The Person table: the system users, joined by the document views as creator and last
    /// modifier.
    /// </summary>
    internal class PersonDAO : AbstractReportingDAO<SystemUser>
    {
        #region Constants...

        /// <summary>
        /// Note is the only large-string column ({1}); NamePrefix and NameSuffix are capped at 64
        /// characters and the other text columns at 255.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [Person] (
                [PersonID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [PartyGuid] uniqueidentifier,
                [Username] nvarchar(255),
                [GivenName] nvarchar(255),
                [FamilyName] nvarchar(255),
                [MiddleName] nvarchar(255),
                [NamePrefix] nvarchar(64),
                [NameSuffix] nvarchar(64),
                [JobTitle] nvarchar(255),
                [Email] nvarchar(255),
                [Note] {1},
                [CreatedDateTime] DateTime,
                [LastModifiedDateTime] DateTime)";

        private const string INSERT = @"
            INSERT INTO [Person] ([Guid], [RowVer], [Active], [PartyGuid], [Username], [GivenName], [FamilyName], [MiddleName],
                   [NamePrefix], [NameSuffix], [JobTitle], [Email], [Note], [CreatedDateTime], [LastModifiedDateTime])
            VALUES (@Guid, @RowVer, @Active, @PartyGuid, @Username, @GivenName, @FamilyName, @MiddleName,
                   @NamePrefix, @NameSuffix, @JobTitle, @Email, @Note, @CreatedDateTime, @LastModifiedDateTime)";

        /// <summary>
        /// Keyed on Guid; neither statement sets the identity column PersonID, which is left to the
        /// database.
        /// </summary>
        private const string UPDATE = @"
            UPDATE [Person]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [PartyGuid] = @PartyGuid,
                [Username] = @Username,
                [GivenName] = @GivenName,
                [FamilyName] = @FamilyName,
                [MiddleName] = @MiddleName,
                [NamePrefix] = @NamePrefix,
                [NameSuffix] = @NameSuffix,
                [JobTitle] = @JobTitle,
                [Email] = @Email,
                [Note] = @Note,
                [CreatedDateTime] = @CreatedDateTime,
                [LastModifiedDateTime] = @LastModifiedDateTime
            WHERE [Guid] = @Guid";

        #endregion

        public PersonDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override SystemUser GetNewItem()
        {
            return new SystemUser();
        }

        public override SystemUser Populate(DataRow _dr)
        {
            SystemUser user = GetNewItem();
            // The user's own columns are read after PopulateBase; each column name string must
            // match CREATE_TABLE exactly.
            PopulateBase(user, _dr);
            user.PartyGuid = StaticRowHandler.GetStringAsGuid(_dr, "PartyGuid");
            user.Username = StaticRowHandler.GetString(_dr, "Username");
            user.GivenName = StaticRowHandler.GetString(_dr, "GivenName");
            user.FamilyName = StaticRowHandler.GetString(_dr, "FamilyName");
            user.MiddleName = StaticRowHandler.GetString(_dr, "MiddleName");
            user.NamePrefix = StaticRowHandler.GetString(_dr, "NamePrefix");
            user.NameSuffix = StaticRowHandler.GetString(_dr, "NameSuffix");
            user.JobTitle = StaticRowHandler.GetString(_dr, "JobTitle");
            user.EmailAddress = StaticRowHandler.GetString(_dr, "Email");
            user.Note = StaticRowHandler.GetString(_dr, "Note");
            return user;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, SystemUser _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                // Guid is bound as a string of up to 50 characters; its standard 36-character form
                // fits, and UPDATE uses it to find the row.
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                // PartyGuid and Note use the nullable helpers, while the other text fields are
                // bound with fixed types and lengths that match their columns.
                p.AddNullableGuid("@PartyGuid", _entity.PartyGuid);
                p.Add("@Username", DataType.NVarChar, 255, _entity.Username);
                p.Add("@GivenName", DataType.NVarChar, 255, _entity.GivenName);
                p.Add("@FamilyName", DataType.NVarChar, 255, _entity.FamilyName);
                p.Add("@MiddleName", DataType.NVarChar, 255, _entity.MiddleName);
                // The 64 passed here matches the nvarchar(64) of NamePrefix and NameSuffix; change
                // both together.
                p.Add("@NamePrefix", DataType.NVarChar, 64, _entity.NamePrefix);
                p.Add("@NameSuffix", DataType.NVarChar, 64, _entity.NameSuffix);
                p.Add("@JobTitle", DataType.NVarChar, 255, _entity.JobTitle);
                p.Add("@Email", DataType.NVarChar, 255, _entity.EmailAddress);
                p.AddNullableString("@Note", _entity.Note);
                // Both timestamps pass through GetQueryDate from the base class before binding, as
                // in the other DAOs here that store dates.
                p.Add("@CreatedDateTime", DataType.DateTime, GetQueryDate(_entity.CreatedDateTime));
                p.Add("@LastModifiedDateTime", DataType.DateTime, GetQueryDate(_entity.LastModifiedDateTime));
                // One parameter list serves INSERT and UPDATE because both statements use
                // identical parameter names.
                return InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }
        }

        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true), DataLayer.GetLargeStringDataType());
        }
    }
}
