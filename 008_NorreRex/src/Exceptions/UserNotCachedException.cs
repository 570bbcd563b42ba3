/*
 * Signals that a user is not cached, as an ApplicationException built with or without a message.
 */
namespace NorreRex.Exceptions
{
    using System;

    public class UserNotCachedException : ApplicationException
    {
        public UserNotCachedException()
        {
        }

        public UserNotCachedException(string message)
            : base(message)
        {
        }
    }
}
