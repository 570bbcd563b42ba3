/*
 * Global-namespace contract for queuing archive persists inside a caller-supplied database
 * transaction. Connections are paired get/release and transactions begin/commit/rollback, so
 * callers own both lifetimes.
 */
using System;
using System.Data;
using NorreRex.DisconnectedAgent;

public interface IDisconnectedQueue
{
    Guid PersistArchive(IDbTransaction _trans, String _path, Guid _cacheInstanceId, int _priority);

    /// <summary>
    /// Same as the four-argument overload, with an explicit OfflineBehavior added.
    /// </summary>
    Guid PersistArchive(IDbTransaction _trans, String _path, Guid _cacheInstanceId, int _priority, OfflineBehavior _behavior);

    IDbConnection GetDOConnection();

    void ReleaseDOConnection(IDbConnection _connection);

    IDbTransaction BeginDOTransaction(IDbConnection _connection);

    void CommitDOTransaction(IDbTransaction _transaction);

    void RollbackDOTransaction(IDbTransaction _transaction);
}
