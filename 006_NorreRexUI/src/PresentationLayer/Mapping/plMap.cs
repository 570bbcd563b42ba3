using System;


using NorreRex.Controllers;
using NorreRex.Helpers;
using NorreRex.LocalStorage.MapStore;
using NorreRex.Objects;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer.SlippyMap;

namespace NorreRex.UI.PresentationLayer.Mapping
{
    /// <summary>
    /// Owns its MapStoreLibrary and disposes it.
    /// </summary>
    public class plMap : PresentationLayerBase, IDisposable
    {
        private bool                            m_bDisposed;
        private MapStoreLibrary                 m_mslMaps;
		public MapStoreLibrary MapLibrary 
		{
			get { return m_mslMaps; } 
		}

        /// <summary>
        /// Sets up a map's initial state
        /// </summary>
        /// <param name="_smMap">the Map that will be showing</param>
        /// <param name="_posStart">the start position for the map to be centered on, or null to let the function decide.</param>
        public void SetupInitialMap(SlippyMap _smMap, Position _posStart)
        {
            // The library is created and loaded lazily, only on the first call, and reused after
            // that.
            if (m_mslMaps == null)
            {
                m_mslMaps = new MapStoreLibrary();
                m_mslMaps.LoadStores();
            }

			if (_posStart != null)
			{
				// An explicit start position wins. Zoom always comes from settings.
				_smMap.Start(
					_posStart.Latitude,
					_posStart.Longitude,
					plSettings.DefaultMapZoom,
					m_mslMaps.ActiveStore,
					0);

				return;
			}

			// With no position given, the start comes from settings.
			Position posStart = plSettings.GetGeoPosSmart();
			_smMap.Start(
				posStart.Latitude,
				posStart.Longitude,
				plSettings.DefaultMapZoom,
				m_mslMaps.ActiveStore,
				0);
        }

        /// <summary>
        /// Used for mobile linking.
        /// </summary>
        /// <param name="_smMap">the SlippyMap object</param>
        /// <param name="_posStart">the start position for the map to be centered on, or null to let the function decide.</param>
        public void SetupInitialWebMap(SlippyMap _smMap, Position _posStart)
        {
            if (m_mslMaps == null)
            {
                m_mslMaps = new MapStoreLibrary();
                m_mslMaps.LoadStores();
            }

            // Picks the first WebMapStore. If there is none, the active store stays as loaded.
            foreach (AbstractMapStore store in m_mslMaps.Stores)
            {
                if (store is WebMapStore)
                {
                    m_mslMaps.ActiveStore = store;
                    break;
                }
            }

            // The library already exists here, so SetupInitialMap does not reload it and keeps the
            // store chosen above.
            SetupInitialMap(_smMap, _posStart);
        }

        #region IDisposable

        public void Dispose()
        {
            // Repeated calls do nothing. Afterwards MapLibrary returns null.
            if (!m_bDisposed)
            {
                m_bDisposed = true;                

                if(m_mslMaps != null)
                {
                    m_mslMaps.Dispose();
                    m_mslMaps = null;
                }
            }
        }

        #endregion
    }
}
