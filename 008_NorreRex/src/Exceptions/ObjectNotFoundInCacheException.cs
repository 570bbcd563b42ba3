/*
 * Signals that a requested object is missing from the cache, as an ApplicationException with an
 * optional message.
 */
using System;

namespace NorreRex.Exceptions
{
    public class ObjectNotFoundInCacheException : ApplicationException
    {
        public ObjectNotFoundInCacheException()
        {
        }

        public ObjectNotFoundInCacheException(string messaage)
            : base(messaage)
        {
        }
    }
}
