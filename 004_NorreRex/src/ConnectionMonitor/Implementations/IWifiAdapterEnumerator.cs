/*
 * Declares a source that lists wireless network adapters as strings.
 */
using System;
using System.Collections.Generic;

namespace NorreRex.ConnectionMonitor.Implementations
{
    public interface IWifiAdapterEnumerator
    {
        List<String> EnumerateWirelessAdapters();
    }
}
