/*
 * Wraps an inner exception with a message and carries a RandomizeOrder flag that the caller sets,
 * defaulting to false.
 */
using System;

namespace NorreRex.ServerSession.Exceptions
{
    public class CustomWorkerException : Exception
    {
        public bool RandomizeOrder;

        public CustomWorkerException(string message, Exception innerException, bool _randomizeOrder=false)
            : base(message, innerException)
        {
            RandomizeOrder = _randomizeOrder;
        }
    }
}
