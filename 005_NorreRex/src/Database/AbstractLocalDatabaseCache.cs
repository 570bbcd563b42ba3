/*
 * Abstract base for local database caches; subclasses report their database type, build a
 * DatabaseConfig from location, name and password, and handle their own disposal.
 */
using System;
using NorreRex.Database.Configuration;

namespace NorreRex.Database
{
    /// <summary>
    /// AbstractLocalDatabaseCache
    /// </summary>
    public abstract class AbstractLocalDatabaseCache : IDisposable
    {
        #region Properties

        public abstract DataLayerTypes DBType { get; }

        #endregion Properties

        #region " Public Methods "

        /// <summary>
        /// A data layer hands an instance to its connection manager through SetLocalDatabaseCache.
        /// </summary>
        public abstract DatabaseConfig GetDBConfig(string _dbLocation, string _dbName, string _password);

        #endregion " Public Methods "

        #region IDisposable Support

        public abstract void Dispose();

        #endregion IDisposable Support
    }
}
