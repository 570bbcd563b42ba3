/*
 * Tracks recently viewed assets in two lists on the controller's MemoryCachedObjects: every recent
 * item, and the ones not yet complete. Each entry method first calls the base class's Load and
 * then reads or changes those lists. AddRecentAsset always adds to the recent list. It then either
 * adds to the incomplete list or removes from it, depending on whether the status is Complete, and
 * persists afterwards. The reverse getters reverse the list they receive.
 */
namespace NorreRex.UI.PresentationLayer
{
    using System;
    using System.Collections.Generic;
    using NorreRex.Controllers;
    using NorreRex.Interfaces;
    using NorreRex.Objects;
    using NorreRex.Objects.Constants;

    public class plRecentAssetCache : plBaseRecentObjectCache
    {
        /// <summary>
        /// The private constructor leaves only the static members usable.
        /// </summary>
        private plRecentAssetCache() { }

        public static void AddRecentAsset(IDocument _doc)
        {
            AddRecentAsset(_doc.Guid, _doc.Status);
        }

        public static void AddRecentAsset(System.Guid _nAssetGuid, NorreRex.Objects.Constants.Status _docStatus)
        {
            Load();
            // The entry is built with null as the second argument and an Item BiomeType.
            RecentlyViewedObject rvObject = new RecentlyViewedObject(_nAssetGuid, null, new BiomeType(typeof(Item)));
            MobileCoreController.GetInstance().MemoryCachedObjects.RecentItems.Add(rvObject);

            // Any status other than Complete counts as incomplete. A Complete asset is taken out
            // of the incomplete list instead.
            if (_docStatus != NorreRex.Objects.Constants.Status.Complete)
            {
                MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteItems.Add(rvObject);
            }
            else
            {
                RemoveAssetFromRecentIncompletes(_nAssetGuid);
            }
            PersistRecentCache();
        }

        public static List<RecentlyViewedObject> GetRecentAssetList()
        {
            Load();
            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentItems.GetList();
        }

        public static List<RecentlyViewedObject> GetRecentAssetListReverse()
        {
            List<RecentlyViewedObject> list = GetRecentAssetList();
            // Reverses in place the list object that GetRecentAssetList returned.
            list.Reverse();

            return list;
        }

        public static bool HasAssets()
        {
            Load();
            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentItems.Count > 0 ? true : false;
        }

        /// <summary>
        /// Returns false when the GUID is not in the incomplete list; otherwise it removes one
        /// entry and returns the result of Remove.
        /// </summary>
        public static bool RemoveAssetFromRecentIncompletes(System.Guid _nAssetGuid)
        {
            Load();

            RecentlyViewedObject rvObject = null;

            // The loop does not break, so with duplicate GUIDs the last match is the one removed.
            foreach (RecentlyViewedObject rvoItem in MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteItems.GetList())
            {
                if (rvoItem.InternalObjectGuid == _nAssetGuid)
                {
                    rvObject = rvoItem;
                }
            }

            if (rvObject == null)
            {
                return false;
            }

            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteItems.Remove(rvObject);
        }

        public static List<RecentlyViewedObject> GetRecentIncompleteAssetList()
        {
            Load();
            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteItems.GetList();
        }

        public static List<RecentlyViewedObject> GetRecentIncompleteAssetListReverse()
        {
            // Reverses in place the list object that GetRecentIncompleteAssetList returned.
            List<RecentlyViewedObject> list = GetRecentIncompleteAssetList();
            list.Reverse();

            return list;
        }

        public static bool HasIncompleteAssets()
        {
            Load();
            return MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteItems.Count > 0 ? true : false;
        }
    }
}
