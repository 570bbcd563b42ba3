/*
 * Records recently viewed inspections in MemoryCachedObjects on the MobileCoreController
 * singleton. An inspection goes into RecentInspections only when DataCacheManager reports all of
 * its document children complete; otherwise it goes into RecentIncompleteInspections. So an
 * inspection is added to one list or the other, never both, and only AddRecentInspection persists
 * through PersistRecentCache. Every public method calls the inherited Load before touching the
 * lists.
 */
using System;
using System.Collections.Generic;
using NorreRex.Controllers;
using NorreRex.Objects;

namespace NorreRex.UI.PresentationLayer
{
    public class plRecentInspectionCache : plBaseRecentObjectCache
    {
        #region Constructor
        /// <summary>
        /// Private constructor; the class is used only through its static members.
        /// </summary>
        private plRecentInspectionCache()
        {
        }
        #endregion

        #region Methods

        public static void AddRecentInspection(Guid _nInspectionGuid)
        {
            Load();

            RecentlyViewedObject rvcInspection;
            // Wraps the guid with a null second argument and an Inspection BiomeType.
            rvcInspection = new RecentlyViewedObject(_nInspectionGuid, null, new BiomeType(typeof(Inspection)));

            // Completeness comes from the data cache at the moment of the call, not from a status
            // the caller passes in.
            if (MobileCoreController.GetInstance().DataCacheManager.AreAllDocChildrenComplete(_nInspectionGuid))
            {
                MobileCoreController.GetInstance().MemoryCachedObjects.RecentInspections.Add(rvcInspection);

                // Once the inspection is complete, any older incomplete entry for the same guid is
                // removed.
                RemoveInspectionFromRecentIncompletes(_nInspectionGuid);
            }
            else
            {
                MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteInspections.Add(rvcInspection);
            }

            PersistRecentCache();

        }
        public static List<RecentlyViewedObject> GetRecentInspectionList()
        {
            Load();

            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentInspections.GetList();
        }
        public static List<RecentlyViewedObject> GetRecentInspectionListReverse()
        {
            List<RecentlyViewedObject> items = plRecentInspectionCache.GetRecentInspectionList();

            // Reverses the list returned by GetList in place and returns it.
            items.Reverse();

            return items;
        }
        public static bool HasInspections()
        {
            Load();

            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentInspections.Count > 0;
        }
        public static bool RemoveInspectionFromRecentIncompletes(Guid _nInspectionGuid)
        {
            Load();

            RecentlyViewedObject recentlyViewed = null;

            // No break, so the last matching entry is the one selected and removed.
            foreach (RecentlyViewedObject rvcInspection in MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteInspections.GetList())
            {
                if (rvcInspection.InternalObjectGuid == _nInspectionGuid)
                {
                    recentlyViewed = rvcInspection;
                }
            }

            // False when no entry matched; otherwise the result of Remove. The removal is not
            // persisted by this method.
            return recentlyViewed != null && MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteInspections.Remove(recentlyViewed);
        }
        public static List<RecentlyViewedObject> GetRecentIncompleteInspectionList()
        {
            Load();

            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteInspections.GetList();
        }
        public static List<RecentlyViewedObject> GetRecentIncompleteInspectionListReverse()
        {
            List<RecentlyViewedObject> items = plRecentInspectionCache.GetRecentIncompleteInspectionList();

            items.Reverse();

            return items;
        }
        public static bool HasIncompleteInspections()
        {
            Load();

            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteInspections.Count > 0;
        }
        #endregion
    }
}
