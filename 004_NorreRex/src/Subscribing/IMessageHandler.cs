/*
 * Contract for code that consumes one incoming message payload.
 */
using NorreRex.Objects;
using NorreRex.Interfaces;

namespace NorreRex.Subscribing
{
    public interface IMessageHandler
    {
        void HandleMessage(IMessagePayload messagePayload);
    }
}
