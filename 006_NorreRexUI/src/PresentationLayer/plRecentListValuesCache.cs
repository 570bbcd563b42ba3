/*
 * Keeps recently used list values in MemoryCachedObjects.RecentListValues on the
 * MobileCoreController singleton. Load is always called before the list is read or changed.
 */
using System;
using System.Collections.Generic;
using NorreRex.Controllers;
using NorreRex.Objects;

namespace NorreRex.UI.PresentationLayer
{
    public class plRecentListValuesCache : plBaseRecentObjectCache
    {
        #region Constructor
        /// <summary>
        /// Private constructor; all members are static.
        /// </summary>
        private plRecentListValuesCache()
        {
        }
        #endregion

        #region Methods

        public static void AddRecentListValue(Guid _nValueGuid)
        {
            Load();

            RecentlyViewedObject rvcInspection;
            // Entry carries a null second argument and a ListValue BiomeType.
            rvcInspection = new RecentlyViewedObject(_nValueGuid, null, new BiomeType(typeof(ListValue)));

            // Unlike the asset and inspection caches, no PersistRecentCache call follows the add.
            MobileCoreController.GetInstance().MemoryCachedObjects.RecentListValues.Add(rvcInspection);
        }

        public static List<RecentlyViewedObject> GetRecentValueList()
        {
            Load();

            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentListValues.GetList();
        }
        public static List<RecentlyViewedObject> GetRecentValueListReverse()
        {
            List<RecentlyViewedObject> items = plRecentListValuesCache.GetRecentValueList();

            // Reverses the list returned by GetList in place and returns it.
            items.Reverse();

            return items;
        }
        public static bool HasValues()
        {
            Load();

            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentListValues.Count > 0;
        }
        #endregion
    }
}
