/*
 * Writes log rows into the PersistLog table and checks whether a row with a given first identifier
 * already exists. The short Persist overload builds a PersistLogEntry from its arguments and hands
 * it to the inherited single-argument Persist. The override that takes a transaction binds the
 * entry's fields to the INSERT statement. Reading entries back is not offered: Populate and both
 * Get overloads throw NotSupportedException, so rows can only be written and tested for existence.
 */
using System;
using System.Data;

using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.ServerData.Objects;

namespace NorreRex.ServerSession.DAOs
{
    /// <summary>
    /// Passing true with the table name to the base constructor applies to every instance,
    /// whichever constructor is used.
    /// </summary>
    public sealed class PersistLogDAO : AbstractPluggableDAO<PersistLogEntry>
    {
        private const string TABLENAME = "PersistLog";

        #region SQL Strings
        /// <summary>
        /// InsertDateTime has a UTC default, and INSERT leaves that column out, so the database
        /// stamps each row when it is written.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [PersistLog] (
	            [Identifier1] [varchar](255) NOT NULL,
	            [Identifier2] [varchar](255) NULL,
	            [KeysetGuid] [uniqueidentifier] NOT NULL,
	            [UserGuid] [uniqueidentifier] NOT NULL,
	            [PartyGuid] [uniqueidentifier] NOT NULL,
	            [Type] [varchar](128) NOT NULL,
	            [InsertDateTime] [datetime] NOT NULL CONSTRAINT [DF_PersistLog_InsertDateTime] DEFAULT (getutcdate())
            )";

        /// <summary>
        /// Identifier2 is the only nullable column, so an entry with a null Identifier2 is
        /// accepted; the guid and Type columns are NOT NULL.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO [PersistLog] (
                [Identifier1], 
                [Identifier2], 
                [KeysetGuid], 
                [UserGuid], 
                [PartyGuid], 
                [Type]
            ) Values (
                @Identifier1, 
                @Identifier2, 
                @KeysetGuid, 
                @UserGuid, 
                @PartyGuid, 
                @Type
            )";
        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="_connectionManager"></param>
        /// <param name="_dbConfig"></param>
        public PersistLogDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
            : base(_connectionManager, _dbConfig, TABLENAME, true)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_dataLayer"></param>
        public PersistLogDAO(AbstractDataLayer _dataLayer)
            : base(null, null, TABLENAME, true)
        {
            // This constructor gives the base class no connection manager or config, so the data
            // layer set here is what Exists reads its scalar from.
            base.DataLayer = _dataLayer;
        }

        #region Persistence updates

        #region Exists
        /// <summary>
        /// The CASE always yields exactly one BIT value, 1 or 0, so the cast in Exists gets a value
        /// even when no row matches.
        /// </summary>
        private const string ROW_EXISTS = @"
            SELECT CASE WHEN EXISTS (
                SELECT NULL
                FROM [PersistLog]
                WHERE Identifier1 = @Identifier1
            )
            THEN CAST(1 AS BIT)
            ELSE CAST(0 AS BIT)
            END
        ";

        /// <summary>
        /// Returns true if a row exists with the given identifier
        /// </summary>
        /// <param name="_identifier1"></param>
        /// <returns></returns>
        public bool Exists(string _identifier1)
        {           
            DBParameterList parameters = new DBParameterList(base.ParameterManager);
            parameters.Add("@Identifier1", 255, _identifier1);

            // Only Identifier1 is compared, so a row whose Identifier2 or Type differs still
            // counts as existing.
            return (bool) base.DataLayer.GetScalarValue(ROW_EXISTS, parameters); 
        }
        #endregion

        /// <summary>
        /// Every call builds a new entry, and this method adds no duplicate check, so repeated
        /// calls with the same values add repeated rows unless the caller checks Exists first.
        /// </summary>
        public void Persist(string _identifier1, string _identifier2, Guid _keysetGuid, Guid _userGuid, Guid _partyGuid, string _type)
        {
            var _persistLog = new PersistLogEntry()
            {
                Identifier1 = _identifier1,
                Identifier2 = _identifier2,
                KeysetGuid = _keysetGuid,
                UserGuid = _userGuid,
                PartyGuid = _partyGuid,
                Type = _type
            };
            base.Persist(_persistLog);
        }


        /// <summary>
        /// Entries are never materialised from rows, so any inherited path that needs Populate
        /// fails with NotSupportedException.
        /// </summary>
        public override PersistLogEntry Populate(DataRow _dr)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Persists the item
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public override int Persist(IDbTransaction _transaction, PersistLogEntry _entity)
        {
            // Set the query parameter values
            DBParameterList parameters = new DBParameterList(base.ParameterManager);

            // Any exception while binding or inserting is written to the trace file and not
            // rethrown, so the caller is told 1 whether or not the row was stored.
            try
            {
                parameters.Add("@Identifier1", 255, _entity.Identifier1);
                parameters.Add("@Identifier2", 255, _entity.Identifier2);
                // Guids are bound as strings of their standard 36-character form, which fits the
                // 50-character length.
                parameters.Add("@KeysetGuid", 50, _entity.KeysetGuid.ToString());
                parameters.Add("@UserGuid", 50, _entity.UserGuid.ToString());
                parameters.Add("@PartyGuid", 50, _entity.PartyGuid.ToString());
                parameters.Add("@Type", 128, _entity.Type);

                // Execute the insert
                base.ExecuteSQL(_transaction, INSERT, parameters);
            }
            catch (Exception _ex)
            {
                TraceFileHelper.Exception(_ex);
            }
            finally
            {
                // Disposing in finally releases the parameter list on both the success and the
                // logged-failure path.
                parameters.Dispose();
            }

            // Return the count
            return 1;
        }


        /// <summary>
        /// No integer key exists in this table, so lookup by id is refused.
        /// </summary>
        public override PersistLogEntry Get(int _id)
        {
            throw new NotSupportedException();
        }

        public override PersistLogEntry Get(IDbTransaction _transaction, int _id)
        {
            throw new NotSupportedException();
        }
        #endregion


        public override PersistLogEntry GetNewItem()
        {
            return new PersistLogEntry();
        }


        /// <summary>
        /// The table gets no indexes, so Exists scans on Identifier1 unless indexes are added
        /// elsewhere.
        /// </summary>
        public override void CreateIndexes()
        {}

        public override void DropIndexes()
        {}
    }
}
