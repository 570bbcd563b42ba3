/*
 * Contract for a data-access object that maps between integer IDs and Guids, loads objects by
 * either key, and exposes its ParameterManager.
 */
using System;
using System.Data;
using NorreRex.Database;

namespace NorreRex.Interfaces
{
    public interface IPluggableDAO
    {
        int GetID( Guid _guid );
        int GetID( IDbTransaction _transaction, Guid _guid );
        Guid GetGuid( int _id );
        Guid GetGuid( IDbTransaction _transaction, int _id );
        Object GetObject( Guid _guid );
        Object GetObject( int _id );
        ParameterManager ParameterManager { get; }
    }
}
