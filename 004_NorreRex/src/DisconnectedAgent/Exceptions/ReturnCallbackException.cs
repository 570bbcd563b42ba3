/*
 * Defines an exception type that carries a message and a wrapped inner exception.
 */
using System;

namespace NorreRex.DisconnectedAgent.Exceptions
{
    public class ReturnCallbackException : Exception
    {
        public ReturnCallbackException(String message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
