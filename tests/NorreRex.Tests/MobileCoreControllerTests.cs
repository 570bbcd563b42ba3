/*
 * Starts the core controller once per class over a new SQLite cache, as after an offline login,
 * and shares it with every fact. The fixture points the Android data folder and context at temp
 * storage, writes the settings, seeds the cache's version record, and builds validation info whose
 * credentials carry the logged-in user. Its Dispose stops the controller, clears the context and
 * settings, and puts back the process configuration system it saved. The facts write users,
 * documents, media, lists, parties and settings through the running controller's managers and read
 * them back. Some facts also check that uploads were queued.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using NorreRex.Configuration;
using NorreRex.Controllers;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Data;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Local.Objects;
using NorreRex.LocalStorage.Managers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Query;
using Xunit;

namespace NorreRex.Tests
{
    /// <summary>
    /// The shared collection keeps this class from running alongside others that rewrite the same
    /// settings file.
    /// </summary>
    [Collection("core settings")]
    public class MobileCoreControllerTests : IClassFixture<MobileCoreControllerTests.OfflineStart>
    {
        /// <summary>
        /// The core started offline after a login, as the app does: on the Android stand-in, over
        /// a fresh SQLite cache.
        /// </summary>
        public class OfflineStart : IDisposable
        {
            /// <summary>
            /// Created in the constructor and shared by every fact, so objects saved in one fact
            /// stay in the cache for the others, and the facts compare by their own new GUIDs.
            /// </summary>
            public readonly MobileCoreController Controller;
            /// <summary>
            /// The same instance is placed in the credentials, which lets the first fact use
            /// Assert.Same.
            /// </summary>
            public readonly SystemUser User = new SystemUser { Username = "jdoe", GivenName = "Jane", FamilyName = "Doe", PartyGuid = Guid.NewGuid() };

            // Mono's System.Web takes over the process's configuration system when the SOAP discovery
            // client is first built; Dispose gives the first one back for the tests that follow.
            static readonly FieldInfo s_configSystem = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            /// <summary>
            /// The value is captured when the fixture is built, before Start, and the
            /// null-conditional makes both the capture and the restore do nothing when the field is
            /// not found.
            /// </summary>
            readonly object m_configSystem = s_configSystem?.GetValue(null);

            public OfflineStart()
            {
                // A fresh data folder per run keeps files from an earlier run out of this cache.
                AndroidHost.DataDirectory = Path.Combine(Path.GetTempPath(), "nrandroid" + Guid.NewGuid().ToString("N"));
                FileSystem.ApplicationContext = Android.App.Application.Context;
                // The returned folder is where the seeded cache lives and where DBPath below
                // points.
                string dir = LoginManagerTests.UseSqliteSettings();
                // The cache file the server builds carries its version record; a new one is seeded here.
                using (var cache = DBFactory.GetLocalDatabaseCacheInstance(DataLayerTypes.SQLite, dir, dir, false))
                using (var connections = DBFactory.GetConnectionManager(cache))
                using (var data = new DataCacheManager(cache, new DatabaseConfig("bCache", Path.Combine(dir, "bCache.db"), (int)DataLayerTypes.SQLite, "", "", "cachepw", "", false), connections))
                {
                    // The using blocks close this manager and its connections before the
                    // controller opens the same bCache.db file.
                    data.Persist(BiomeObjectTypeID.VersionValidation, new VersionValidation { Guid = GuidConstants.DATABASE_VERSION, CacheInstanceId = Guid.NewGuid() });
                }
                // DBPath, DBType and DBPassword must match the folder, layer and "cachepw"
                // password used for seeding, or the controller would open a different or
                // unreadable cache.
                var validation = new ValidationInfoWithStatus
                {
                    Name = "mcc" + Guid.NewGuid().ToString("N"),
                    DBPath = dir,
                    DBType = DataLayerTypes.SQLite,
                    Credentials = new MEValidationCredentials { DBPassword = "cachepw" }
                };
                // The user the server returned at login.
                validation.Credentials.ConnectedLoginSystemUser = User;
                Controller = MobileCoreController.GetInstance(validation);
                // Start is where the user from the credentials becomes the current user and is
                // written to the cache, which the first fact checks.
                Controller.Start();
            }

            public void Dispose()
            {
                // xUnit calls Dispose once, after every fact in the class has run.
                Controller.Stop();
                // Later tests find the settings where a program without an Android context does.
                FileSystem.ApplicationContext = null;
                ConfigurationManager.ClearConfiguration();
                s_configSystem?.SetValue(null, m_configSystem);
            }
        }

        private readonly OfflineStart m_start;

        public MobileCoreControllerTests(OfflineStart _start)
        {
            m_start = _start;
        }

        [Fact]
        public void StartLoadsTheLoggedInUserAndStoresItInTheLocalCache()
        {
            MobileCoreController mcc = m_start.Controller;
            // Assert.Same shows that Start keeps the credentials' user object itself as the
            // current user, not a copy.
            Assert.Same(m_start.User, mcc.MemoryCachedObjects.CurrentSystemUser);
            // Finding the user by GUID and among its party's users shows that Start also wrote it
            // to the local cache.
            SystemUser cached = mcc.PartyManager.GetSystemUser(m_start.User.Guid);
            Assert.Equal("jdoe", cached.Username);
            Assert.Contains(mcc.PartyManager.GetSystemUsers(m_start.User.PartyGuid), u => u.Guid == m_start.User.Guid);
        }

        [Fact]
        public void SavedDocumentComesBackFromTheLocalCacheStampedWithTheUser()
        {
            MobileCoreController mcc = m_start.Controller;
            var type = new ItemType { Name = "Pole" };
            // The type arrives through caching, which builds its query table.
            mcc.DataCacheManager.Persist(BiomeObjectTypeID.ItemType, type);
            var item = new Item(type);
            mcc.DocInstanceManager.Persist(item, type);

            Item saved = mcc.DocInstanceManager.GetDocument<Item>(item.Guid);
            Assert.Equal("Pole", saved.TypeName);
            // The test never sets SystemUserGuid, so the matching value shows Persist stamps the
            // current user onto the document.
            Assert.Equal(m_start.User.Guid, saved.SystemUserGuid);
        }

        [Fact]
        public void PasswordChangeIsQueuedForUpload()
        {
            MobileCoreController mcc = m_start.Controller;
            mcc.PartyManager.EnqueuePasswordChange(m_start.User.Guid, "n3w-secret");
            // SyncNow pushes pending persistence work through before the outbound queue is read.
            PersistanceQueueManager.Instance.SyncNow();

            Assert.Contains(mcc.GetOutboundQueue(), r => r.MethodName == "PersistArchive");
        }

        [Fact]
        public void DocTypeExportedToAFileImportsForAnotherClientUnderNewGuids()
        {
            var provider = new LocalClientDataProvider(m_start.Controller);
            var type = new ItemType { Name = "Pole" };
            var question = new QuestionType { Name = "Height" };
            type.QuestionTypes.Add(question);
            // The export folder has a new GUID name and does not exist beforehand, so the import
            // can only succeed if Export created it.
            string file = Path.Combine(Path.GetTempPath(), "nrexport" + Guid.NewGuid().ToString("N"), "pole.xml");

            Assert.True(new DocTypeExporter(provider, Guid.NewGuid(), type, file, false, false, false).Export());
            // The importing client's GUID differs from the exporter's, and the assertions require
            // new GUIDs for the type and its question while the names stay the same.
            DataImportResult result = new DocTypeImporter(provider, Guid.NewGuid(), file).Import();

            IDocumentType imported = result.PrimaryDocumentType;
            Assert.Equal("Pole", imported.Name);
            Assert.NotEqual(type.Guid, imported.Guid);
            QuestionType importedQuestion = imported.QuestionTypes.Values.Single();
            Assert.Equal("Height", importedQuestion.Name);
            Assert.NotEqual(question.Guid, importedQuestion.Guid);
        }

        [Fact]
        public void MediaSavedEncryptedReadsBackWithTheSessionKey()
        {
            // Each value is i*7 cut to a byte, for example 37*7 = 259 becomes 3, and 70000 bytes
            // is more than 64 KiB, so the data is not one short block.
            byte[] photo = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray();
            string file = Path.Combine(Path.GetTempPath(), "nrmedia" + Guid.NewGuid().ToString("N"), "photo.jpg");
            MediaEncryptionHelper.EncryptAndSave(new MemoryStream(photo), file);

            // The first 64 bytes on disk must differ from the plain ones, which shows the file was
            // not stored as-is.
            Assert.NotEqual(photo.Take(64), File.ReadAllBytes(file).Take(64));
            var read = new MemoryStream();
            // The decrypted stream is copied out in full and compared byte for byte, so a lost or
            // padded tail would fail.
            using (Stream decrypted = MediaEncryptionHelper.Decrypt(file))
            {
                decrypted.CopyTo(read);
            }
            Assert.Equal(photo, read.ToArray());
        }

        [Fact]
        public void BarcodeAnswerIsAnImageThatScansBackToItsValue()
        {
            var question = new QuestionType { Name = "Tag" };
            // The format is taken from the question's identifiers, not from a CreateBarcode
            // argument.
            question.Identifiers["BARCODE_FORMAT"] = "QR_CODE";
            BlobPointer barcode = BarcodeHelper.CreateBarcode("POLE-0042", question);

            Assert.Equal("POLE-0042", barcode.Description);
            // The image file behind the drawing reference is decoded with ZXing, so the pixels are
            // checked and not just the stored description.
            using (var bitmap = new System.Drawing.Bitmap(barcode.DrawingMediaReference.FileLocation))
            {
                Assert.Equal("POLE-0042", new ZXing.BarcodeReader().Decode(bitmap).Text);
            }
        }

        [Fact]
        public void AttachedMediaIsStoredAndQueuedForUpload()
        {
            MobileCoreController mcc = m_start.Controller;
            var type = new ItemType { Name = "Sign" };
            mcc.DataCacheManager.Persist(BiomeObjectTypeID.ItemType, type);
            var item = new Item(type);
            // CreateBarcode gives a pointer backed by a real image file, and here the question
            // carries no format identifier.
            BlobPointer media = BarcodeHelper.CreateBarcode("SIGN-7", new QuestionType { Name = "Tag" });
            item.BlobPointers.Add(media);
            mcc.DocInstanceManager.Persist(item, type);

            // Persisting the item both stores its media locally as a Drawing file and queues a
            // "PersistBlob" upload.
            Assert.True(mcc.BlobManager.FileExsits(media, ImageStoreFileType.Drawing));
            Assert.Contains(mcc.GetOutboundQueue(), r => r.MethodName == "PersistBlob");
        }

        [Fact]
        public void ListTypeWithItsGroupAndValueComesBackThroughTheListManager()
        {
            ListManager lists = m_start.Controller.ListManager;
            var group = new ListTypeGroup { Name = "Materials", GroupType = ListTypeGroupType.UserDefined };
            // The group is saved first, then the list type that names it through ParentObjectGuid,
            // then the value that names the list type through ListTypeGuid.
            lists.Persist(group);
            var list = new ListType { Name = "Wood", ParentObjectGuid = group.Guid };
            lists.Persist(list);
            lists.Persist(new ListValue { Value = "Oak", ListTypeGuid = list.Guid });

            Assert.Equal("Wood", lists.GetListType(list.Guid).Name);
            Assert.Equal("Materials", lists.GetListTypeGroup(group.Guid).Name);
            // This call takes every group and list type and returns a map keyed by group GUID
            // whose groups hold their list types.
            ListTypeGroup userGroup = lists.GetUserGroupsWithHierarchy(lists.GetListTypeGroups(), lists.GetListTypes())[group.Guid];
            Assert.True(userGroup.ListTypes.ContainsKey(list.Guid));
            Assert.Equal("Oak", lists.GetListValuesByType(list.Guid).Values.Single().Value);
        }

        [Fact]
        public void PartySavedComesBackAmongAllParties()
        {
            PartyManager parties = m_start.Controller.PartyManager;
            var crew = new Party { Name = "North crew" };
            parties.Persist(crew);

            Assert.Equal("North crew", parties.GetParty(crew.Guid).Name);
            // GetAllParties returns a map keyed by party GUID.
            Assert.True(parties.GetAllParties().ContainsKey(crew.Guid));
        }

        [Fact]
        public void PartySettingReplacesAClientSettingButNotAUserSetting()
        {
            var party = new Party { Name = "South crew" };
            Guid mapType = Guid.NewGuid(), unitsType = Guid.NewGuid();
            var clientMap = new Setting { SettingTypeGuid = mapType, SettingLevel = SettingOverrideLevel.Client };
            var userUnits = new Setting { SettingTypeGuid = unitsType, SettingLevel = SettingOverrideLevel.User };
            party.DirectSettings.Add(clientMap);
            party.DirectSettings.Add(userUnits);

            SettingManager settings = m_start.Controller.SettingManager;
            var partyMap = new Setting { SettingTypeGuid = mapType, SettingLevel = SettingOverrideLevel.Party };
            var partyUnits = new Setting { SettingTypeGuid = unitsType, SettingLevel = SettingOverrideLevel.Party };
            // A party-level setting replaced the client-level setting of the same type, while the
            // user-level one stayed beside the new party setting.
            settings.AddSettingToParty(partyMap, party);
            settings.AddSettingToParty(partyUnits, party);

            Assert.False(party.DirectSettings.ContainsKey(clientMap.Guid));
            Assert.True(party.DirectSettings.ContainsKey(partyMap.Guid));
            Assert.True(party.DirectSettings.ContainsKey(userUnits.Guid));
            Assert.True(party.DirectSettings.ContainsKey(partyUnits.Guid));
        }
    }
}
