/*
 * Hands out pluggable data-access objects by type, optionally for a data layer type and database
 * name, through ReflectionHelper.GetClass.
 */
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.Database {
    [System.Obsolete]
    public class PluggableDAOCache : TypedObjectCache<IPluggableDAO>
    {
        public N getDAO<N>() where N : IPluggableDAO
        {
            return (N)getObject<N>();
        }

        public N getDAO<N>(DataLayerTypes _dataLayerType, string _dbName) where N : IPluggableDAO
        {
            return (N)getObject<N>(_dataLayerType, _dbName);
        }

        /// <summary>
        /// These new methods hide the base getObject, so getDAO reaches this reflection path; an
        /// instance that is not a U fails the cast.
        /// </summary>
        public new IPluggableDAO getObject<U>(DataLayerTypes _dataLayerType, string _dbName) where U : IPluggableDAO
        {
            return (U)ReflectionHelper.GetClass(typeof(U), 
                _dataLayerType, _dbName);
           
        }

        public new IPluggableDAO getObject<U>() where U : IPluggableDAO
        {
            return (U)ReflectionHelper.GetClass(typeof(U));
        }
    }
}
