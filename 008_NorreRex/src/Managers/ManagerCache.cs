/*
 * Caches manager instances by type; GetManager casts the stored object to the requested type.
 */
using NorreRex.Objects;

namespace NorreRex.Managers
{
    public class ManagerCache : TypedObjectCache<AbstractManager>
    {
         public V GetManager<V>() where V : AbstractManager
        {
            return (V)(object)this.GetObject<V>();
        }
    }
}
