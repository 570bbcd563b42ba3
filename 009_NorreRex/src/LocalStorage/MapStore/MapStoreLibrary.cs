#region Imports
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NorreRex.Helpers;
#endregion

namespace NorreRex.LocalStorage.MapStore
{
    public class MapStoreLibrary : IDisposable
    {
        private List<AbstractMapStore> m_lStores;
        private AbstractMapStore m_amsActiveStore;

        /// <summary>
        /// Gets the currently active map store.
        /// </summary>
        public AbstractMapStore ActiveStore
        {
            get
            {
                // The active store is reported only while it is still in the list, so a store
                // removed from Stores reads back as null.
                if (m_amsActiveStore != null && m_lStores.Contains(m_amsActiveStore))
                {
                    return m_amsActiveStore;
                }
                return null;
            }
            set
            {
                // A value not in the list, including null, is ignored. Only an accepted change
                // saves the store name to the registry.
                if (m_lStores.Contains(value))
                {
                    m_amsActiveStore = value;
                    SaveActiveStoreName();
                }
            }
        }

        /// <summary>
        /// Returns the list of stores
        /// </summary>
        public List<AbstractMapStore> Stores
        {
            get { return m_lStores; }
        }

        /// <summary>
        /// Initialize the map store library.
        /// </summary>
        public MapStoreLibrary()
        {
            m_lStores = new List<AbstractMapStore>();
        }

        /// <summary>
        /// Finds and loads map starting with the path
        /// defined in the config setting (MapStorePath).
        /// </summary>
        public void LoadStores()
        {
            var _strStoreDir = Config.GetSettingValue("MapStorePath");
            var _strStoreUrl = Config.GetSettingValue("MapStoreUrl");
            // Disk stores are loaded before the web store, so a disk archive is the default active
            // store whenever one exists.
            LoadDiskStores(_strStoreDir);
            LoadWebStores(_strStoreUrl);
            SetActiveStore();
        }

        /// <summary>
        /// Finds and loads file-based map stores starting with the path
        /// specified.
        /// </summary>
        /// <param name="_strStoreDir">Path to find all archives.</param>
        private void LoadDiskStores(string _strStoreDir)
        {
            // A relative store directory is rooted at the storage path here. ArchiveMapStore roots
            // its own default path at the application path instead.
            if (!Path.IsPathRooted(_strStoreDir))
                _strStoreDir = Path.Combine(FileSystem.GetStoragePath(), _strStoreDir);

            if (!Directory.Exists(_strStoreDir))
                Directory.CreateDirectory(_strStoreDir);

            if (Directory.Exists(_strStoreDir))
            {
                // Only files with the .fat extension are loaded, and each is opened read-only.
                var _arsStores = Directory.GetFiles(_strStoreDir, "*.fat");
                foreach (var _strMapStore in _arsStores)
                {
                    var m_amsNewStore = new ArchiveMapStore(_strMapStore) { Readonly = true };
                    m_lStores.Add(m_amsNewStore);
                }
            }
        }

        /// <summary>
        /// Loads user-defined web-based stores
        /// </summary>
        /// <param name="_strStoreUrl">String URL for user web-based
        /// store.</param>
        private void LoadWebStores(string _strStoreUrl)
        {
            if (!string.IsNullOrEmpty(_strStoreUrl))
            {
                // Only one web store is added, and only when the URL setting is not empty.
                var m_amsWebStore = new WebMapStore(_strStoreUrl);
                m_lStores.Add(m_amsWebStore);
            }
        }

        /// <summary>
        /// This function will load the active store from the saved active
        /// store for the user.on the current system.
        /// </summary>
        private void SetActiveStore()
        {
            // Set a default to ensure we have an active store.
            if (m_lStores.Count > 0)
            {
                // The first store is the fallback when no saved name matches.
                var _system = m_lStores.First();
                // The saved name is compared without regard to case. "UNNAMED" matches a store
                // whose name is null.
                var _strActiveStore = RegistryHelper.Load("Core", "LastMapStoreName") as string;

                // First if loop will handle activating stores with null names
                if (!string.IsNullOrEmpty(_strActiveStore))
                {
                    foreach (var _store in m_lStores)
                    {
                        // If the store name is null and the string is UNNAMED (as defined in the save below)
                        // set the store as the active store.
                        if ((_store.Name == null && _strActiveStore == "UNNAMED") ||
                            // Or if the store name matches the active store name... set the store as the active store.
                            (_store.Name != null && _store.Name.ToUpper() == _strActiveStore.ToUpper()))
                        {
                            _system = _store;
                            break;
                        }
                    }
                }
                // The saved choice is restored by writing the field directly, which avoids writing
                // the same name back to the registry.
                m_amsActiveStore = _system;
            }
        }

        /// <summary>
        /// This function will save the active store name.
        /// </summary>
        private void SaveActiveStoreName()
        {
            if (m_amsActiveStore != null)
            {
                // A null name is saved as "UNNAMED" so SetActiveStore can match it again.
                if (m_amsActiveStore.Name == null)
                {
                    // Handle null active store name.
                    RegistryHelper.Save("Core", "LastMapStoreName", "UNNAMED");
                }
                else
                {
                    RegistryHelper.Save("Core", "LastMapStoreName", this.m_amsActiveStore.Name);
                }
            }
        }

        // ReSharper disable once InconsistentNaming
        private bool m_bDisposed = false;
        /// <summary>
        /// Dispose the map store library.
        /// </summary>
        public void Dispose()
        {
            if (!m_bDisposed)
            {
                m_bDisposed = true;
                // The library disposes every store it loaded and then clears the list, so
                // ActiveStore reads as null after this.
                foreach (var _store in m_lStores)
                {
                    _store.Dispose();
                }
                m_lStores.Clear();
            }
        }
    }
}
