/*
 * Event data that reports whether app data was cached successfully. Only this assembly can
 * construct it, and handlers can only read the flag.
 */
using System;

namespace NorreRex.Controllers.EventArguments
{
    public class AppDataLoadedEventArgs : EventArgs
    {
        internal AppDataLoadedEventArgs(bool successfullyCached)
        {
            SuccessfullyCached = successfullyCached;
        }

        public bool SuccessfullyCached { get; private set; }
    }
}
