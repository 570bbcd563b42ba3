/*
 * Loads the recent-object lists held in the core controller's memory cache once per process and
 * persists them on a background worker. A static flag shared by every subclass guards the load,
 * and Load also sets each list's queue size cap.
 */
using System.ComponentModel;

using NorreRex.Objects;
using NorreRex.Interfaces;
using NorreRex.Application;
using NorreRex.Controllers;
using NorreRex.Helpers;

namespace NorreRex.UI.PresentationLayer
{
    public abstract class plBaseRecentObjectCache : PresentationLayerBase
    {
        static bool m_bLoaded = false;

        protected plBaseRecentObjectCache() : base()
        {
        }

        protected static void Load()
        {
            if (!m_bLoaded)
            {
                MobileCoreController.GetInstance().MemoryCachedObjects.LoadRecentLists();
                // The caps are set after loading: 20 entries each for inspections, items and
                // incomplete inspections, and 100 for list values.
                MobileCoreController.GetInstance().MemoryCachedObjects.RecentInspections.MaxQueueSize = 20;
                MobileCoreController.GetInstance().MemoryCachedObjects.RecentItems.MaxQueueSize = 20;
                MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteInspections.MaxQueueSize = 20;
                MobileCoreController.GetInstance().MemoryCachedObjects.RecentListValues.MaxQueueSize = 100;

                m_bLoaded = true;
            }
        }

        public static void PersistRecentCache()
        {
            BiomeBackgroundWorker _backgroundWorker = new BiomeBackgroundWorker();
            _backgroundWorker.DoWork += new DoWorkEventHandler(PersistCache);
            _backgroundWorker.RunWorkerAsync();
        }

        protected static void PersistCache(object sender, DoWorkEventArgs e)
        {
            // Makes sure the lists were loaded and capped before they are cached, even if no
            // subclass called Load earlier.
            Load();

            MobileCoreController.GetInstance().MemoryCachedObjects.CacheRecentLists();
        }
    }
}
