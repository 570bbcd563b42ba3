/*
 * Event data that wraps one CoreInfo value. The constructor is internal, so only this assembly
 * creates these arguments.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Controllers.EventArguments
{
    public class CoreInfoEventArgs : EventArgs
    {
        internal CoreInfoEventArgs(CoreInfo coreInfo)
        {
            CoreInfo = coreInfo;
        }

        public CoreInfo CoreInfo { get; private set; }
    }
}
