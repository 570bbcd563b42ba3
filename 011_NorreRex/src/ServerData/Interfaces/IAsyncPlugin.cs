/*
 * Declares a message-handling plugin set up with separate data, media and session database
 * configurations through Initialize.
 */
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Subscribing;

namespace NorreRex.ServerData.Interfaces
{
    public interface IAsyncPlugin : IMessageHandler
    {
        void Initialize(DatabaseConfig _dataConfig, DatabaseConfig _mediaConfig, DatabaseConfig _sessionConfig);
    }
}
