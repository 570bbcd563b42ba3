/*
 * Defines the Elasticsearch document for a client through NEST attributes. The document id comes
 * from guid, identifier strings are stored as exact terms, and there is a nullable creation date
 * and three nested lists of users, parties and library references. The constructor creates the
 * lists, so a new document serializes with empty arrays and callers can add to them without null
 * checks.
 */
namespace NorreRex.ServerData.Objects
{
    using System;
    using System.Collections.Generic;

    using Nest;

    [ElasticsearchType(IdProperty = "guid", Name = "client")]
    public class ElasticMEClient
    {
        public ElasticMEClient()
        {
            this.SystemUsers = new List<ElasticSystemUser>();
            this.Parties = new List<ElasticParty>();
            this.LibraryReferences = new List<ElasticTypeLibraryReference>();
        }

        /// <summary>
        /// NotAnalyzed indexes the whole string as one term, so only an exact, case-sensitive value
        /// matches.
        /// </summary>
        [String(Index = FieldIndexOption.NotAnalyzed)]
        public string guid { get; set; }

        [String(Index = FieldIndexOption.NotAnalyzed)]
        public string name { get; set; }

        [String(Index = FieldIndexOption.NotAnalyzed)]
        public string vertical { get; set; }

        [Date]
        public DateTime? created_datetime { get; set; }

        /// <summary>
        /// Nested keeps each element's fields together, so a query can require guid and username
        /// from the same user; IncludeInAll also copies the values into the _all field.
        /// </summary>
        [Nested(IncludeInAll = true)]
        public IList<ElasticSystemUser> SystemUsers { get; set; }

        [Nested(IncludeInAll = true)]
        public IList<ElasticParty> Parties { get; set; }

        [Nested(IncludeInAll = true)]
        public IList<ElasticTypeLibraryReference> LibraryReferences { get; set; }

        [ElasticsearchType(IdProperty = "guid", Name = "SystemUser")]
        public class ElasticSystemUser
        {
            [String(Index = FieldIndexOption.NotAnalyzed)]
            public string guid { get; set; }

            [String(Index = FieldIndexOption.NotAnalyzed)]
            public string username { get; set; }
        }

        [ElasticsearchType(IdProperty = "guid", Name = "Party")]
        public class ElasticParty
        {
            [String(Index = FieldIndexOption.NotAnalyzed)]
            public string guid { get; set; }

            [String(Index = FieldIndexOption.NotAnalyzed)]
            public string name { get; set; }
        }

        [ElasticsearchType(IdProperty = "guid", Name = "TypeLibraryReference")]
        public class ElasticTypeLibraryReference
        {
            [String(Index = FieldIndexOption.NotAnalyzed)]
            public string guid { get; set; }

            [String(Index = FieldIndexOption.NotAnalyzed)]
            public string name { get; set; }
        }
    }
}
