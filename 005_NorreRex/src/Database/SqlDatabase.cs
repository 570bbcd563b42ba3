/*
 * Holds a connection string fixed at construction; the private setter keeps other classes from
 * changing it.
 */
using System;

namespace NorreRex.Database
{
    public class SqlDatabase
    {
        #region Construction

        public SqlDatabase(String _connectionString)
        {
            ConnectionString = _connectionString;
        }

        #endregion

        #region Public Properties

        public String ConnectionString { get; private set; }

        #endregion
    }
}
