/*
 * Stores, fetches and removes client records in an Elasticsearch index through a NEST client held
 * by the base class. Construction can optionally create the index, with an automapped
 * ElasticMEClient mapping, when the index is absent. Lookups go either by GUID through a typed
 * term query, or by username and vertical. The second kind runs a raw JSON query, filled in with
 * escaped values, through the base class's GetElasticResults.
 */
using NorreRex.ServerData.Objects;
using Nest;
using System;
using System.Linq;
using System.Collections.Generic;
using NorreRex.Database.Configuration;
using NorreRex.Indexing.Objects;
using NorreRex.Objects;

namespace NorreRex.ServerData.Managers
{
	public class ElasticClientManager : AbstractElasticManager
	{
       /// <summary>
       /// Braces are doubled because the text goes through string.Format. {0} is matched against
       /// the username of any nested systemUsers entry, {1} against vertical, and at most 50 hits
       /// come back.
       /// </summary>
       const string QUERY_GET_BY_USERNAME_AND_VERTICAL = @"{{
   ""from"": 0,
   ""size"": 50,
   ""query"": {{
      ""bool"": {{
         ""filter"": [
            {{
               ""nested"": {{
                  ""path"": ""systemUsers"",
                  ""query"": {{
                     ""bool"": {{
                        ""must"": [
                           {{
                              ""term"": {{
                                 ""systemUsers.username"": ""{0}""
                              }}
                           }}
                        ]
                     }}
                  }}
               }}
            }},
            {{
               ""term"": {{
                  ""vertical"": ""{1}""
               }}
            }}
         ]
      }}
   }}
}}";

        const string INDEX_NAME_FORMAT = "{0}_all_clients";

        public ElasticClientManager( DatabaseConfig _config, bool _bIndexBuilding = false ) : base( _config, INDEX_NAME_FORMAT )
		{
            if( _bIndexBuilding )
                SetupIndex();
		}

        public ElasticClientManager( string _elasticHost, string _chandName, bool _bIndexBuilding = false ) : base( _elasticHost, _chandName, INDEX_NAME_FORMAT )
        {
            if( _bIndexBuilding )
                SetupIndex();
        }

        public string GetHost()
        {
            return m_host;
        }

        void SetupIndex()
        {
            // The index is created only when the lookup returns null or no indices. Repeated
            // construction with index building on therefore leaves an existing mapping alone.
            var index = m_client.GetIndex( m_indexName );
            if( index == null || index.Indices.Count == 0 )
            {
                var indexDescriptor = new CreateIndexDescriptor( m_indexName )
                .Mappings( ms => ms
                .Map<ElasticMEClient>( m => m
                .AutoMap()));

                var createIndexResult = m_client.CreateIndex( indexDescriptor );
            }
        }

        public ElasticMEClient Get( Guid _guid )
		{
			var response = m_client.Search<ElasticMEClient>( s => s
				.From( 0 )
				.Size( 1 )
				.Query( q => q
				.Bool( p => p
				.Must( m => m.Term( "guid", _guid ) ) ) ) );

			// An invalid response or a search with no hits yields null; otherwise the first hit is
			// returned.
			if( response != null && response.Documents.Any() && response.IsValid )
				return response.Documents.First();
			else
				return null;
		}

        public List<ElasticMEClient> Get( string _username, string _vertical )
        {
            var clients = new List<ElasticMEClient>();

            var response = GetElasticResults<ElasticMEClient>( string.Format( QUERY_GET_BY_USERNAME_AND_VERTICAL, EscapeJson( _username ), EscapeJson( _vertical ) ) );
            // A null response gives an empty list rather than null.
            if( response != null )
            {
                foreach( var hit in response.hits.hits )
                {
                    clients.Add( hit._source );
                }
            }

            return clients;
        }

        static string EscapeJson( string _value )
        {
            if( _value == null )
                return null;

            // Backslashes are doubled before quotes are escaped, so the backslash added for a
            // quote is not doubled again: a"b becomes a\"b. A null value is formatted as an empty
            // string by string.Format.
            return _value.Replace( "\\", "\\\\" ).Replace( "\"", "\\\"" );
        }

		public bool Delete( Guid _guid )
		{
			// The document id is the GUID's string form. True requires both a found document and a
			// valid response.
			var response = m_client.Delete<ElasticMEClient>( _guid.ToString() );
			if( response != null && response.Found && response.IsValid )
				return true;
			else
				return false;
		}
		
		public bool Index( ElasticMEClient _client )
		{
			var response = m_client.Index( _client );
			// Success here means only that no server error was reported.
			if( response != null && response.ServerError == null )
				return true;
			else
				return false;
		}
	}
}
