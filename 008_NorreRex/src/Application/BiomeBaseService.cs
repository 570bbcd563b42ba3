/*
 * Windows service base class that hands out managers of a requested type from a ManagerCache owned
 * by this service instance.
 */
using System.ServiceProcess;
using NorreRex.Managers;
using NorreRex.Objects;

namespace NorreRex.Application
{
    public class BiomeBaseService : ServiceBase
    {
        #region Manager Cache
        private readonly ManagerCache m_ManagerCache = new ManagerCache();

        public T GetManager<T>() where T : AbstractManager
        {
            return m_ManagerCache.GetManager<T>();
        }
        #endregion
    }
}
