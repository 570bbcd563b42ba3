/*
 * Exposes the current user, data access and a connection test.
 */
using System;

namespace NorreRex.Interfaces
{
    public interface IApplicationController
    {
        Guid CurrentSystemUserGuid { get; }
        IDataAccess DataAccess { get; }

        bool TestConnection();
    }
}
