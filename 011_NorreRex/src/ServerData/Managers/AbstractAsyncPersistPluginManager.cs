/*
 * Supplies six virtual hooks that return named IAsyncPlugin maps for pre- and post-processing of
 * data, media and session persistence. Each base version returns a new empty dictionary. A
 * subclass therefore overrides only the stages it needs, and callers can iterate any result
 * without checking for null.
 */
using System.Collections.Generic;
using NorreRex.ServerData.Interfaces;

namespace NorreRex.ServerData.Managers
{
    public abstract class AbstractAsyncPersistPluginManager
    {
        public virtual Dictionary<string, IAsyncPlugin> GetDataPreProcessPlugins()
        {
            return new Dictionary<string, IAsyncPlugin>();
        }

        public virtual Dictionary<string, IAsyncPlugin> GetDataPostProcessPlugins()
        {
            return new Dictionary<string, IAsyncPlugin>();
        }

        public virtual Dictionary<string, IAsyncPlugin> GetMediaPreProcessPlugins()
        {
            return new Dictionary<string, IAsyncPlugin>();
        }

        public virtual Dictionary<string, IAsyncPlugin> GetMediaPostProcessPlugins()
        {
            return new Dictionary<string, IAsyncPlugin>();
        }

        public virtual Dictionary<string, IAsyncPlugin> GetSessionPreProcessPlugins()
        {
            return new Dictionary<string, IAsyncPlugin>();
        }

        public virtual Dictionary<string, IAsyncPlugin> GetSessionPostProcessPlugins()
        {
            return new Dictionary<string, IAsyncPlugin>();
        }
    }
}
