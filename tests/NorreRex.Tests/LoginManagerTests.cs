/*
 * Tests the login database. UseSqliteSettings is shared with other classes in the same collection.
 * It writes a settings file that selects SQLite with the login and local databases in a new temp
 * folder, then clears the cached configuration so the next read sees it. The test stores a client
 * and a user with a password and a cache key, disposes the manager, and opens a second one. The
 * key must decrypt only with the right password, the user lookup must ignore case, and the last
 * login must be recorded.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;
using NorreRex.Configuration;
using NorreRex.Helpers;
using NorreRex.Local.Objects;
using NorreRex.Managers;
using NorreRex.Objects;
using Xunit;

namespace NorreRex.Tests
{
    /// <summary>
    /// xUnit does not run classes in one collection in parallel, which matters because they all
    /// rewrite the same settings file and static configuration.
    /// </summary>
    [Collection("core settings")]
    public class LoginManagerTests
    {
        /// <summary>
        /// Writes the settings file (me.config) where the core looks for it: SQLite, with the
        /// databases in a fresh folder.
        /// </summary>
        internal static string UseSqliteSettings(params AppSettingItem[] _more)
        {
            string dir = Path.Combine(Path.GetTempPath(), "nrtest" + Guid.NewGuid().ToString("N"));
            var file = new ConfigurationFile();
            file.AppSettings.Add(new AppSettingItem { Key = "DBType", Value = "3" });
            file.AppSettings.Add(new AppSettingItem { Key = "LoginDBPath", Value = dir });
            file.AppSettings.Add(new AppSettingItem { Key = "LocalDBPath", Value = dir });
            file.AppSettings.Add(new AppSettingItem { Key = "EncryptDatabase", Value = "false" });
            file.AppSettings.AddRange(_more);
            // If GetConfigPath returns null, the empty prefix leaves a bare file name, so the file
            // is written in the current directory.
            using (var stream = File.Create(Path.Combine(FileSystem.GetConfigPath() ?? "", ConfigurationManager.CONFIG_FILE_NAME)))
            {
                new XmlSerializer(typeof(ConfigurationFile)).Serialize(stream, file);
            }
            // Without this call, ConfigurationManager could keep serving settings it read before
            // this file was written.
            ConfigurationManager.ClearConfiguration();
            return dir;
        }

        [Fact]
        public void StoredUserUnlocksTheCacheKeyWithItsPasswordOnly()
        {
            UseSqliteSettings();
            using (var manager = new LoginManager())
            {
                LoginClient client = null;
                // The client is passed by ref as null, and the call fills it in so the user insert
                // below can refer to it.
                manager.AddToLoginDB(ref client, Guid.NewGuid(), "Acme", "http://acme.example/", false, "acme");
                LoginSystemUser user = null;
                var systemUser = new SystemUser { Username = "jdoe", PartyGuid = Guid.NewGuid() };
                manager.AddToLoginDB(ref user, client, systemUser, "Field", "s3cret", "cache-key", false);
            }

            // A second manager reads the stored login database back (the version marker keeps it).
            using (var manager = new LoginManager())
            {
                LoginClient client = manager.GetLoginClients("Acme").Single();
                // The name is looked up in upper case while the stored one is lower case, so the
                // lookup must ignore case.
                LoginSystemUser user = manager.GetLoginSystemUser(client, "JDOE");
                Assert.Equal("cache-key", user.getDecryptedDatabaseKey("s3cret"));

                string wrong = null;
                // A wrong password may either throw CryptographicException or return some other
                // string, and both outcomes pass.
                try { wrong = user.getDecryptedDatabaseKey("guess"); }
                catch (CryptographicException) { }
                Assert.NotEqual("cache-key", wrong);

                string company, userName;
                // The last login holds the company name and the username exactly as stored.
                manager.GetLastLogin(out company, out userName);
                Assert.Equal("Acme", company);
                Assert.Equal("jdoe", userName);
            }
        }
    }
}
