using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Managers;

namespace NorreRex.Database
{
    /// <summary>
    /// Manages connections.
    /// <para>When adding new classes extending this, ensure it is marked as primary constructor in the database base class</para>
    /// </summary>
    public abstract class AbstractConnectionManager : IDisposable
    {
        /// <summary>
        /// This lock is static, so every connection manager in the process shares it for pool
        /// access and disposal.
        /// </summary>
        protected static object m_lockObject = new object();

        // shouldn't be in the base class, but the configuration isn't static
        public abstract DataLayerTypes DBType { get; }

        /// <summary>
        /// Get a connection for the database specified
        /// </summary>
        public abstract IDbConnection GetConnection(DatabaseConfig _dbConfig);

        ///<summary>
        ///Returns a connection string based on config entry
        ///</summary>
        public abstract string GetConnectionString(DatabaseConfig _dbConfig);

        /// <summary>
        /// Retrieve a parameter array with <code>_count</code> entries.
        ///</summary>
        public abstract IDbDataParameter[] GetParameterArray(int _count);

        /// <summary>
        ///  Retrieve a new parameter
        ///</summary>
        public abstract IDbDataParameter GetParameter();

        /// <summary>
        /// Retrieve a new paramater with name (_name) and type (_dt)
        ///</summary>
        public abstract IDbDataParameter GetParameter(string _name, DataType _dt);

        /// <summary>
        /// Retrieve a new command with SQL (_sql) and connection (_connect)
        ///</summary>
        public abstract IDbCommand GetCommand(string _sql, IDbConnection _connect);

        /// <summary>
        /// Retrieve a new command with SQL (_sql) and connection (_connect)
        ///</summary>
        public abstract IDbCommand GetCommand(string _sql, IDbConnection _connect, int _timeout);

        /// <summary>
        /// Retrieve a new command.
        ///</summary>
        public abstract IDbCommand GetCommand();


        /// <summary>
        /// Get a dataadapter with command
        /// </summary>
        public abstract IDbDataAdapter GetDataAdapter(ref IDbCommand _command);

        /// <summary>
        /// Get a dataadapter with a connection and sql
        /// </summary>
        public abstract IDbDataAdapter GetDataAdapter(IDbConnection _connection, string _sql);

        /// <summary>
        /// Get a connection for the database
        /// </summary>
        public abstract IDbConnection GetConnection(string _configDBName);

        /// <summary>
        /// Subclasses build a connection that is not yet open; the pool opens it.
        /// </summary>
        protected abstract IDbConnection ConstructConnection(string _connectionString);

        /// <summary>
        /// Boolean to determine if a specific DB is present
        /// </summary>
        public abstract bool IsDBPresent(string _configDBName);

        /// <summary>
        /// Build the database based on parameters given
        /// </summary>
        public abstract void BuildDatabase(string _configDBName);

        /// <summary>
        /// Check existence of a database, and ensure it's built, if not already.
        /// </summary>
        public abstract void CheckAndBuildDatabase(string _configDBName);



        /// <summary>
        /// The connection pool.  Protected.
        /// </summary>
        protected ConcurrentDictionary<string, ConcurrentDictionary<IDbConnection, bool>> m_connPool = new ConcurrentDictionary<string, ConcurrentDictionary<IDbConnection, bool>>();
        /// <summary>
        /// Locals DB Cache
        /// </summary>
        public AbstractLocalDatabaseCache LocalDatabaseCache { get; internal set; }

        /// <summary>
        /// This will check the pool for an active connection. If one does not exist, one will be constructed
        /// and left open.
        /// </summary>
        /// <param name="_connectionString"></param>
        /// <returns></returns>
        protected virtual IDbConnection GetConnectionFromPool(string _connectionString)
        {
            // In the pool, true marks a connection as idle and false as in use.
            IDbConnection connection = null;

            // The outer dictionary is keyed by connection string, so each database keeps its own
            // set of connections.
            lock (m_lockObject)
            {
                // Add the dictionary to the connection pools if it doesn't already exist.
                if (!m_connPool.ContainsKey(_connectionString))
                    m_connPool.TryAdd(_connectionString, new ConcurrentDictionary<IDbConnection, bool>());

                ConcurrentDictionary<IDbConnection, bool> cPool = m_connPool[_connectionString];

                // Look for an idle connection.
                foreach (var cEntry in cPool)
                {
                    if (cEntry.Value) // It's idle;
                    {
                        connection = (IDbConnection)cEntry.Key;
                        break;
                    }
                }

                // A reused connection is marked busy before the lock is released so no other
                // caller can take it.
                if (connection != null) // we found one
                    cPool[connection] = false;
                else
                {
                    // There was no idle connection in the pool, construct a new connection
                    connection = ConstructConnection(_connectionString);
                    // New connections are opened here and stay open while pooled; they are added
                    // as busy for the current caller.
                    connection.Open();
                    if (connection != null) // construct it, add it to the pool
                        cPool.TryAdd(connection, false);
                }
            }

            return connection;
        }

        /// <summary>
        /// This releases the connection back into the pool for re-use.
        /// </summary>
        public virtual void ReleaseConnection(IDbConnection _connection)
        {
            // Releasing only marks the connection idle; it is not closed. A connection not found
            // in any pool is ignored.
            lock (m_lockObject)
            {
                if (_connection != null)
                {
                    // Release the connection
                    foreach (ConcurrentDictionary<IDbConnection, bool> connDictionary in m_connPool.Values)
                    {
                        if (connDictionary.ContainsKey(_connection))
                        {
                            connDictionary[_connection] = true;
                            break;
                        }
                    }
                }
                else
                    TraceFileHelper.Warning("Null connection when releasing.");
            }
        }

        public bool UseConfigSection { get; protected set; }


        /// <summary>
        /// Get the built configuration by name.
        /// </summary>
        public static DatabaseConfig GetConfiguration(string _configDBName)
        {
            return DatabaseConfig.Load(_configDBName);
        }

        /// <summary>
        /// Build database configuration based on a name
        /// </summary>
        public static DatabaseConfig BuildConfiguration(string _configDBName)
        {
            DatabaseConfig config = GetConfiguration(_configDBName);
            // When no stored configuration exists but the app configuration lists database
            // configs, a default configuration with empty values is created under this name.
            if (config == null && NorreRex.Configuration.ConfigurationManager.GetConfiguration().DatabaseConfigs != null)
                config = new DatabaseConfig(_configDBName, "", 0, "", "", "", "", false);

            return config;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AbstractConnectionManager()
        {
        }

        private bool m_bDisposed = false;
        /// <summary>
        /// Disposal of system resources used by this connection manager.
        /// </summary>
        public void Dispose()
        {
            // Disposal runs at most once, disposes every pooled connection whether busy or idle,
            // then empties the pool.
            lock (m_lockObject)
            {
                if (!m_bDisposed)
                {
                    m_bDisposed = true;

                    // Dispose of all connections.
                    foreach (ConcurrentDictionary<IDbConnection, bool> connDictionary in m_connPool.Values)
                        foreach (IDbConnection connection in connDictionary.Keys)
                            connection.Dispose();

                    m_connPool.Clear();
                }
            }
        }
    }
}
