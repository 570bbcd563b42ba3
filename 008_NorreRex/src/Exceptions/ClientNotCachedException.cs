/*
 * Signals that a client is not cached, as an ApplicationException with an optional message.
 */
namespace NorreRex.Exceptions
{
    using System;

    public class ClientNotCachedException : ApplicationException
    {
        public ClientNotCachedException()
        {
        }

        public ClientNotCachedException(string message)
            : base(message)
        {
        }

    }
}
