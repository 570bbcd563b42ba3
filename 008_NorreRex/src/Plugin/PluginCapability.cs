using System;
using NorreRex.Enums;

namespace NorreRex.Plugin
{
    /// <summary>
    /// One thing a plugin offers: its kind and the type that implements it.
    /// </summary>
    public class PluginCapability
    {
        public PluginType PluginType { get; set; }
        public Type CapabilityType { get; set; }
    }
}
