/*
 * Opens a SQLite-backed data cache manager on a temp folder and confirms that no last cache
 * version is stored yet. It saves version 7, disposes the manager, and opens a second one on the
 * same files. Reading 7 back there shows the value reached the database files and not only memory.
 */
using System;
using System.IO;
using NorreRex.Database;
using NorreRex.LocalStorage.Helpers;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects;
using Xunit;

namespace NorreRex.Tests
{
    public class DataCacheManagerTests
    {
        [Fact]
        public void CachedObjectIsReadBackFromTheLocalStoreAfterReopening()
        {
            string dir = Path.Combine(Path.GetTempPath(), "DataCacheTests-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);

            using (DataCacheManager dcm = Open(dir))
            {
                // A new folder has no stored version, so the getter returns null.
                Assert.Null(CachingHelper.GetLastCacheVer(dcm, true));
                CachingHelper.SaveLastCacheVer(new LastCacheVer(7), dcm);
            }
            using (DataCacheManager dcm = Open(dir))
                Assert.Equal(7UL, CachingHelper.GetLastCacheVer(dcm).CacheVersion);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Each call builds a new cache instance, config and connection manager over the same
        /// folder and "bCache.db", so two calls open the same store.
        /// </summary>
        private static DataCacheManager Open(string _dir)
        {
            var cache = DBFactory.GetLocalDatabaseCacheInstance(DataLayerTypes.SQLite, _dir, _dir, false);
            var config = DBFactory.GetDBConfig(_dir, "bCache.db", "", DataLayerTypes.SQLite);
            return new DataCacheManager(cache, config, DBFactory.GetConnectionManager(cache));
        }
    }
}
