/*
 * Event data that wraps one CachingInfo value. Its constructor is public, so code outside this
 * assembly can also raise events that carry it.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Controllers.EventArguments
{
    public class CachingInfoEventArgs : EventArgs
    {
        public CachingInfoEventArgs(CachingInfo cachingInfo)
        {
            CachingInfo = cachingInfo;
        }

        public CachingInfo CachingInfo { get; private set; }
    }
}
