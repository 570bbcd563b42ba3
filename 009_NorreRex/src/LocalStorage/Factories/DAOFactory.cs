/*
 * Returns DAO instances through a single static PluggableDAOCache shared by every caller.
 */
using NorreRex.Database;
using NorreRex.Interfaces;

namespace NorreRex.LocalStorage.Factories
{
    public static class DAOFactory
    {
        /// <summary>
        /// Created once during type initialization, so all getDAO calls go to the same cache.
        /// </summary>
        private static readonly PluggableDAOCache mDAOCache = new PluggableDAOCache();

        public static U getDAO<U>() where U : IPluggableDAO
        {
            return mDAOCache.getDAO<U>();
        }
    }
}
