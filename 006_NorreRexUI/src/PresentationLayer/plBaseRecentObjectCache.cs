/*
 * Loads the core controller's recent-object lists once per process and caps how many entries each
 * one keeps.
 */
using NorreRex.Controllers;
using NorreRex.Managers;
using NorreRex.Objects;

namespace NorreRex.UI.PresentationLayer
{
	public abstract class plBaseRecentObjectCache : PresentationLayerBase
	{
		/// <summary>
		/// This is static, so all subclasses share it and Load does its work only once.
		/// </summary>
		private static bool m_bLoaded;


		protected plBaseRecentObjectCache()
		{
		}

		protected static void Load()
		{
			if (!m_bLoaded)
			{				
				MobileCoreController.GetInstance().MemoryCachedObjects.LoadRecentLists();

				// The inspection and item lists keep 20 entries each, while recent list values
				// keep 100.
				MobileCoreController.GetInstance().MemoryCachedObjects.RecentInspections.MaxQueueSize = 20;
				MobileCoreController.GetInstance().MemoryCachedObjects.RecentItems.MaxQueueSize = 20;
				MobileCoreController.GetInstance().MemoryCachedObjects.RecentIncompleteInspections.MaxQueueSize = 20;
				MobileCoreController.GetInstance().MemoryCachedObjects.RecentListValues.MaxQueueSize = 100;

				m_bLoaded = true;
			}
		}

		public static void PersistRecentCache()
		{
		}

	
	}
}
