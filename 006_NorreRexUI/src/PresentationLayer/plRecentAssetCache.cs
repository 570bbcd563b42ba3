/*
 * Records recently viewed assets in two lists held by the MobileCoreController singleton's
 * MemoryCachedObjects. RecentItems gets every view; RecentIncompleteItems holds assets whose
 * status is not Complete. Each public method first calls the inherited Load so the lists are ready
 * before they are read or changed. AddRecentAsset writes both lists back with PersistRecentCache.
 */
using System;
using System.Collections.Generic;
using NorreRex.Controllers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.Constants;

namespace NorreRex.UI.PresentationLayer
{
    public class plRecentAssetCache : plBaseRecentObjectCache
    {
        #region Constructor
        /// <summary>
        /// The constructor is private and every member is static, so the class is used only through
        /// its name.
        /// </summary>
        private plRecentAssetCache()
        {
        }
        #endregion

        #region Methods
        public static void AddRecentAsset(IDocument _doc)
        {
            // Takes the Guid and Status from the document; a null _doc throws
            // NullReferenceException here.
            plRecentAssetCache.AddRecentAsset(_doc.Guid, _doc.Status);
        }
        public static void AddRecentAsset(Guid _nAssetGuid, Status _docStatus)
        {
            Load();

            RecentlyViewedObject rvcInspection;
            // The entry always carries a null second argument and an Item BiomeType, whatever
            // concrete type the document has.
            rvcInspection = new RecentlyViewedObject(_nAssetGuid, null, new BiomeType(typeof(Item)));

            // Every view goes into RecentItems, complete or not.
            MobileCoreController.GetInstance().MemoryCachedObjects.RecentItems.Add(rvcInspection);

            // A Complete status removes any incomplete entry for this guid instead of adding one,
            // so finishing an asset drops it from the incomplete list.
            if (_docStatus == Status.Complete)
            {
                RemoveAssetFromRecentIncompletes(_nAssetGuid);
            }
            else
            {
                MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteItems.Add(rvcInspection);
            }

            // Runs after both lists are updated, so the saved state includes the removal or
            // addition above.
            PersistRecentCache();
        }

        public static List<RecentlyViewedObject> GetRecentAssetList()
        {
            Load();

            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentItems.GetList();
        }
        public static List<RecentlyViewedObject> GetRecentAssetListReverse()
        {
            List<RecentlyViewedObject> items = plRecentAssetCache.GetRecentAssetList();

            // Reverses the list that GetList returned and hands that same list back.
            items.Reverse();

            return items;
        }
        public static bool HasAssets()
        {
            Load();

            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentItems.Count > 0;
        }
       
        public static bool RemoveAssetFromRecentIncompletes(Guid _nAssetGuid)
        {
            Load();

            RecentlyViewedObject recentlyViewed = null;

            // The loop has no break, so if several entries share the guid the last one wins, and
            // only that entry is removed.
            foreach (RecentlyViewedObject rvcInspection in MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteItems.GetList())
            {
                if (rvcInspection.InternalObjectGuid == _nAssetGuid)
                {
                    recentlyViewed = rvcInspection;
                }
            }

            // Returns false without calling Remove when nothing matched, otherwise the result of
            // Remove. This method itself does not call PersistRecentCache.
            return recentlyViewed != null && MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteItems.Remove(recentlyViewed);
        }
        public static List<RecentlyViewedObject> GetRecentIncompleteAssetList()
        {
            Load();

            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteItems.GetList();
        }
        public static List<RecentlyViewedObject> GetRecentIncompleteAssetListReverse()
        {
            List<RecentlyViewedObject> items = plRecentAssetCache.GetRecentIncompleteAssetList();

            items.Reverse();

            return items;
        }
        public static bool HasIncompleteAssets()
        {
            Load();

            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteItems.Count > 0;
        }
        #endregion
    }
}
