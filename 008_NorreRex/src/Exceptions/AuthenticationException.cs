/*
 * Signals an authentication failure as an ApplicationException, built with or without a message.
 */
using System;

namespace NorreRex.Exceptions
{
    public class AuthenticationException:ApplicationException
    {
        public AuthenticationException()
        {
        }

        public AuthenticationException(string message)
            : base(message)
        {
        }
    }
}
