/*
 * Returns the manager of type V from the base typed cache, cast to V.
 */
namespace NorreRex.Managers
{
    public class ManagerCache : Library.Objects.TypedObjectCache<Library.Objects.AbstractManager>
    {
        public V GetManager<V>() where V : Library.Objects.AbstractManager
        {
            return ((V)this.GetObject<V>());
        }
    }
}
