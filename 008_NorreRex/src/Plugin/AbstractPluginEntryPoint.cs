using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Enums;

namespace NorreRex.Plugin
{
    /// <summary>
    /// The entry point class of a plugin assembly (Biome.Plugin.PluginEntryPoint): the list of
    /// what the plugin offers.
    /// </summary>
    public abstract class AbstractPluginEntryPoint : IEnumerable<PluginCapability>
    {
        protected abstract IEnumerable<PluginCapability> Capabilities { get; }

        public List<PluginCapability> GetCapabilities(PluginType _type)
        {
            return Capabilities.Where(c => c.PluginType == _type).ToList();
        }

        public IEnumerator<PluginCapability> GetEnumerator()
        {
            return Capabilities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
