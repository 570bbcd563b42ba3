using System.Collections.Generic;
using System.Linq;

using NorreRex.LocalStorage.DAOs;
using NorreRex.Objects;
using NorreRex.Objects.Constants;

namespace NorreRex.Managers
{
    /// <summary>
    /// Class to manage Instantiation Groups and Maps.
    /// </summary>
    public class InstantiationManager : AbstractDesktopManager
    {
        /// <summary>
        /// Instantiates a new instance of <see cref="NorreRex.Managers.InstantiationManager"/>.
        /// </summary>
        /// <param name="_mcc">A reference to the <see cref="NorreRex.Controllers.MobileCoreController"/> object.</param>
        public InstantiationManager(NorreRex.Controllers.MobileCoreController _mcc)
            : base(_mcc) {}

        /// <summary>
        /// Fetches all instantiation groups.
        /// </summary>
        /// <returns>A list containing <see cref="NorreRex.Objects.InstantiationGroup"/> objects.</returns>
        public List<InstantiationGroup> GetInstantiationGroups()
        {
            // Every cached group is returned, with no filter; an empty cache gives an empty list.
            List<InstantiationGroup> groups = new List<InstantiationGroup>();

            foreach (DataObject dObj in DataCacheManager.GetDataObjects(typeof(InstantiationGroup), DataObjectGetType.All))
            {
                InstantiationGroup group = dObj.GetObject<InstantiationGroup>();
                groups.Add(group);
            }

            return groups;
        }

        /// <summary>
        /// Fetches all instantiation maps.
        /// </summary>
        /// <returns>A list containing <see cref="NorreRex.Objects.InstantiationMap"/> objects.</returns>
        public List<InstantiationMap> GetInstantiationMaps()
        {
            // Every cached map is returned, with no filter; an empty cache gives an empty list.
            List<InstantiationMap> maps = new List<InstantiationMap>();

            foreach (DataObject dObj in DataCacheManager.GetDataObjects(typeof(InstantiationMap), DataObjectGetType.All))
            {
                InstantiationMap map = dObj.GetObject<InstantiationMap>();
                maps.Add(map);
            }

            return maps;
        }

        /// <summary>
        /// Persist an instantiation group to the local DI.
        /// </summary>
        /// <param name="_group">The group to persist.</param>
        public void Persist(InstantiationGroup _group)
        {
            // Stamp the current user before persisting so the stored copy records who changed it
            // last.
            SetTrackingInformation(_group);
            // Groups are stored under their parent object; the type ID keeps them apart from maps
            // in the cache.
            DataCacheManager.Persist(BiomeObjectTypeID.InstantiationGroup, _group, _group.ParentObjectGuid);            
        }

        /// <summary>
        /// Persist an instantiation map to the local DI.
        /// </summary>
        /// <param name="_map">The map to persist.</param>
        public void Persist(InstantiationMap _map)
        {
            // Same order as for groups: tracking fields are set first so they are part of what
            // gets persisted.
            SetTrackingInformation(_map);
            DataCacheManager.Persist(BiomeObjectTypeID.InstantiationMap, _map, _map.ParentObjectGuid);
        }

        /// <summary>
        /// Only the last-modified user is set; with no current user the earlier value is kept, not
        /// cleared.
        /// </summary>
        private void SetTrackingInformation(AbstractTrackedObject _trackedObject)
        {
            SystemUser systemUser = MobileCoreController.MemoryCachedObjects.CurrentSystemUser;

            if (systemUser != null)
                _trackedObject.LastModifiedBySystemUserGuid = systemUser.Guid;
        }
    }
}
