/*
 * Maps a data layer type to a new SQL Server or VistaDB connection manager, each constructed with
 * true. Any other value returns null, so callers must check the result before using it.
 */
using NorreRex.Database;
using NorreRex.Database.SQLServer;
using NorreRex.Database.VistaDB;
using NorreRex.Objects;
using NorreRex.Enums;

namespace NorreRex.Reporting.Factories
{
    public static class DatabaseFactory
    {
        public static AbstractConnectionManager GetConnectionManager(DataLayerTypes dataLayerType)
        {
            switch (dataLayerType)
            {
                case DataLayerTypes.SQLServer:
                    return new SQLServerConnectionManager(true);
                case DataLayerTypes.VistaDB:
                    return new VistaDBConnectionManager(true);
                default:
                    return null;
            }
        }
    }
}
