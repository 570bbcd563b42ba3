using System;
using System.IO;
using Android.App;
using NorreRex.Configuration;
using NorreRex.Controllers;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.LocalStorage.Managers;
using NorreRex.Local.Objects;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using Xunit;

namespace NorreRex.Tests
{
    public class MobileCoreControllerTests
    {
        [Fact]
        public void StartLoadsTheLoggedInUserAndStoresItInTheLocalCache()
        {
            lock (typeof(ConfigurationManager))
            {
                // The core runs on the Android stand-in: an application context over a fresh folder.
                AndroidHost.DataDirectory = Path.Combine(Path.GetTempPath(), "nrandroid" + Guid.NewGuid().ToString("N"));
                FileSystem.ApplicationContext = Android.App.Application.Context;
                string dir = LoginManagerTests.UseSqliteSettings();
                // The cache file the server builds carries its version record; a new one is seeded here.
                using (var cache = DBFactory.GetLocalDatabaseCacheInstance(DataLayerTypes.SQLite, dir, dir, false))
                using (var connections = DBFactory.GetConnectionManager(cache))
                using (var data = new DataCacheManager(cache, new DatabaseConfig("bCache", Path.Combine(dir, "bCache.db"), (int)DataLayerTypes.SQLite, "", "", "cachepw", "", false), connections))
                {
                    data.Persist(BiomeObjectTypeID.VersionValidation, new VersionValidation { Guid = GuidConstants.DATABASE_VERSION, CacheInstanceId = Guid.NewGuid() });
                }
                var validation = new ValidationInfoWithStatus
                {
                    Name = "mcc" + Guid.NewGuid().ToString("N"),
                    DBPath = dir,
                    DBType = DataLayerTypes.SQLite,
                    Credentials = new MEValidationCredentials { DBPassword = "cachepw" }
                };
                // As after an online login: the user the server returned is loaded at start and stored
                // for offline starts.
                var user = new SystemUser { Username = "jdoe", GivenName = "Jane", FamilyName = "Doe", PartyGuid = Guid.NewGuid() };
                validation.Credentials.ConnectedLoginSystemUser = user;
                MobileCoreController mcc = MobileCoreController.GetInstance(validation);
                Assert.NotNull(mcc);
                try
                {
                    mcc.Start();
                    Assert.Same(user, mcc.MemoryCachedObjects.CurrentSystemUser);
                    SystemUser cached = mcc.PartyManager.GetSystemUser(user.Guid);
                    Assert.Equal("jdoe", cached.Username);
                    Assert.Contains(mcc.PartyManager.GetSystemUsers(user.PartyGuid), u => u.Guid == user.Guid);
                }
                finally
                {
                    mcc.Stop();
                }
                Assert.True(File.Exists(Path.Combine(dir, "bCache.db")));
            }
        }
    }
}
