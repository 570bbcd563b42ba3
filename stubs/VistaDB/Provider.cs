// Stand-in for VistaDB.Provider (VistaDBConnection, VistaDBCommand, VistaDBParameter, VistaDBDataAdapter): the engine is not here, so Open throws NotSupportedException.
namespace VistaDB.Provider
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    public class VistaDBConnection : DbConnection
    {
        ConnectionState m_state = ConnectionState.Closed;

        public VistaDBConnection() { }

        public VistaDBConnection(string _connectionString)
        {
            ConnectionString = _connectionString;
        }

        public override string ConnectionString { get; set; }
        public override string Database => string.Empty;
        public override string DataSource => new DbConnectionStringBuilder { ConnectionString = ConnectionString ?? string.Empty }.TryGetValue("Data Source", out object ds) ? ds.ToString() : string.Empty;
        public override string ServerVersion => string.Empty;
        public override ConnectionState State => m_state;

        /// <summary>
        /// Always throws, so State never leaves Closed. The real VistaDBConnection opens the
        /// database named by the connection string.
        /// </summary>
        public override void Open()
        {
            throw new NotSupportedException("The VistaDB engine is not available on this machine.");
        }

        public override void Close() { m_state = ConnectionState.Closed; }
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException("The VistaDB engine is not available on this machine."); }
        /// <summary>
        /// Throws in every state, whereas the real connection starts a transaction once it is open.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new InvalidOperationException("The connection is not open."); }
        protected override DbCommand CreateDbCommand() { return new VistaDBCommand(null, this); }
    }

    public class VistaDBCommand : DbCommand
    {
        readonly VistaDBParameterCollection m_parameters = new VistaDBParameterCollection();

        public VistaDBCommand() { CommandTimeout = 30; CommandType = CommandType.Text; }

        public VistaDBCommand(string _sql, VistaDBConnection _connection) : this()
        {
            CommandText = _sql;
            Connection = _connection;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection => m_parameters;
        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new VistaDBParameter(); }
        /// <summary>
        /// All three execute methods throw without running the SQL, whereas the real command runs
        /// it against the open database. A VistaDBDataAdapter built on this command cannot fill
        /// anything.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { throw NotOpen(); }
        public override int ExecuteNonQuery() { throw NotOpen(); }
        public override object ExecuteScalar() { throw NotOpen(); }

        Exception NotOpen()
        {
            return new InvalidOperationException("The command's connection is not open.");
        }
    }

    public class VistaDBParameter : DbParameter
    {
        VistaDBType m_type = VistaDBType.VarChar;

        public VistaDBParameter() { }

        public VistaDBParameter(string _name, VistaDBType _type)
        {
            ParameterName = _name;
            VistaDBType = _type;
        }

        public VistaDBType VistaDBType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public override DbType DbType
        {
            get
            {
                switch (m_type)
                {
                    case VistaDBType.Int: return DbType.Int32;
                    case VistaDBType.BigInt: return DbType.Int64;
                    case VistaDBType.Float: return DbType.Double;
                    case VistaDBType.DateTime: return DbType.DateTime;
                    case VistaDBType.Image: return DbType.Binary;
                    default: return DbType.String;
                }
            }
            set
            {
                switch (value)
                {
                    case DbType.Int16: case DbType.Int32: m_type = VistaDBType.Int; break;
                    case DbType.Int64: m_type = VistaDBType.BigInt; break;
                    case DbType.Double: case DbType.Single: case DbType.Decimal: m_type = VistaDBType.Float; break;
                    case DbType.Date: case DbType.DateTime: m_type = VistaDBType.DateTime; break;
                    case DbType.Binary: m_type = VistaDBType.Image; break;
                    default: m_type = VistaDBType.VarChar; break;
                }
            }
        }

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { m_type = VistaDBType.VarChar; }
    }

    public class VistaDBParameterCollection : DbParameterCollection
    {
        readonly List<DbParameter> m_items = new List<DbParameter>();

        public override int Count => m_items.Count;
        public override object SyncRoot => ((ICollection)m_items).SyncRoot;

        public override int Add(object value) { m_items.Add((DbParameter)value); return m_items.Count - 1; }
        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { m_items.Clear(); }
        public override bool Contains(object value) { return m_items.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)m_items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
        public override int IndexOf(object value) { return m_items.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName) { return m_items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { m_items.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { m_items.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { m_items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { m_items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return m_items[index]; }
        protected override DbParameter GetParameter(string parameterName) { int i = IndexOf(parameterName); return i < 0 ? null : m_items[i]; }
        protected override void SetParameter(int index, DbParameter value) { m_items[index] = value; }
        protected override void SetParameter(string parameterName, DbParameter value) { m_items[IndexOf(parameterName)] = value; }
    }

    public class VistaDBDataAdapter : DbDataAdapter
    {
        public VistaDBDataAdapter() { }

        public VistaDBDataAdapter(VistaDBCommand _selectCommand)
        {
            SelectCommand = _selectCommand;
        }

        public VistaDBDataAdapter(string _sql, VistaDBConnection _connection)
        {
            SelectCommand = new VistaDBCommand(_sql, _connection);
        }
    }
}
