/*
 * Event data that flags whether exceptions occurred while starting. The setter is internal, so
 * this assembly can change the flag after construction.
 */
using System;

namespace NorreRex.Controllers.EventArguments
{
    public class StartCompleteEventArgs : EventArgs
    {
        internal StartCompleteEventArgs(bool exceptions)
        {
            Exceptions = exceptions;
        }

        public bool Exceptions { get; internal set; }
    }
}
