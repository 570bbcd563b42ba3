/*
 * Each save of a ServerObject is inserted as a new row, and the identity RowVer assigned by the
 * database is written back onto the object, so one object's history is its rows in RowVer order.
 * Every read builds a filter with the nested Where class. Select turns that filter into SQL with
 * numbered parameters, asks for ordering, a row cap and the Data column as needed, and Populate
 * maps each row back. Some lookups take the newest row per Guid, either in SQL (top 1, descending)
 * or in memory with Newest. The update methods change or delete rows in place inside a transaction
 * the caller supplies. Dispose releases the data layer and then the connection manager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects.Constants;
using NorreRex.ServerData.Enums;
using NorreRex.ServerData.Objects;

namespace NorreRex.ServerData.DAOs
{
    /// <summary>
    /// Stores ServerObject rows in the ServerObject table. Every persist adds a row, so the
    /// identity RowVer orders the versions of one object and the newest row is its current state.
    /// ArchiveDeactivated moves inactive rows to ServerObjectArchive. With shared library data, a
    /// keyset also sees the rows of its library (the Client row's grandparent).
    /// </summary>
    public class ServerObjectDAO : IDisposable
    {
        /// <summary>
        /// The live table name is also passed to the data layer in the constructor.
        /// </summary>
        private const string TABLE_NAME = "ServerObject";
        /// <summary>
        /// Both tables are created from the same CREATE_TABLE text, which is what lets
        /// ArchiveDeactivated copy rows column for column.
        /// </summary>
        private const string ARCHIVE_TABLE_NAME = "ServerObjectArchive";

        /// <summary>
        /// {0} is the table name, {1} the identity type and {2} the large binary type; both types
        /// are asked of the data layer, so the same text serves whichever database DBFactory
        /// picked.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [{0}] (
                [RowVer] {1},
                [KeysetGuid] nvarchar(50) NOT NULL,
                [Guid] nvarchar(50) NOT NULL,
                [ObjectType] int NOT NULL,
                [ParentObjectType] int NULL,
                [ParentGuid] nvarchar(50) NULL,
                [GrandparentObjectType] int NULL,
                [GrandparentGuid] nvarchar(50) NULL,
                [InternalIdentifier] nvarchar(255) NULL,
                [ServerDateTime] datetime NOT NULL,
                [CreatedBySystemUserGuid] nvarchar(50) NULL,
                [CreatedDateTime] datetime NULL,
                [LastModifiedBySystemUserGuid] nvarchar(50) NULL,
                [LastModifiedDateTime] datetime NULL,
                [Active] int NOT NULL,
                [Data] {2} NULL,
                [DataSize] bigint NOT NULL,
                [StorageFormat] int NOT NULL)";

        /// <summary>
        /// Every column except Data. Select appends ",[Data]" only when data is wanted, so listings
        /// can skip the blobs, and ArchiveDeactivated strips RowVer from this list before copying.
        /// </summary>
        private const string COLUMNS_NO_DATA = "[RowVer],[KeysetGuid],[Guid],[ObjectType],[ParentObjectType],[ParentGuid],[GrandparentObjectType],[GrandparentGuid],[InternalIdentifier],[ServerDateTime],[CreatedBySystemUserGuid],[CreatedDateTime],[LastModifiedBySystemUserGuid],[LastModifiedDateTime],[Active],[DataSize],[StorageFormat]";

        /// <summary>
        /// RowVer is left out because the database assigns it as the identity; the Persist
        /// overloads read it back afterwards, and {0} chooses the live or archive table.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO [{0}] ([KeysetGuid],[Guid],[ObjectType],[ParentObjectType],[ParentGuid],[GrandparentObjectType],[GrandparentGuid],[InternalIdentifier],[ServerDateTime],[CreatedBySystemUserGuid],[CreatedDateTime],[LastModifiedBySystemUserGuid],[LastModifiedDateTime],[Active],[Data],[DataSize],[StorageFormat])
            VALUES (@KeysetGuid,@Guid,@ObjectType,@ParentObjectType,@ParentGuid,@GrandparentObjectType,@GrandparentGuid,@InternalIdentifier,@ServerDateTime,@CreatedBySystemUserGuid,@CreatedDateTime,@LastModifiedBySystemUserGuid,@LastModifiedDateTime,@Active,@Data,@DataSize,@StorageFormat)";

        /// <summary>
        /// Columns a paged list may be sorted on.
        /// </summary>
        private static readonly string[] SORT_FIELDS = { "RowVer", "Guid", "InternalIdentifier", "ServerDateTime", "CreatedDateTime", "LastModifiedDateTime", "Active", "DataSize" };

        /// <summary>
        /// Not readonly because Dispose sets it to null.
        /// </summary>
        private AbstractConnectionManager m_connectionManager;
        private readonly DatabaseConfig m_DatabaseConfig;
        /// <summary>
        /// When false, GetLibraryGuid always returns null, so no read falls back to or merges in
        /// library rows.
        /// </summary>
        private readonly bool m_useSharedLibraryData;
        private AbstractDataLayer m_dataLayer;

        public ServerObjectDAO(DatabaseConfig _databaseConfig, bool _useSharedLibraryData)
        {
            m_DatabaseConfig = _databaseConfig;
            m_useSharedLibraryData = _useSharedLibraryData;
            // The configured DBType is cast to DataLayerTypes to choose the connection manager,
            // and the data layer is built on top of that manager.
            m_connectionManager = DBFactory.GetConnectionManager((DataLayerTypes)_databaseConfig.DBType);
            m_dataLayer = DBFactory.GetDataLayer(m_connectionManager, _databaseConfig, TABLE_NAME);
            foreach (string table in new[] { TABLE_NAME, ARCHIVE_TABLE_NAME })
            {
                // A table is only created when missing; an existing table is left as it is,
                // whatever its columns.
                if (!m_dataLayer.TableExists(table))
                    m_dataLayer.ExecuteSQL(string.Format(CREATE_TABLE, table, m_dataLayer.GetIdentityDataType(), m_dataLayer.GetLargeBinaryDataType()));
            }
        }

        /// <summary>
        /// All object types share one table, so every type gets the same data layer.
        /// </summary>
        public AbstractDataLayer GetDataLayer(BiomeObjectTypeID _biomeObjectTypeId)
        {
            // _biomeObjectTypeId is not used.
            return m_dataLayer;
        }

        public DataSet RunUnsafeSQL(string _sql)
        {
            return m_dataLayer.GetDataSet(_sql);
        }

        public DateTime GetDate()
        {
            // Reads the clock of the database server, while GetPersistParameters stamps
            // ServerDateTime from this process with DateTime.UtcNow, so the two values come from
            // different clocks.
            return Convert.ToDateTime(m_dataLayer.GetScalarValue("SELECT CURRENT_TIMESTAMP"));
        }

        #region Persist

        public void Persist(ServerObject _serverObject, bool _archive)
        {
            DBParameterList pl = GetPersistParameters(_serverObject);
            // Always an INSERT, never an UPDATE: saving an object again adds a new version with a
            // higher RowVer.
            _serverObject.RowVer = (ulong)m_dataLayer.ExecuteSQLGetID(string.Format(INSERT, _archive ? ARCHIVE_TABLE_NAME : TABLE_NAME), pl);
        }

        public void Persist(ServerObject _serverObject, IDbTransaction _transaction, bool _archive)
        {
            // A null transaction is accepted and runs the insert outside any transaction through
            // the plain overload.
            if (_transaction == null)
            {
                Persist(_serverObject, _archive);
                return;
            }
            DBParameterList pl = GetPersistParameters(_serverObject);
            _serverObject.RowVer = (ulong)m_dataLayer.ExecuteSQLGetID(_transaction, string.Format(INSERT, _archive ? ARCHIVE_TABLE_NAME : TABLE_NAME), pl);
        }

        public void Persist(ServerObject _serverObject, int _timeout, bool _archive)
        {
            DBParameterList pl = GetPersistParameters(_serverObject);
            // The insert and GetLastID run on the same connection, so the id read back belongs to
            // this insert; the finally block closes that connection even when the insert throws.
            IDbConnection connection = m_dataLayer.GetConnection();
            try
            {
                m_dataLayer.ExecuteSQL(connection, string.Format(INSERT, _archive ? ARCHIVE_TABLE_NAME : TABLE_NAME), pl, _timeout);
                _serverObject.RowVer = (ulong)m_dataLayer.GetLastID(connection);
            }
            finally
            {
                m_dataLayer.CloseConnectionIfOpen(connection);
            }
        }

        private DBParameterList GetPersistParameters(ServerObject _so)
        {
            // Stamps the object itself, so after Persist the caller's ServerObject carries the
            // same ServerDateTime and DataSize as the stored row.
            _so.ServerDateTime = DateTime.UtcNow;
            // A 1,024-byte Data gives DataSize 1024; null Data gives 0 and the Data column is
            // stored as null.
            _so.DataSize = (ulong)(_so.Data == null ? 0 : _so.Data.Length);

            DBParameterList pl = new DBParameterList(m_dataLayer.ParameterManager);
            // Guids are stored as strings in the nvarchar(50) columns, which is why Where.Op also
            // turns Guid values into strings before they are compared.
            pl.Add("@KeysetGuid", 50, _so.KeysetGuid.ToString());
            pl.Add("@Guid", 50, _so.Guid.ToString());
            pl.Add("@ObjectType", DataType.Int, (int)_so.ObjectType);
            pl.Add("@ParentObjectType", DataType.Int, _so.ParentObjectType.HasValue ? (object)(int)_so.ParentObjectType.Value : DBNull.Value);
            pl.AddNullableString("@ParentGuid", _so.ParentGuid.HasValue ? _so.ParentGuid.Value.ToString() : null);
            pl.Add("@GrandparentObjectType", DataType.Int, _so.GrandparentObjectType.HasValue ? (object)(int)_so.GrandparentObjectType.Value : DBNull.Value);
            pl.AddNullableString("@GrandparentGuid", _so.GrandparentGuid.HasValue ? _so.GrandparentGuid.Value.ToString() : null);
            pl.AddNullableString("@InternalIdentifier", 255, _so.InternalIdentifier);
            pl.Add("@ServerDateTime", DataType.DateTime, _so.ServerDateTime);
            pl.Add("@CreatedBySystemUserGuid", 50, _so.CreatedBySystemUserGuid.ToString());
            pl.Add("@CreatedDateTime", DataType.DateTime, _so.CreatedDateTime);
            pl.Add("@LastModifiedBySystemUserGuid", 50, _so.LastModifiedBySystemUserGuid.ToString());
            pl.Add("@LastModifiedDateTime", DataType.DateTime, _so.LastModifiedDateTime);
            // Active is stored as 1 or 0; Populate reads any nonzero value as true, and
            // GetActiveList filters on 1.
            pl.Add("@Active", DataType.Int, _so.Active ? 1 : 0);
            pl.AddNullableBinary("@Data", _so.Data);
            pl.Add("@DataSize", DataType.Long, (long)_so.DataSize);
            pl.Add("@StorageFormat", DataType.Int, (int)_so.StorageFormat);
            return pl;
        }

        #endregion

        #region Selects

        /// <summary>
        /// Builds "ObjectType = @ObjectType AND ..." from name/value pairs; a value of null tests
        /// IS NULL.
        /// </summary>
        private class Where
        {
            public readonly StringBuilder Sql = new StringBuilder();
            public readonly List<KeyValuePair<string, object>> Values = new List<KeyValuePair<string, object>>();

            /// <summary>
            /// A null value becomes "[column] IS NULL" with no parameter, because "= NULL" would
            /// match nothing; no parameter number is used up.
            /// </summary>
            public Where Is(string _column, object _value)
            {
                if (_value == null)
                    return Raw(string.Format("[{0}] IS NULL", _column));
                return Op(_column, "=", _value);
            }

            public Where Op(string _column, string _op, object _value)
            {
                if (Sql.Length > 0) Sql.Append(" AND ");
                // Names are numbered from Values.Count, so W(type, keyset).Is("Guid", g) yields
                // "[ObjectType] = @p0 AND [KeysetGuid] = @p1 AND [Guid] = @p2"; anything that adds
                // to Values directly must take its names the same way to keep them unique.
                string name = "@p" + Values.Count;
                Sql.AppendFormat("[{0}] {1} {2}", _column, _op, name);
                // Guids become strings to match the nvarchar columns and BiomeObjectTypeID values
                // become ints; other values are stored as they are and typed later by
                // GetParameters.
                Values.Add(new KeyValuePair<string, object>(name, _value is Guid ? _value.ToString() : _value is BiomeObjectTypeID ? (object)(int)(BiomeObjectTypeID)_value : _value));
                return this;
            }

            public Where Raw(string _sql)
            {
                // Raw text has no parameter of its own, so any values it refers to must already
                // have been added to Values.
                if (Sql.Length > 0) Sql.Append(" AND ");
                Sql.Append(_sql);
                return this;
            }
        }

        private static Where W(BiomeObjectTypeID _objectType)
        {
            // Every public query starts from one of these two helpers except GetDocLineage, which
            // filters on keyset and Guid only.
            return new Where().Is("ObjectType", _objectType);
        }

        private static Where W(BiomeObjectTypeID _objectType, Guid _keyset)
        {
            return W(_objectType).Is("KeysetGuid", _keyset);
        }

        /// <summary>
        /// Chooses each parameter's database type from the runtime type of its value: strings get
        /// size 255, DateTime is kept as is, ulong (RowVer) becomes long, and anything else, such
        /// as enum ints and the Active flag, is sent as Int.
        /// </summary>
        private DBParameterList GetParameters(Where _where)
        {
            DBParameterList pl = new DBParameterList(m_dataLayer.ParameterManager);
            foreach (var v in _where.Values)
            {
                if (v.Value is string) pl.Add(v.Key, 255, v.Value);
                else if (v.Value is DateTime) pl.Add(v.Key, DataType.DateTime, v.Value);
                else if (v.Value is ulong) pl.Add(v.Key, DataType.Long, (long)(ulong)v.Value);
                else pl.Add(v.Key, DataType.Int, v.Value);
            }
            return pl;
        }

        /// <summary>
        /// Rows matching _where in ascending RowVer order (or descending when _newestFirst), at
        /// most _maxRows of them when it is above 0.
        /// </summary>
        private List<ServerObject> Select(Where _where, int _maxRows = 0, bool _withData = true, bool _newestFirst = false, bool _archive = false, IDbTransaction _transaction = null)
        {
            // The row cap is asked of the data layer in two places, a TOP part after SELECT and a
            // LIMIT part at the end, and the data layer supplies the form its database uses. With
            // _maxRows 1 and _newestFirst this is "SELECT <top> columns,[Data] FROM [ServerObject]
            // WHERE ... ORDER BY [RowVer] DESC <limit>".
            string sql = string.Format("SELECT {0} {1}{2} FROM [{3}] WHERE {4} ORDER BY [RowVer] {5} {6}",
                _maxRows > 0 ? m_dataLayer.GetTopStatement(_maxRows) : "",
                COLUMNS_NO_DATA, _withData ? ",[Data]" : "",
                _archive ? ARCHIVE_TABLE_NAME : TABLE_NAME, _where.Sql,
                _newestFirst ? "DESC" : "ASC",
                _maxRows > 0 ? m_dataLayer.GetLimitStatement(_maxRows) : "");

            DBParameterList pl = GetParameters(_where);
            List<ServerObject> result = new List<ServerObject>();
            // Passing the transaction keeps the read inside the caller's transaction, so it sees
            // that transaction's uncommitted writes; the DataSet is disposed after mapping.
            using (DataSet ds = _transaction == null ? m_dataLayer.GetDataSet(sql, pl) : m_dataLayer.GetDataSet(_transaction, sql, pl))
            {
                // A result with no table gives an empty list rather than an error.
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                        result.Add(Populate(dr, _withData));
                }
            }
            return result;
        }

        private ServerObject SelectNewest(Where _where)
        {
            // Top 1 in descending RowVer order gives the current version with its data, or null
            // when nothing matches.
            return Select(_where, 1, true, true).FirstOrDefault();
        }

        private static ServerObject Populate(DataRow _dr, bool _withData)
        {
            ServerObject so = new ServerObject();
            // Column names here must match COLUMNS_NO_DATA; Data is only read when Select asked
            // for it, since otherwise the column is not in the result.
            so.RowVer = (ulong)StaticRowHandler.GetLong(_dr, "RowVer");
            so.KeysetGuid = StaticRowHandler.GetStringAsGuid(_dr, "KeysetGuid");
            so.Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
            so.ObjectType = (BiomeObjectTypeID)StaticRowHandler.GetInteger(_dr, "ObjectType");
            int? parentType = StaticRowHandler.GetNullableInteger(_dr, "ParentObjectType");
            so.ParentObjectType = parentType.HasValue ? (BiomeObjectTypeID?)parentType.Value : null;
            so.ParentGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "ParentGuid");
            int? grandparentType = StaticRowHandler.GetNullableInteger(_dr, "GrandparentObjectType");
            so.GrandparentObjectType = grandparentType.HasValue ? (BiomeObjectTypeID?)grandparentType.Value : null;
            so.GrandparentGuid = StaticRowHandler.GetNullableStringAsGuid(_dr, "GrandparentGuid");
            so.InternalIdentifier = StaticRowHandler.GetNullableString(_dr, "InternalIdentifier");
            so.ServerDateTime = StaticRowHandler.GetDate(_dr, "ServerDateTime");
            so.CreatedBySystemUserGuid = StaticRowHandler.GetStringAsGuid(_dr, "CreatedBySystemUserGuid");
            so.CreatedDateTime = StaticRowHandler.GetDate(_dr, "CreatedDateTime");
            so.LastModifiedBySystemUserGuid = StaticRowHandler.GetStringAsGuid(_dr, "LastModifiedBySystemUserGuid");
            so.LastModifiedDateTime = StaticRowHandler.GetDate(_dr, "LastModifiedDateTime");
            so.Active = StaticRowHandler.GetInteger(_dr, "Active") != 0;
            so.DataSize = (ulong)StaticRowHandler.GetLong(_dr, "DataSize");
            so.StorageFormat = (DataStorageFormat)StaticRowHandler.GetInteger(_dr, "StorageFormat");
            if (_withData)
                so.Data = StaticRowHandler.GetBinary(_dr, "Data");
            return so;
        }

        /// <summary>
        /// The library keyset of a keyset: the grandparent of its newest Client row.
        /// </summary>
        private Guid? GetLibraryGuid(Guid _keyset)
        {
            if (!m_useSharedLibraryData) return null;
            // The keyset's own Client row is the one whose Guid equals the keyset Guid, and its
            // GrandparentGuid names the library.
            ServerObject client = SelectNewest(W(BiomeObjectTypeID.Client, _keyset).Is("Guid", _keyset));
            // No library is returned when shared data is off, when there is no Client row or no
            // grandparent, or when the grandparent is the keyset itself, so a keyset is never
            // merged with its own rows.
            if (client == null || client.GrandparentGuid == null || client.GrandparentGuid == _keyset) return null;
            return client.GrandparentGuid;
        }

        public ServerObject Get(BiomeObjectTypeID _objectType, Guid _keySetGuid, Guid _objectGuid)
        {
            ServerObject so = SelectNewest(W(_objectType, _keySetGuid).Is("Guid", _objectGuid));
            // The library is only tried after a miss in the keyset's own rows, and never for
            // Client objects, because GetLibraryGuid itself reads the Client row.
            if (so == null && _objectType != BiomeObjectTypeID.Client)
            {
                Guid? library = GetLibraryGuid(_keySetGuid);
                if (library != null)
                {
                    so = SelectNewest(W(_objectType, library.Value).Is("Guid", _objectGuid));
                    // FromLibrary marks the object as read from the library keyset rather than the
                    // requested one.
                    if (so != null) so.FromLibrary = true;
                }
            }
            return so;
        }

        public ServerObject Get(BiomeObjectTypeID _objectType, Guid _keySetGuid, string _internalIdentifier)
        {
            // This and the following Get overloads look only in the given keyset and never fall
            // back to the library.
            return SelectNewest(W(_objectType, _keySetGuid).Is("InternalIdentifier", _internalIdentifier));
        }

        public ServerObject Get(BiomeObjectTypeID _objectType, Guid _keySetGuid, Guid _objectGuid, ulong _rowVersion)
        {
            // Filtering on both Guid and RowVer returns that exact version, or null when that
            // RowVer belongs to another object or does not exist.
            return SelectNewest(W(_objectType, _keySetGuid).Is("Guid", _objectGuid).Is("RowVer", _rowVersion));
        }

        public ServerObject Get(BiomeObjectTypeID _objectType, Guid _keySetGuid, Guid _parentGuid, string _internalIdentifier)
        {
            return SelectNewest(W(_objectType, _keySetGuid).Is("ParentGuid", _parentGuid).Is("InternalIdentifier", _internalIdentifier));
        }

        public ServerObject Get(BiomeObjectTypeID _objectType, Guid _keySetGuid, Guid _parentGuid, Guid _grandParentGuid, string _internalIdentifier)
        {
            return SelectNewest(W(_objectType, _keySetGuid).Is("ParentGuid", _parentGuid).Is("GrandparentGuid", _grandParentGuid).Is("InternalIdentifier", _internalIdentifier));
        }

        /// <summary>
        /// Up to _length bytes of the object's newest data, from _startByte on; empty past the end.
        /// </summary>
        public byte[] GetSomeData(BiomeObjectTypeID _objectType, Guid _keySetGuid, Guid _instanceGuid, long _startByte, int _length)
        {
            // Uses the Guid overload of Get, so library fallback applies and the whole Data is
            // loaded before it is sliced.
            ServerObject so = Get(_objectType, _keySetGuid, _instanceGuid);
            if (so == null || so.Data == null) return null;
            // With 10 bytes of data, _startByte 8 and _length 5 this gives Min(5, 2) = 2 bytes;
            // with _startByte 12 it gives Max(0, -2) = 0, an empty array.
            long count = Math.Max(0, Math.Min(_length, so.Data.LongLength - _startByte));
            byte[] result = new byte[count];
            if (count > 0) Array.Copy(so.Data, _startByte, result, 0, count);
            return result;
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType)
        {
            // Every version of every object of the type across all keysets, oldest first.
            return Select(W(_objectType));
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keySetGuid)
        {
            // All versions are returned, not only the newest.
            List<ServerObject> result = Select(W(_objectType, _keySetGuid));
            Guid? library = _objectType != BiomeObjectTypeID.Client ? GetLibraryGuid(_keySetGuid) : null;
            if (library != null)
            {
                List<ServerObject> shared = Select(W(_objectType, library.Value));
                shared.ForEach(s => s.FromLibrary = true);
                // Library rows come first and the keyset's own rows after, each group in ascending
                // RowVer, so the combined list is not in one RowVer order.
                result.InsertRange(0, shared);
            }
            return result;
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, string _internalIdentifier)
        {
            return Select(W(_objectType).Is("InternalIdentifier", _internalIdentifier));
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, ulong _rowVer, int _maxRows)
        {
            // Ascending order with RowVer greater than the value passed lets a caller page forward
            // by passing the last RowVer it received.
            return Select(W(_objectType).Op("RowVer", ">", _rowVer), _maxRows);
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keySetGuid, ulong _rowVer, int _maxRows)
        {
            return Select(W(_objectType, _keySetGuid).Op("RowVer", ">", _rowVer), _maxRows);
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keySetGuid, ulong _rowVer, int _maxRows, DateTime _maxServerDateTime)
        {
            // ServerDateTime is compared inclusively, so rows stamped exactly at
            // _maxServerDateTime are included.
            return Select(W(_objectType, _keySetGuid).Op("RowVer", ">", _rowVer).Op("ServerDateTime", "<=", _maxServerDateTime), _maxRows);
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keySetGuid, ulong _rowVer, int _maxRows, List<string> _allowedInternalIds)
        {
            Where where = W(_objectType, _keySetGuid).Op("RowVer", ">", _rowVer);
            // A null list means no filter on InternalIdentifier at all.
            if (_allowedInternalIds != null)
            {
                // An empty list returns at once without a query, because "IN ()" is not valid SQL.
                if (_allowedInternalIds.Count == 0) return new List<ServerObject>();
                StringBuilder inList = new StringBuilder();
                foreach (string id in _allowedInternalIds)
                {
                    // Names continue Where's numbering, so after @p0 to @p2 the ids "a" and "b"
                    // become "[InternalIdentifier] IN (@p3,@p4)".
                    string name = "@p" + where.Values.Count;
                    where.Values.Add(new KeyValuePair<string, object>(name, id));
                    inList.Append(inList.Length > 0 ? "," : "").Append(name);
                }
                where.Raw(string.Format("[InternalIdentifier] IN ({0})", inList));
            }
            return Select(where, _maxRows);
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keySetGuid, string _internalIdentifier, DateTime _startDate, DateTime _endDate)
        {
            // Both ends of the date range are inclusive, and a null _internalIdentifier matches
            // rows with no identifier.
            return Select(W(_objectType, _keySetGuid).Is("InternalIdentifier", _internalIdentifier).Op("LastModifiedDateTime", ">=", _startDate).Op("LastModifiedDateTime", "<=", _endDate));
        }

        public List<ServerObject> GetListCreated(BiomeObjectTypeID _objectType, Guid _keySetGuid, string _internalIdentifier, DateTime _startDate, DateTime _endDate)
        {
            return Select(W(_objectType, _keySetGuid).Is("InternalIdentifier", _internalIdentifier).Op("CreatedDateTime", ">=", _startDate).Op("CreatedDateTime", "<=", _endDate));
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keyset, BiomeObjectTypeID _parentObjectType, string _internalIdentifier)
        {
            // The parent type is compared as its int value, as Where.Op converts
            // BiomeObjectTypeID.
            return Select(W(_objectType, _keyset).Is("ParentObjectType", _parentObjectType).Is("InternalIdentifier", _internalIdentifier));
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keyset, BiomeObjectTypeID _parentObjectType)
        {
            return Select(W(_objectType, _keyset).Is("ParentObjectType", _parentObjectType));
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keyset, BiomeObjectTypeID _parentObjectType, ulong _rowver, int _maxRows)
        {
            return Select(W(_objectType, _keyset).Is("ParentObjectType", _parentObjectType).Op("RowVer", ">", _rowver), _maxRows);
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keyset, Guid _parentGuid, string _internalIdentifier)
        {
            return Select(W(_objectType, _keyset).Is("ParentGuid", _parentGuid).Is("InternalIdentifier", _internalIdentifier));
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keyset, Guid _parentGuid, Guid _grandParentGuid)
        {
            return Select(W(_objectType, _keyset).Is("ParentGuid", _parentGuid).Is("GrandparentGuid", _grandParentGuid));
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keyset, string _internalIdentifier)
        {
            return Select(W(_objectType, _keyset).Is("InternalIdentifier", _internalIdentifier));
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keyset, string _internalIdentifier, ulong _rowVersion, int _maxRows)
        {
            return Select(W(_objectType, _keyset).Is("InternalIdentifier", _internalIdentifier).Op("RowVer", ">", _rowVersion), _maxRows);
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keyset, Guid _parentGuid)
        {
            return Select(W(_objectType, _keyset).Is("ParentGuid", _parentGuid));
        }

        public List<ServerObject> GetList(BiomeObjectTypeID _objectType, Guid _keyset, Guid _parentGuid, DateTime _startDateTime, DateTime _endDateTime)
        {
            return Select(W(_objectType, _keyset).Is("ParentGuid", _parentGuid).Op("LastModifiedDateTime", ">=", _startDateTime).Op("LastModifiedDateTime", "<=", _endDateTime));
        }

        public List<ServerObject> GetActiveList(BiomeObjectTypeID _objectType, Guid _keyset, string _internalIdentifier)
        {
            // Each row is tested on its own Active value, so older versions of an object are
            // included when they were stored as active.
            return Select(W(_objectType, _keyset).Is("InternalIdentifier", _internalIdentifier).Is("Active", 1));
        }

        /// <summary>
        /// The current (newest) version of each active object last modified by the user.
        /// </summary>
        public List<ServerObject> GetActiveListForUser(BiomeObjectTypeID _objectType, Guid _keyset, Guid _userGuid, int _maxRows)
        {
            // Reduces to the newest version per Guid before testing Active and the user, so an
            // object whose current version is inactive is left out even if older versions were
            // active.
            List<ServerObject> current = Newest(Select(W(_objectType, _keyset)));
            IEnumerable<ServerObject> mine = current.Where(s => s.Active && s.LastModifiedBySystemUserGuid == _userGuid);
            // The cap is applied after filtering, in RowVer order; 0 or less returns every match.
            return (_maxRows > 0 ? mine.Take(_maxRows) : mine).ToList();
        }

        /// <summary>
        /// Keeps only the newest row of each Guid, in RowVer order.
        /// </summary>
        private static List<ServerObject> Newest(List<ServerObject> _rows)
        {
            // Rows A@5, B@6, A@9 become B@6, A@9: the highest RowVer per Guid, then reordered by
            // RowVer.
            return _rows.GroupBy(s => s.Guid).Select(g => g.OrderBy(s => s.RowVer).Last()).OrderBy(s => s.RowVer).ToList();
        }

        /// <summary>
        /// Documents changed after _rowVer, each once in its newest version.
        /// </summary>
        public List<ServerObject> GetBuildCacheList(BiomeObjectTypeID _objectType, Guid _keySetGuid, ulong _rowVer, int _maxRows)
        {
            // Only versions after _rowVer are reduced, so rows A@5, B@7, A@9 with _rowVer 6 give
            // B@7, A@9.
            List<ServerObject> rows = Newest(Select(W(_objectType, _keySetGuid).Op("RowVer", ">", _rowVer)));
            // The cap applies after reduction, unlike the other RowVer lists, whose cap is applied
            // in SQL to raw rows.
            return _maxRows > 0 ? rows.Take(_maxRows).ToList() : rows;
        }

        public List<ServerObject> GetListOfVersions(BiomeObjectTypeID _objectType, Guid _keyset, Guid _instanceGuid)
        {
            return GetListOfVersions(_objectType, _keyset, _instanceGuid, false);
        }

        public List<ServerObject> GetListOfVersions(BiomeObjectTypeID _objectType, Guid _keyset, Guid _instanceGuid, bool _archive)
        {
            // Every version oldest first, from the live or archive table; there is no library
            // fallback.
            return Select(W(_objectType, _keyset).Is("Guid", _instanceGuid), 0, true, false, _archive);
        }

        /// <summary>
        /// The clients whose library (grandparent) is the given keyset.
        /// </summary>
        public List<ServerObject> GetClientsInVeritical(Guid _libraryGuid)
        {
            // Not limited to one keyset: Client rows of every keyset are read, then reduced to the
            // newest per Guid.
            return Newest(Select(W(BiomeObjectTypeID.Client).Is("GrandparentGuid", _libraryGuid)));
        }

        public List<ServerObject> GetListForGrandParent(BiomeObjectTypeID _objectType, Guid _keyset, Guid _grandParentGuid, ulong _rowVer)
        {
            return Select(W(_objectType, _keyset).Is("GrandparentGuid", _grandParentGuid).Op("RowVer", ">", _rowVer));
        }

        public List<ServerObject> GetListGrandParent(BiomeObjectTypeID _objectType, Guid _keyset, Guid _grandParentGuid, string _internalIdentifier)
        {
            return Select(W(_objectType, _keyset).Is("GrandparentGuid", _grandParentGuid).Is("InternalIdentifier", _internalIdentifier));
        }

        public List<ServerObject> GetListByGuidBatch(BiomeObjectTypeID _objectType, Guid _keyset, List<Guid> _guids, int _maxRows)
        {
            List<ServerObject> result = new List<ServerObject>();
            // One Get per Guid, each possibly two or three queries when library fallback applies;
            // missing Guids are skipped and the result keeps the order of _guids.
            foreach (Guid guid in _guids)
            {
                // The cap counts found objects, so with _maxRows 2 and the first of three Guids
                // missing, the second and third are returned.
                if (_maxRows > 0 && result.Count >= _maxRows) break;
                ServerObject so = Get(_objectType, _keyset, guid);
                if (so != null) result.Add(so);
            }
            return result;
        }

        /// <summary>
        /// One page (_pageIndex from 0) of the matching rows, sorted on _sortField ("ASC" or
        /// "DESC"); an unknown field sorts on RowVer.
        /// </summary>
        public List<ServerObject> GetListPaged(BiomeObjectTypeID _objectType, Guid _keyset, string _internalIdentifier, ulong _rowVersion, int _maxRows,
            int _pageIndex, int _pageSize, string _sortField, string _sortOrder)
        {
            // The SQL cap _maxRows is applied first in RowVer order; sorting and paging then
            // happen in memory over at most those rows.
            List<ServerObject> rows = GetList(_objectType, _keyset, _internalIdentifier, _rowVersion, _maxRows);
            // The field is matched case-insensitively against SORT_FIELDS, each of which names a
            // ServerObject property set in Populate, so GetProperty finds it.
            string field = SORT_FIELDS.FirstOrDefault(f => string.Equals(f, _sortField, StringComparison.OrdinalIgnoreCase)) ?? "RowVer";
            PropertyInfo property = typeof(ServerObject).GetProperty(field);
            Func<ServerObject, object> key = s => property.GetValue(s, null);
            // Any _sortOrder other than "DESC" in any case sorts ascending.
            IEnumerable<ServerObject> sorted = string.Equals(_sortOrder, "DESC", StringComparison.OrdinalIgnoreCase) ? rows.OrderByDescending(key) : rows.OrderBy(key);
            // Page 2 with _pageSize 20 skips 40 and takes 20; a negative page index is treated as
            // 0.
            return sorted.Skip(Math.Max(0, _pageIndex) * _pageSize).Take(_pageSize).ToList();
        }

        public List<ServerObject> GetListNoData(BiomeObjectTypeID _objectType, Guid _keySetGuid, Guid _parentGuid, ulong _rowVer, int _maxRows)
        {
            // The Data column is not selected, so Data stays unset on each returned object.
            return Select(W(_objectType, _keySetGuid).Is("ParentGuid", _parentGuid).Op("RowVer", ">", _rowVer), _maxRows, false);
        }

        /// <summary>
        /// The newest RowVer of the type under the given system (parent), or null when there is none.
        /// </summary>
        public ulong? GetLatestRowVer(BiomeObjectTypeID _objectType, Guid _keysetGuid, Guid _systemGuid)
        {
            // The newest row under the parent, read without data, in descending order with a cap
            // of one.
            ServerObject so = Select(W(_objectType, _keysetGuid).Is("ParentGuid", _systemGuid), 1, false, true).FirstOrDefault();
            return so == null ? (ulong?)null : so.RowVer;
        }

        public bool DoesGreaterRowVerExist(BiomeObjectTypeID _objectType, Guid _keysetGuid, Guid _systemGuid, ulong _rowVer)
        {
            // Reads at most one row, without data, to answer the question.
            return Select(W(_objectType, _keysetGuid).Is("ParentGuid", _systemGuid).Op("RowVer", ">", _rowVer), 1, false).Count > 0;
        }

        /// <summary>
        /// Per keyset: the latest ServerDateTime of its rows and its library keyset.
        /// </summary>
        public Dictionary<Guid, KeysetMaxResult> GetKeysetMaxServerDateTime()
        {
            Dictionary<Guid, KeysetMaxResult> result = new Dictionary<Guid, KeysetMaxResult>();
            // Groups only the live table; archived rows do not count toward the latest
            // ServerDateTime.
            using (DataSet ds = m_dataLayer.GetDataSet(string.Format("SELECT [KeysetGuid], MAX([ServerDateTime]) AS [MaxDateTime] FROM [{0}] GROUP BY [KeysetGuid]", TABLE_NAME)))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    Guid keyset = StaticRowHandler.GetStringAsGuid(dr, "KeysetGuid");
                    ServerObject client = SelectNewest(W(BiomeObjectTypeID.Client, keyset).Is("Guid", keyset));
                    // One more query per keyset to read its Client row; the grandparent is used as
                    // is, even when shared library data is off or it equals the keyset, unlike
                    // GetLibraryGuid.
                    result[keyset] = new KeysetMaxResult(keyset, StaticRowHandler.GetNullableDate(dr, "MaxDateTime"), client == null ? null : client.GrandparentGuid);
                }
            }
            return result;
        }

        /// <summary>
        /// The document and its ancestors, walking ParentGuid up from the document.
        /// </summary>
        public List<Guid> GetDocLineage(IDbTransaction _trans, Guid _keysetGuid, Guid _docGuid)
        {
            List<Guid> lineage = new List<Guid>();
            Guid? current = _docGuid;
            // The walk stops at a null or empty parent, at a Guid with no row, or at a Guid
            // already in the list, so a loop of parents cannot run forever.
            while (current != null && current != Guid.Empty && !lineage.Contains(current.Value))
            {
                lineage.Add(current.Value);
                // Any object type matches here, and the newest version of each Guid decides its
                // parent, read inside _trans.
                ServerObject so = Select(new Where().Is("KeysetGuid", _keysetGuid).Is("Guid", current.Value), 1, false, true, false, _trans).FirstOrDefault();
                current = so == null ? null : so.ParentGuid;
            }
            return lineage;
        }

        public int GetInactiveCount(BiomeObjectTypeID _id, Guid _keysetGuid)
        {
            // Counts objects whose newest version is inactive, loading no data.
            return Newest(Select(W(_id, _keysetGuid), 0, false)).Count(s => !s.Active);
        }

        #endregion

        #region Updates

        /// <summary>
        /// Deactivates every row of the type whose parent is the instance.
        /// </summary>
        public void DeactivateChildrenOfInstance(BiomeObjectTypeID _objectType, Guid _keysetGuid, Guid _objectGuid)
        {
            Where where = W(_objectType, _keysetGuid).Is("ParentGuid", _objectGuid);
            // Changes existing rows in place, all versions under that parent, and RowVer stays the
            // same, so readers filtering on RowVer greater than a value they already hold do not
            // see these rows again.
            m_dataLayer.ExecuteSQL(string.Format("UPDATE [{0}] SET [Active] = 0 WHERE {1}", TABLE_NAME, where.Sql), GetParameters(where));
        }

        /// <summary>
        /// Moves every version of the objects whose newest version is inactive into the archive table.
        /// </summary>
        public void ArchiveDeactivated(IDbTransaction _transaction, BiomeObjectTypeID _id, Guid _keysetGuid)
        {
            // Whether an object is archived depends on its newest version only; the rows are read
            // inside the transaction.
            foreach (ServerObject inactive in Newest(Select(W(_id, _keysetGuid), 0, false, false, false, _transaction)).Where(s => !s.Active))
            {
                Where where = W(_id, _keysetGuid).Is("Guid", inactive.Guid);
                // RowVer is removed from the copied columns so the archive table assigns its own
                // identity; Data is added back so the archive keeps the blobs.
                string columns = COLUMNS_NO_DATA.Replace("[RowVer],", "") + ",[Data]";
                // The copy runs before the delete, inside the same transaction, so a failure in
                // either step can be rolled back without losing rows; each statement gets its own
                // parameter list from the same Where.
                m_dataLayer.ExecuteSQL(_transaction, string.Format("INSERT INTO [{0}] ({1}) SELECT {1} FROM [{2}] WHERE {3}", ARCHIVE_TABLE_NAME, columns, TABLE_NAME, where.Sql), GetParameters(where));
                m_dataLayer.ExecuteSQL(_transaction, string.Format("DELETE FROM [{0}] WHERE {1}", TABLE_NAME, where.Sql), GetParameters(where));
            }
        }

        /// <summary>
        /// Removes the rows of the type written after _version.
        /// </summary>
        public void Rollback(IDbTransaction _transaction, Guid _keysetGuid, BiomeObjectTypeID _typeId, ulong _version)
        {
            // Deletes every row of the type in the keyset with a higher RowVer, across all
            // objects; the archive table is not touched.
            Where where = W(_typeId, _keysetGuid).Op("RowVer", ">", _version);
            m_dataLayer.ExecuteSQL(_transaction, string.Format("DELETE FROM [{0}] WHERE {1}", TABLE_NAME, where.Sql), GetParameters(where));
        }

        #endregion

        public void Dispose()
        {
            // The data layer is disposed before the connection manager it was built on, and both
            // fields are set to null so a second Dispose does nothing.
            if (m_dataLayer != null)
            {
                m_dataLayer.Dispose();
                m_dataLayer = null;
            }
            if (m_connectionManager != null)
            {
                m_connectionManager.Dispose();
                m_connectionManager = null;
            }
        }
    }
}
