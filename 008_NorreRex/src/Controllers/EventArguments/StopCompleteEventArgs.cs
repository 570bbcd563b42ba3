/*
 * Event data that flags whether exceptions occurred while stopping. The setter is internal, so
 * this assembly can change the flag after construction.
 */
using System;

namespace NorreRex.Controllers.EventArguments
{
    public class StopCompleteEventArgs : EventArgs
    {
        internal StopCompleteEventArgs(bool exceptions)
        {
            Exceptions = exceptions;
        }

        public bool Exceptions { get; internal set; }
    }
}
