/*
 * Signals that something was used before initialization, as an ApplicationException with or
 * without a message.
 */
using System;

namespace NorreRex.Exceptions
{
    public class NotInitializedException : ApplicationException
    {
        public NotInitializedException()
        {
        }

        public NotInitializedException(string message)
            : base(message)
        {
        }

        
    }
}
