/*
 * Builds a SQLite ServerObjectManager in a temp file. It stores a client that enforces A2E, with
 * one item-instance assignment whose query names one item type, plus that type and one other. The
 * validator must allow only the assigned type and report only its guid as allowing instances.
 * Building the validator before the client is stored throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.ServerData.Managers;
using NorreRex.ServerData.Objects;
using NorreRex.ServerData.Validator;
using Xunit;

namespace NorreRex.Tests
{
    public class AssetToEnterpriseValidatorTests
    {
        [Fact]
        public void OnlyAssignedTypesPassWhenTheClientEnforcesA2E()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".db");
            using (var som = new ServerObjectManager(new DatabaseConfig("Server", file, (int)DataLayerTypes.SQLite, "", "", "", "", false)))
            {
                Guid keyset = Guid.NewGuid(), assigned = Guid.NewGuid(), other = Guid.NewGuid();
                // No client is stored under keyset yet, so construction throws a plain Exception.
                Assert.Throws<Exception>(() => new AssetToEnterpriseValidator(som, keyset, keyset, Guid.Empty));

                var client = new Client { Guid = keyset, Name = "Client", Active = true, EnforceA2E = true };
                var query = new NorreRex.Objects.Query { QueryType = QueryTypes.Item, AffectInstanceData = true };
                query.ObjectTypeGuids.Add(assigned);
                client.ItemInstanceAssignments.Add(new ItemInstanceAssignment { Guid = Guid.NewGuid(), Query = query });
                // The client goes through PersistAbstractObject while the item types use Persist.
                som.PersistAbstractObject(keyset, client);
                som.Persist(keyset, new ItemType { Guid = assigned, Name = "Assigned", Active = true });
                som.Persist(keyset, new ItemType { Guid = other, Name = "Other", Active = true });

                var validator = new AssetToEnterpriseValidator(som, keyset, keyset, Guid.Empty);
                Assert.True(validator.EnforceA2E);
                Assert.True(validator.IsObjectAllowed(som.GetServerObject(BiomeObjectTypeID.ItemType, keyset, assigned)));
                Assert.False(validator.IsObjectAllowed(som.GetServerObject(BiomeObjectTypeID.ItemType, keyset, other)));
                // Asked about Item instances, the validator returns the assignment query's item
                // type guids as strings, here only the assigned one.
                Assert.Equal(new List<string> { assigned.ToString() }, validator.GetTypeGuidsThatAllowInstances(BiomeObjectTypeID.Item));
            }
        }
    }
}
