/*
 * Tests the server object manager, with each manager using a new SQLite file under a random temp
 * name. The first test shows that each persist of the same object adds a stored version, that the
 * newest version is returned as current, and that lookups are scoped to a keyset. The second test
 * shows that an item whose item type is inactive is stored inactive, and that the caller's own
 * item object is changed to match.
 */
using System;
using System.IO;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.ServerData.Managers;
using Xunit;

namespace NorreRex.Tests
{
    public class ServerObjectManagerTests
    {
        static ServerObjectManager NewManager()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");
            return new ServerObjectManager(new DatabaseConfig("Server", file, (int)DataLayerTypes.SQLite, "", "", "", "", false));
        }

        [Fact]
        public void EachPersistIsAVersionAndTheNewestIsCurrent()
        {
            Guid keyset = Guid.NewGuid();
            using (ServerObjectManager som = NewManager())
            {
                var user = new SystemUser { Guid = Guid.NewGuid(), Username = "first", Active = true };
                som.Persist(keyset, user);
                // A SystemUser is stored under the SystemUserArchived type ID. The RowVer of its
                // first stored version is kept so a later query can pass it in.
                ulong firstVersion = som.GetServerObject(BiomeObjectTypeID.SystemUserArchived, keyset, user.Guid).RowVer;
                user.Username = "second";
                som.Persist(keyset, user);

                // Changing the username and persisting again adds a second version rather than
                // overwriting the first.
                Assert.Equal(2, som.GetAllServerObjectVersions(BiomeObjectTypeID.SystemUserArchived, keyset, user.Guid).Count);
                SystemUser current = ServerObjectManager.GetObject<SystemUser>(som.GetServerObject(BiomeObjectTypeID.SystemUserArchived, keyset, user.Guid));
                Assert.Equal("second", current.Username);
                // With the first version's RowVer as the third argument, exactly one object comes
                // back.
                Assert.Single(som.GetServerObjects(BiomeObjectTypeID.SystemUserArchived, keyset, firstVersion));
                // A keyset that nothing was persisted under yields an empty collection, not null.
                Assert.Empty(som.GetServerObjects(BiomeObjectTypeID.SystemUserArchived, Guid.NewGuid()));
            }
        }

        [Fact]
        public void DocumentOfAnInactiveTypeIsStoredInactive()
        {
            Guid keyset = Guid.NewGuid();
            using (ServerObjectManager som = NewManager())
            {
                var type = new ItemType { Guid = Guid.NewGuid(), Name = "Pole", Active = false };
                som.Persist(keyset, type);
                var item = new Item { Guid = Guid.NewGuid(), TypeGuid = type.Guid, Active = true };
                som.Persist(keyset, item);

                // Persist changes the item passed in, so Active is false on the caller's object as
                // well as in the stored row.
                Assert.False(item.Active);
                Assert.False(som.GetServerObject(BiomeObjectTypeID.Item, keyset, item.Guid).Active);
            }
        }
    }
}
