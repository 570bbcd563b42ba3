/*
 * Serves as the data-access layer for clients, their child parties, system users, user passwords,
 * settings and list types and values. Every read and write goes through the one
 * ServerObjectManager built in the constructor, and each returned ServerObject row is converted
 * into a typed object or dictionary. Higher-level flows are built from these calls.
 * CreateNewClient persists an admin user, the client, an optional first user with its password,
 * and a unit-of-measure list group, in that order. Effective settings are resolved by walking a
 * user's party chain up to the client and then adding system settings. Password checks compare a
 * SHA-1 hash against the latest stored password record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Objects;
using NorreRex.ServerData.Objects;
using NorreRex.Enums;
using NorreRex.Database;
using NorreRex.Objects.Constants;
using NorreRex.Helpers;
using NorreRex.Security;
using NorreRex.ServerData.Helpers;
using NorreRex.Database.Configuration;

namespace NorreRex.ServerData.Managers
{
    /// <summary>
    /// Each public member scopes its query by a client Guid, which is the key every stored row is
    /// filed under. A Client is handled as a Party wherever a Party is expected.
    /// </summary>
    public class PartyManager : AbstractManager
    {
        /// <summary>
        /// The single gateway to storage that every lookup and Persist overload below delegates to.
        /// </summary>
        private readonly ServerObjectManager m_SOM;

        public PartyManager( DatabaseConfig _databaseConfig ) : base( _databaseConfig )
        {
            // Built from the base class's DBConfig, which comes from the supplied database
            // configuration; the boolean argument is passed through as is.
            m_SOM = new ServerObjectManager( DBConfig, true );
        }

        /// <summary>
        /// When both Guids are equal, the requested party is the client itself, so it is fetched
        /// with the Client object type keyed by its own Guid. Otherwise it is fetched as an
        /// ordinary Party under the client. Either row is converted to Party.
        /// </summary>
        public Party GetPartyOrClient( Guid _clientGuid, Guid _partyGuid )
        {
            ServerObject serverObject;

            if( _clientGuid.Equals( _partyGuid ) )
            {
                serverObject = this.m_SOM.GetServerObject( BiomeObjectTypeID.Client, _clientGuid, _clientGuid );
            }
            else
            {
                serverObject = this.m_SOM.GetServerObject( BiomeObjectTypeID.Party, _clientGuid, _partyGuid );
            }

            return ServerObjectManager.GetObject<Party>( serverObject );
        }

        public List<Client> GetAllReferenceClients( Guid _libraryGuid )
        {
            // Fetches the clients that GetClientsInVeritical links to the library Guid and
            // converts each row to a Client, keeping the order of the returned list.
            return m_SOM.GetClientsInVeritical( _libraryGuid ).ConvertAll<Client>( s => ServerObjectManager.GetObject<Client>( s ) );
        }

        public Party GetParty( Guid _clientGuid, Guid _partyGuid )
        {
            // Always queries the Party object type, so a client row is not found this way.
            // GetEffectiveSystemUserSettings relies on this and falls back to GetClient when this
            // returns null.
            ServerObject serverObject = this.m_SOM.GetServerObject( BiomeObjectTypeID.Party, _clientGuid, _partyGuid );

            return ServerObjectManager.GetObject<Party>( serverObject );
        }

        public BiomeDictionary<ObjectListEntry> GetClientList()
        {
            // This first query only serves the null check; the entries themselves come from the
            // second query made inside GetClients.
            var list = m_SOM.GetAllClients();

            if( null == list ) return null;

            var dict = GetClients();
            var result = new BiomeDictionary<ObjectListEntry>();

            // Clients are iterated as Party, since only the shared Party members are copied into
            // the lightweight list entry.
            foreach( Party p in dict.Values )
            {
                ObjectListEntry ent = new ObjectListEntry()
                {
                    Active = p.Active,
                    Description = p.Description,
                    Guid = p.Guid,
                    Name = p.Name
                };

                result.Add( ent );
            }

            return result;
        }

        public BiomeDictionary<Client> GetClients()
        {
            List<ServerObject> lst = this.m_SOM.GetAllClients();
            // Converts every client row into one dictionary of Client objects.
            return ServerObjectManager.GetDictionary<Client>( lst );
        }

        public Guid? GetClientGuid( string _clientName )
        {
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.Client, _clientName );
            // A name can match several rows; GetLast reduces them to one.
            ServerObject serverObject = ServerObjectManager.GetLast( lst );

            // Returns null, not Guid.Empty, when no client row was picked.
            return serverObject == null ? null : ( Guid? )serverObject.Guid;
        }

        public Party GetClient( string _clientName )
        {
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.Client, _clientName );

            // The whole match list goes to the list overload of GetObject. The result is typed as
            // Party, which is enough for ValidateUser and TryValidateUser, since they only read
            // Guid and Active.
            return ServerObjectManager.GetObject<Client>( lst );
        }

        public Client GetClient( Guid _clientGuid )
        {
            // A client is stored with its own Guid as both the client key and the object key.
            ServerObject serverObject = this.m_SOM.GetServerObject( BiomeObjectTypeID.Client, _clientGuid, _clientGuid );

            return ServerObjectManager.GetObject<Client>( serverObject );
        }

        /// <summary>
        /// Builds the chain from the user's nearest party upward, then appends the client. For
        /// example, if a user sits in party B, B's parent is A, and A's parent is A itself, the
        /// result holds B, then A, then the client. The climb also ends when a parent lookup
        /// returns null.
        /// </summary>
        public BiomeDictionary<Party> GetPartyLineage( SystemUser _systemUser )
        {
            BiomeDictionary<Party> partyLineage = new BiomeDictionary<Party>();
            Party party = GetParentParty( _systemUser );

            while( party != null )
            {
                partyLineage.Add( party );

                // A party that names itself as parent marks the top of the chain; the loop must
                // stop here, or it would fetch the same party forever.
                if( party.Guid == party.ParentPartyGuid )
                {
                    // A self-parented party is expected only at the root, so any other case is
                    // traced as a warning, but the walk still stops.
                    if( party.Guid != party.RootPartyGuid )
                        TraceFileHelper.Warning( "PartyManager.GetPartyLineage found a party where the Guid == ParentPartyGuid " + party.Guid );
                    break;
                }
                else
                {
                    // Parents are looked up with the current party's RootPartyGuid as the client
                    // key, so every step stays inside the same client.
                    party = GetParty( party.RootPartyGuid, party.ParentPartyGuid.Value );
                }
            }

            // The client is added last, whatever the walk found, so the lineage ends with the
            // top-level client.
            partyLineage.Add( GetClient( _systemUser.RootPartyGuid ) );
            return partyLineage;
        }

        /// <summary>
        /// Picks the user's own party unless that Guid is empty or equals the root, in which case
        /// the root Guid is used. For example, with PartyGuid empty and RootPartyGuid R, this looks
        /// up GetParty(R, R). Returns null for a null user or when both Guids are empty.
        /// </summary>
        public Party GetParentParty( SystemUser _systemUser )
        {
            if( _systemUser != null )
            {
                Party party = null;
                Guid parentPartyGuid;

                if( _systemUser.PartyGuid != Guid.Empty && _systemUser.PartyGuid != _systemUser.RootPartyGuid )
                {
                    parentPartyGuid = _systemUser.PartyGuid;
                }
                else
                {
                    parentPartyGuid = _systemUser.RootPartyGuid;
                }

                if( parentPartyGuid != Guid.Empty )
                {
                    // The lookup always uses the Party object type under the user's root, so the
                    // chosen Guid must name a Party row to be found.
                    party = GetParty( _systemUser.RootPartyGuid, parentPartyGuid );
                }

                return party;
            }
            else
                return null;
        }

        public Party GetParty( Guid _clientGuid, Guid _owningPartyGuid, string _partyName )
        {
            // Narrows the search to parties named as given beneath one owning party; GetLast picks
            // one row when several share the name.
            var list = this.m_SOM.GetServerObjects( BiomeObjectTypeID.Party, _clientGuid, _owningPartyGuid, _partyName );
            var serverObject = ServerObjectManager.GetLast( list );

            return ServerObjectManager.GetObject<Party>( serverObject );
        }

        /// <summary>
        /// Dispatches on the runtime type. A Client goes to the Client form of m_SOM.Persist with a
        /// null third argument. This path calls m_SOM directly, so unlike the Persist(Guid, Client)
        /// overload it does not resolve LibraryGuid first. Callers whose variable is typed as
        /// Client bind to that other overload at compile time.
        /// </summary>
        public void Persist( Guid _clientGuid, Party _party )
        {
            if( _party is Client )
                this.m_SOM.Persist( _clientGuid, _party as Client, null );
            else
                this.m_SOM.Persist( _clientGuid, _party );
        }

        public bool IsClientNameAvailable( string _name )
        {
            // Any existing client row with this name, the caller's own included, makes the name
            // unavailable.
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.Client, _name );

            if( lst.Count > 0 )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The name stays available when every match is the client being changed, so a client may
        /// keep its current name. An empty match list also returns true.
        /// </summary>
        public bool IsClientNameAvailable( string _name, System.Guid _currentClientGuid )
        {
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.Client, _name );

            foreach( ServerObject serverObject in lst )
            {
                if( serverObject.Guid != _currentClientGuid )
                {
                    return false;
                }
            }

            return true;
        }

        public void RenameClient( Guid _clientGuid, String _newClientName )
        {
            // The availability check is made before the client is loaded. If another client
            // already holds the name, nothing is written and an exception is thrown instead.
            if( IsClientNameAvailable( _newClientName, _clientGuid ) )
            {
                var client = GetClient( _clientGuid );
                client.Name = _newClientName;
                // GetClient returns a Client, so this binds to the Client overload of Persist,
                // which also refreshes LibraryGuid.
                Persist( _clientGuid, client );
                return;
            }
            throw new Exception( "Client name already in use" );
        }

        public void UpdateClientSupportDataLayers( Guid _clientGuid, List<DataLayerTypes> _dataLayers )
        {
            var client = GetClient( _clientGuid );
            // Replaces the stored list wholesale; nothing is merged with the existing layers.
            client.SupportedDataLayers = _dataLayers;
            Persist( _clientGuid, client );
        }

        public void Persist( Guid _clientGuid, Client _client )
        {
            // LibraryGuid must be resolved before the write so that the stored client carries it.
            // An exception from that step aborts the persist.
            SetupClientLibraryGuid( _client );
            this.m_SOM.Persist( _clientGuid, _client, null );
        }

        /// <summary>
        /// Applies only to non-library clients that have a non-empty "Verticals" identifier. It
        /// looks up clients whose name equals that value. No match leaves LibraryGuid unchanged,
        /// exactly one match sets it, and more than one throws. For example, Verticals = "X" with a
        /// single client named X sets LibraryGuid to that client's Guid.
        /// </summary>
        private void SetupClientLibraryGuid( Client _client )
        {
            if( !_client.IsLibrary && _client.Identifiers != null && _client.Identifiers.ContainsKey( "Verticals" ) )
            {
                string vert = _client.Identifiers[ "Verticals" ];

                if( !string.IsNullOrEmpty( vert ) )
                {
                    var result = this.m_SOM.GetServerObjects( BiomeObjectTypeID.Client, vert );
                    if( null != result && result.Any() )
                    {
                        if( result.Count > 1 )
                            throw new Exception( "Multiple enterprises detected with specific vertical name: " + vert );

                        _client.LibraryGuid = result.First().Guid;
                    }
                }
            }
        }

        public BiomeDictionary<Party> GetChildParties( Guid _clientPartyGuid )
        {
            // Returns every Party row filed under the given Guid as the client key.
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.Party, _clientPartyGuid );
            BiomeDictionary<Party> parties = ServerObjectManager.GetDictionary<Party>( lst );

            return parties;
        }

        /// <summary>
        /// Builds a client that is its own root, then writes in a fixed order: the admin user, the
        /// client, an optional first user with its password, and finally the unit-of-measure list
        /// group. A caller may supply the Guid; otherwise a new one is generated.
        /// </summary>
        public Client CreateNewClient( string _clientName, string _clientDescription, bool _isGeoSpatial, bool _isWorkflowUI, bool _bCloudReporting, bool _bServerIndexing, bool _bIsLibrary, bool _bA2E, bool _bEnableCustomWorkflow,
            string _firstSUUsername, string _firstSUFamilyName, string _firstSUGivenName, string _firstSUPassword, string _integrationInfo, List<DataLayerTypes> _dataLayerTypes,
            Guid? _guid = null, string _vertName = null, string _packageName = null )
        {
            Client client = new Client();
            ListTypeGroup unitOfMeasureListTypeGroup;

            client.Name = _clientName;
            client.Description = _clientDescription;

            if( !_guid.HasValue )
                client.Guid = Guid.NewGuid();
            else
                client.Guid = _guid.Value;

            // The root party Guid equals the client Guid, which GetClient(Guid) and GetParentParty
            // both rely on.
            client.RootPartyGuid = client.Guid;
            client.IsGeospatialEnabled = _isGeoSpatial;
            client.IsWorkflowUIEnabled = _isWorkflowUI;
            client.PartyRole = PartyRole.Client;
            client.Active = true;
            client.IntegrationInfo = _integrationInfo;
            client.DisableA2E = true;
            client.SupportedDataLayers = _dataLayerTypes;
            client.CloudReporting = _bCloudReporting;
            client.ServerIndexing = _bServerIndexing;
            client.IsLibrary = _bIsLibrary;
            client.EnforceA2E = _bA2E;
            client.CustomWorkflow = _bEnableCustomWorkflow;

            // Runs before the client record is persisted and is keyed by the new client Guid.
            PersistAdminUser( client.Guid );

            // The group is built here but persisted only at the end, after the client and its
            // users exist.
            unitOfMeasureListTypeGroup = NorreRex.ServerData.Helpers.ListTypeGroupHelper.GetUnitOfMeasureGroup( client.Guid );

            // When a vertical name is given, the library client with that name is looked up, and
            // the new client is tagged as referencing it.
            if( !string.IsNullOrEmpty( _vertName ) )
            {
                Client repClient = ( Client )GetClient( _vertName );
                SetClientAsLibraryReference( ref client, _vertName, _packageName, repClient.Guid );
            }

            // This binds to the Client overload, so SetupClientLibraryGuid runs and re-resolves
            // LibraryGuid from the "Verticals" identifier that may have just been set.
            Persist( client.Guid, client );

            // A first user is created only when all four strings are non-null; empty strings still
            // pass this check.
            if( _firstSUUsername != null && _firstSUFamilyName != null && _firstSUGivenName != null && _firstSUPassword != null )
            {
                SystemUser user = new SystemUser();
                user.RootPartyGuid = client.Guid;
                user.PartyGuid = client.Guid;
                user.GivenName = _firstSUUsername;
                user.FamilyName = _firstSUFamilyName;
                user.Username = _firstSUGivenName;
                user.Guid = Guid.NewGuid();
                user.Active = true;
                Persist( client.Guid, user );
                // Guid.Empty as the changer never equals the new user's Guid, so SetPassword
                // leaves MustChangePassword as it stands.
                this.SetPassword( client.Guid, user.Guid, _firstSUPassword, Guid.Empty );
            }

            Persist( client.Guid, unitOfMeasureListTypeGroup );
            return client;
        }

        /// <summary>
        /// Creates the support administrator for a client, taking its username and password from
        /// system info. The account is flagged as a SaaS manager account. A password is stored only
        /// when one is configured.
        /// </summary>
        public SystemUser PersistAdminUser( Guid _keysetGuid )
        {
            var sysMgr = new SystemManager( DBConfig );
            var system = sysMgr.GetSystem();

            string strUsername = sysMgr.GetSysInfoString( system.Guid, GuidConstants.SYS_INFO_SUPPORT_USER_NAME, null );
            string strPassword = sysMgr.GetSysInfoString( system.Guid, GuidConstants.SYS_INFO_SUPPORT_USER_PWD, null );

            SystemUser user = new SystemUser();
            user.RootPartyGuid = _keysetGuid;
            user.PartyGuid = _keysetGuid;
            user.GivenName = "Administrator";
            user.FamilyName = "Administrator";
            user.Username = strUsername;
            user.SaasManagerAccount = true;
            user.Guid = Guid.NewGuid();
            user.Active = true;
            Persist( _keysetGuid, user );

            if( !string.IsNullOrEmpty( strPassword ) )
                SetPassword( _keysetGuid, user.Guid, strPassword, GuidConstants.SERVER_USER_ID );

            return user;
        }

        /// <summary>
        /// Same shape as the admin user, but the given username fills the username, given-name and
        /// family-name fields alike, and the account is not a SaaS manager account.
        /// </summary>
        public SystemUser CreateNewUser( Guid _keysetGuid, string _username, string _password )
        {
            SystemUser user = new SystemUser();
            user.RootPartyGuid = _keysetGuid;
            user.PartyGuid = _keysetGuid;
            user.GivenName = _username;
            user.FamilyName = _username;
            user.Username = _username;
            user.Guid = Guid.NewGuid();
            user.Active = true;

            Persist( _keysetGuid, user );

            if( !string.IsNullOrEmpty( _password ) )
                SetPassword( _keysetGuid, user.Guid, _password, GuidConstants.SERVER_USER_ID );

            return user;
        }

        public BiomeDictionary<Party> GetChildParties( Guid _clientPartyGuid, ulong _lastRowVersion )
        {
            // The incremental form of GetChildParties: it passes the last row version seen, so
            // only rows selected by that version are returned.
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.Party, _clientPartyGuid, _lastRowVersion );
            BiomeDictionary<Party> parties = ServerObjectManager.GetDictionary<Party>( lst );

            return parties;
        }

        public void Persist( Guid _clientGuid, SystemUser _systemUser )
        {
            // Passes a null third argument, like the other user and client writes.
            this.m_SOM.Persist( _clientGuid, _systemUser, null );
        }

        public SystemUser GetSystemUser( Guid _clientGuid, Guid _systemUserGuid )
        {
            ServerObject serverObject = this.m_SOM.GetServerObject( BiomeObjectTypeID.SystemUser, _clientGuid, _systemUserGuid );

            return ServerObjectManager.GetObject<SystemUser>( serverObject );
        }

        public BiomeDictionary<SystemUser> GetSystemUsers( Guid _clientGuid, Guid _partyGuid )
        {
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.SystemUser, _clientGuid, _partyGuid );

            return ServerObjectManager.GetDictionary<SystemUser>( lst );
        }

        public BiomeDictionary<SystemUser> GetSystemUsersByClient( Guid _clientGuid )
        {
            // Returns every system user under the client, whatever party each belongs to.
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.SystemUser, _clientGuid );

            return ServerObjectManager.GetDictionary<SystemUser>( lst );
        }

        /// <summary>
        /// Loads the user first; if none is found, the overload below returns an empty dictionary.
        /// </summary>
        public BiomeDictionary<Setting> GetEffectiveSystemUserSettings( Guid _clientGuid, Guid _systemUserGuid )
        {
            SystemUser user = GetSystemUser( _clientGuid, _systemUserGuid );
            return GetEffectiveSystemUserSettings( _clientGuid, user );
        }

        /// <summary>
        /// Starts from the user's direct settings and appends the missing settings of each party up
        /// the chain, then those of the system, so nearer levels are merged first.
        /// </summary>
        public BiomeDictionary<Setting> GetEffectiveSystemUserSettings( Guid _clientGuid, SystemUser _user )
        {
            if( _user != null )
            {
                var settingDict = ( BiomeDictionary<Setting> )_user.DirectSettings;
                Party party;
                // A temporary Party seeds the loop so that its first pass looks up the user's own
                // party through ParentPartyGuid.
                Party localPar = new Party()
                {
                    ParentPartyGuid = _user.PartyGuid,
                    RootPartyGuid = _user.RootPartyGuid
                };

                do
                {
                    // When no Party row matches, for example when the user sits directly under the
                    // client, the client itself is used instead.
                    party = this.GetParty( _clientGuid, localPar.ParentPartyGuid.Value );

                    if( null == party )
                    {
                        party = this.GetClient( _clientGuid );
                    }

                    SettingHelper.AppendMissingSettings( settingDict, party.DirectSettings );
                    // The loop carries on while the current party has a non-null, non-empty
                    // parent. For example, a user in party P, whose parent is client C with no
                    // parent, visits P, then C, then stops.
                    localPar = party;
                }
                while( party.ParentPartyGuid != null && party.ParentPartyGuid != Guid.Empty );

                // System-level settings are appended last, after the whole party chain.
                var sysMgr = new SystemManager( this.m_SOM.DBConfig );
                var system = sysMgr.GetSystem();
                SettingHelper.AppendMissingSettings( settingDict, system.DirectSettings );

                return settingDict;
            }
            else
            {
                return new BiomeDictionary<Setting>();
            }
        }

        /// <summary>
        /// Resolves a client's settings from its own direct settings plus the system's; no party
        /// chain is walked. Returns an empty dictionary when the client is not found.
        /// </summary>
        public BiomeDictionary<Setting> GetEffectiveClientSettings( Guid _clientGuid )
        {
            var client = GetClient( _clientGuid );
            if( client != null )
            {
                var settingDict = ( BiomeDictionary<Setting> )client.DirectSettings;

                var sysMgr = new SystemManager( this.m_SOM.DBConfig );
                var system = sysMgr.GetSystem();
                SettingHelper.AppendMissingSettings( settingDict, system.DirectSettings );

                return settingDict;
            }
            else
            {
                return new BiomeDictionary<Setting>();
            }
        }

        public BiomeDictionary<SystemUser> GetSystemUsersByClient( Guid _clientGuid, ulong _lastRowVersion, int _maxRows )
        {
            // Paged incremental read: it passes both the last row version seen and a row limit.
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.SystemUser, _clientGuid, _lastRowVersion, _maxRows );

            return ServerObjectManager.GetDictionary<SystemUser>( lst );
        }

        public SystemUser GetSystemUser( Guid _clientGuid, string _strUsername )
        {
            // Matches by username within the client; the list overload of GetObject reduces the
            // matches to one user.
            var list = this.m_SOM.GetServerObjects( BiomeObjectTypeID.SystemUser, _clientGuid, _strUsername );
            return ServerObjectManager.GetObject<SystemUser>( list );
        }

        public void Persist( Guid _clientGuid, ListTypeGroup _listTypeGroup )
        {
            // Passes a null third argument, like the ListValue write.
            this.m_SOM.Persist( _clientGuid, _listTypeGroup, null );
        }

        public void Persist( Guid _clientGuid, ListType _listType )
        {
            // Uses the two-argument form of m_SOM.Persist, unlike the neighbouring list writes.
            this.m_SOM.Persist( _clientGuid, _listType );
        }

        public void Persist( Guid _clientGuid, ListValue _listValue )
        {
            this.m_SOM.Persist( _clientGuid, _listValue, null );
        }

        public ListValue GetListValue( Guid _clientGuid, Guid _listValueGuid )
        {
            ServerObject serverObject = this.m_SOM.GetServerObject( BiomeObjectTypeID.ListValue, _clientGuid, _listValueGuid );

            return ServerObjectManager.GetObject<ListValue>( serverObject );
        }

        public ListValue GetListValue( Guid _clientGuid, Guid _parentGuid, string _internalIdentifier )
        {
            // Finds a value by its internal identifier beneath a parent Guid.
            var item = m_SOM.GetServerObject( BiomeObjectTypeID.ListValue, _clientGuid, _parentGuid, _internalIdentifier );
            return ServerObjectManager.GetObject<ListValue>( item );
        }

        public BiomeDictionary<ListValue> GetListValues( Guid _clientGuid, Guid _listTypeGuid )
        {
            // Returns every value filed under the given list type.
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.ListValue, _clientGuid, _listTypeGuid );

            return ServerObjectManager.GetDictionary<ListValue>( lst );
        }

        public ListValue GetListValue( Guid _clientGuid, Guid _parentGuid, Guid _grandParentGuid, string _internalIdentifier )
        {
            // Also keys the lookup by a grandparent Guid, for values nested one level deeper.
            var item = m_SOM.GetServerObject( BiomeObjectTypeID.ListValue, _clientGuid, _parentGuid, _grandParentGuid, _internalIdentifier );
            return ServerObjectManager.GetObject<ListValue>( item );
        }

        public ListType GetListType( Guid _clientGuid, Guid _listTypeGuid )
        {
            ServerObject serverObject = this.m_SOM.GetServerObject( BiomeObjectTypeID.ListType, _clientGuid, _listTypeGuid );

            return ServerObjectManager.GetObject<ListType>( serverObject );
        }

        public ListType GetListType( Guid _clientGuid, string _listTypeName )
        {
            ServerObject serverObject = this.m_SOM.GetServerObject( BiomeObjectTypeID.ListType, _clientGuid, _listTypeName );

            return ServerObjectManager.GetObject<ListType>( serverObject );
        }

        public BiomeDictionary<ListType> GetListTypes( Guid _clientGuid )
        {
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.ListType, _clientGuid );

            return ServerObjectManager.GetDictionary<ListType>( lst );
        }

        public BiomeDictionary<ListType> GetListTypes( Guid _clientGuid, ulong _rowver )
        {
            // Passes 0 for the row-limit argument, as GetListTypeGroups does.
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.ListType, _clientGuid, _rowver, 0 );

            return ServerObjectManager.GetDictionary<ListType>( lst );
        }

        public bool ValidateSystemUserPassword( Guid _clientGuid, Guid _systemUserGuid, string _password )
        {
            // An empty password is rejected before any database read.
            if( !string.IsNullOrEmpty( _password ) )
            {
                ServerObject serverObject = this.m_SOM.GetServerObject( BiomeObjectTypeID.SystemUser, _clientGuid, _systemUserGuid );
                SystemUser systemUser = ServerObjectManager.GetObject<SystemUser>( serverObject );
                return ValidateSystemUserPassword( _clientGuid, systemUser, _password );
            }
            return false;
        }

        /// <summary>
        /// Succeeds only when a password is given, the user exists and is active, and the SHA-1
        /// hash of the input equals the stored hash. Any other case returns false, including a null
        /// user.
        /// </summary>
        public bool ValidateSystemUserPassword( Guid _clientGuid, SystemUser _systemUser, string _password )
        {
            if( !string.IsNullOrEmpty( _password ) && _systemUser != null )
            {
                if( _systemUser.Active )
                {
                    // SetPassword adds a new record on every change, so a user can have several
                    // records; only the one GetLast picks is compared.
                    List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.SystemUserPassword, _clientGuid, _systemUser.Guid );
                    ServerObject serverObject = ServerObjectManager.GetLast( lst );
                    SystemUserPassword systemUserPassword = ServerObjectManager.GetObject<SystemUserPassword>( serverObject );

                    if( systemUserPassword != null )
                    {
                        string hash = SHA1Hash.GetSHA1Hash( _password );

                        // An exact string comparison of the two hashes.
                        if( hash == systemUserPassword.Password )
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Always adds a new password record rather than updating an earlier one. When an
        /// administrator resets the password, the changer differs from the user, so the
        /// MustChangePassword flag stays set.
        /// </summary>
        public void SetPassword( Guid _clientGuid, Guid _systemUserGuid, string _password, Guid _changedBySystemUserGuid )
        {
            SystemUser systemUser = GetSystemUser( _clientGuid, _systemUserGuid );
            if( systemUser != null && _changedBySystemUserGuid == _systemUserGuid )         // First time login is stamped via changecredentials with the same guid
            {
                systemUser.MustChangePassword = false;
                systemUser.LastModifiedBySystemUserGuid = _changedBySystemUserGuid;
                systemUser.LastModifiedDateTime = DateTime.UtcNow;

                this.m_SOM.Persist( _clientGuid, systemUser, null );
            }

            // The created and modified stamps carry the same changer and the current UTC time;
            // only the hash of the password is stored.
            SystemUserPassword systemUserPassword = new SystemUserPassword()
            {
                CreatedBySystemUserGuid = _changedBySystemUserGuid,
                CreatedDateTime = DateTime.UtcNow,
                LastModifiedBySystemUserGuid = _changedBySystemUserGuid,
                LastModifiedDateTime = DateTime.UtcNow,
                Password = SHA1Hash.GetSHA1Hash( _password ),
                SystemUserGuid = _systemUserGuid
            };

            this.m_SOM.Persist( _clientGuid, systemUserPassword );
        }

        /// <summary>
        /// Returns InvalidPassword for an empty password or for reuse of the current password, and
        /// Allow when no constraint value is set. Otherwise the decision is left to
        /// PasswordChangeHelper. It throws when the PASSWORD_CONSTRAINT setting type, or an
        /// instance of it, cannot be found.
        /// </summary>
        public PasswordResult VerifyPasswordChange( string _password, Guid _clientGuid, Guid _userGuid )
        {
            PasswordResult result = PasswordResult.Allow;

            if( string.IsNullOrEmpty( _password ) )
            {
                result = PasswordResult.InvalidPassword;
            }
            else
            {
                var user = GetSystemUser( _clientGuid, _userGuid );
                BiomeDictionary<Setting> settings = null;

                // An unknown user falls back to the client's effective settings, so a constraint
                // set at client or system level still applies.
                if( null == user )
                {
                    settings = GetEffectiveClientSettings( _clientGuid );
                }
                else
                {
                    settings = GetEffectiveSystemUserSettings( _clientGuid, _userGuid );
                }

                // Indexes the settings by their SettingTypeGuid, so the constraint can be found by
                // its type's Guid.
                settings.SetAlternativeKeyIndex( "SettingTypeGuid", false );

                var sysMgr = new SystemManager( base.DBConfig );
                var systemGuid = sysMgr.GetSystem().Guid;
                // The setting type is looked up by name under the system Guid, not the client
                // Guid.
                var sysSetTypes = m_SOM.GetServerObjects( BiomeObjectTypeID.SettingType, systemGuid, "PASSWORD_CONSTRAINT" );
                if( null == sysSetTypes || sysSetTypes.Count == 0 )
                    throw new Exception( "Failed to load PASSWORD_CONSTRAINT setting type from the server." );

                // Only the first matching setting type is used.
                var passwordSettingTypeGuid = sysSetTypes[ 0 ].Guid;

                if( !settings.ContainsAlternativeKey( passwordSettingTypeGuid ) )
                    throw new Exception( "Failed to load PASSWORD_CONSTRAINT setting instance from the server." );

                var setting = settings.GetByAlternativeKey( passwordSettingTypeGuid );
                // Only the first active value of the setting is read as the constraint.
                var passConstraintVal = setting.SettingValues.GetFirstActiveValue().Value;

                if( null == passConstraintVal || passConstraintVal.ToString() == "" )
                {
                    result = PasswordResult.Allow;
                }
                else
                {
                    // user may be null here, and ValidateSystemUserPassword then returns false, so
                    // the constraint check still runs. A password equal to the current one is
                    // refused.
                    if( this.ValidateSystemUserPassword( _clientGuid, user, _password ) )
                        result = PasswordResult.InvalidPassword;
                    else
                        result = PasswordChangeHelper.IsPasswordStringValid( passConstraintVal, _password, false );
                }
            }

            return result;
        }

        public SystemUser ValidateUser( string _clientName, string _userName, string _password )
        {
            // Returns the user only when the client name, the username and the password all match.
            // Unlike TryValidateUser, it does not check whether the client is active.
            Party party = GetClient( _clientName );
            if( party != null )
            {
                SystemUser systemUser = GetSystemUser( party.Guid, _userName );
                if( systemUser != null )
                {
                    if( ValidateSystemUserPassword( party.Guid, systemUser.Guid, _password ) )
                    {
                        return systemUser;
                    }
                }
            }

            return null;
        }

        public bool TryValidateUser( string _clientName, string _userName, string _password, out SystemUser _user )
        {
            _user = null;
            Party party = GetClient( _clientName );
            // An inactive client fails validation even when the credentials are right.
            if( party != null && party.Active )
            {
                // The out parameter keeps the found user even when the password check then fails
                // and false is returned.
                _user = GetSystemUser( party.Guid, _userName );
                if( _user != null )
                {
                    if( ValidateSystemUserPassword( party.Guid, _user.Guid, _password ) )
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public BiomeDictionary<ListTypeGroup> GetListTypeGroups( Guid _clientGuid )
        {
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.ListTypeGroup, _clientGuid );
            BiomeDictionary<ListTypeGroup> listTypeGroups = ServerObjectManager.GetDictionary<ListTypeGroup>( lst );

            return listTypeGroups;
        }

        public ListTypeGroup GetListTypeGroup( Guid _clientGuid, Guid _listTypeGroupGuid )
        {
            ServerObject serverObject = this.m_SOM.GetServerObject( BiomeObjectTypeID.ListTypeGroup, _clientGuid, _listTypeGroupGuid );

            return ServerObjectManager.GetObject<ListTypeGroup>( serverObject );
        }

        public ListTypeGroup GetListTypeGroup( Guid _clientGuid, string _listTypeGroupName )
        {
            ServerObject serverObject = this.m_SOM.GetServerObject( BiomeObjectTypeID.ListTypeGroup, _clientGuid, _listTypeGroupName );

            return ServerObjectManager.GetObject<ListTypeGroup>( serverObject );
        }

        public BiomeDictionary<ListTypeGroup> GetListTypeGroups( Guid _clientGuid, ulong _lastRowVer )
        {
            // Passes 0 for the row-limit argument, as GetListTypes does.
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.ListTypeGroup, _clientGuid, _lastRowVer, 0 );
            BiomeDictionary<ListTypeGroup> listTypeGroups = ServerObjectManager.GetDictionary<ListTypeGroup>( lst );

            return listTypeGroups;
        }

        public BiomeDictionary<Setting> GetSystemUserSettings( Guid _clientGuid, Guid _systemUserGuid )
        {
            // Reads only the settings stored directly on the user, with no inheritance from
            // parties or the system.
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.SystemUserSetting, _clientGuid, _systemUserGuid );

            return ServerObjectManager.GetDictionary<Setting>( lst );
        }

        public BiomeDictionary<Setting> GetPartySettings( Guid _clientGuid, Guid _partyGuid )
        {
            List<ServerObject> lst = this.m_SOM.GetServerObjects( BiomeObjectTypeID.PartySetting, _clientGuid, _partyGuid );

            return ServerObjectManager.GetDictionary<Setting>( lst );
        }

        public void PersistUserSetting( Guid _clientGuid, Guid _systemUserGuid, Setting _setting )
        {
            // The owning object's Guid and type are passed with the setting, so it is filed under
            // that system user.
            this.m_SOM.Persist( _clientGuid, _systemUserGuid, BiomeObjectTypeID.SystemUser, _setting );
        }

        public void PersistPartySetting( Guid _clientGuid, Guid _partyGuid, Setting _setting )
        {
            // Same write as PersistUserSetting, but filed under a party.
            this.m_SOM.Persist( _clientGuid, _partyGuid, BiomeObjectTypeID.Party, _setting );
        }

        /// <summary>
        /// Marks a client as referencing a library client. It writes the "Verticals" and "Packages"
        /// identifiers, defaulting the package to "default". It also sets ParentObjectGuid to the
        /// app-store marker constant and records the library's Guid.
        /// </summary>
        public static void SetClientAsLibraryReference( ref Client _client, string _vertTag, string _packageTag, Guid _libraryClientGuid )
        {
            if( string.IsNullOrEmpty( _packageTag ) )
                _packageTag = "default";

            _client.Identifiers[ "Verticals" ] = _vertTag;
            _client.Identifiers[ "Packages" ] = _packageTag;
            _client.ParentObjectGuid = GuidConstants.APP_STORE_ENT_INDICATOR;
            _client.LibraryGuid = _libraryClientGuid;
        }

        #region AVL Stuff
        public string GetCachePassword(Guid _clientGuid, Guid _partyGuid)
        {
            // The party Guid passed in is replaced with the client Guid, so the cache password is
            // read and created per client.
            _partyGuid = _clientGuid;
            var list = this.m_SOM.GetServerObjects(BiomeObjectTypeID.PartyPassword, _clientGuid, _partyGuid);
            PartyPassword result = null;

            // A failure to convert the stored record is logged and treated as if no record
            // existed.
            try
            {
                result = ServerObjectManager.GetObject<PartyPassword>(list);
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }            

            // When no password is stored, a random 35-character one is generated, persisted with
            // Guid.Empty as modifier, and returned, so later calls read the same value.
            if (result == null)
            {
                var randPassword = RandomString.getRandomString(35);
                SetCachePassword(_clientGuid, _partyGuid, randPassword, Guid.Empty);

                return randPassword;
            }

            return result.Password;
        }

        /// <summary>
        /// Returns the cache password only for a requesting user who exists and belongs to this
        /// client; otherwise it returns null.
        /// </summary>
        public string GetCachePassword(Guid _clientGuid, Guid _partyGuid, Guid _requestingSystemUserGuid)
        {
            var sysUser = this.GetSystemUser(_clientGuid, _requestingSystemUserGuid);

            if (sysUser != null)
            {
                if (sysUser.RootPartyGuid == _clientGuid)
                {
                    return GetCachePassword(_clientGuid, _partyGuid);
                }
            }

            return null;
        }

        /// <summary>
        /// Persists a new PartyPassword record stamped with the current UTC time; GetCachePassword
        /// reads the stored record back.
        /// </summary>
        public void SetCachePassword(Guid _clientGuid, Guid _partyGuid, string _cachePassword, Guid _systemUserGuid)
        {
            PartyPassword partyPassword = new PartyPassword()
            {
                PartyGuid = _partyGuid,
                Password = _cachePassword,
                LastModifiedBySystemUserGuid = _systemUserGuid,
                LastModifiedDateTime = DateTime.UtcNow
            };

            this.m_SOM.Persist(_clientGuid, partyPassword);
        }
        #endregion AVL Stuff

        #region Custom Client User Settings

        /// <summary>
        /// Rebuilds the new user version's settings from two sources. It first keeps the existing
        /// user's settings of system-user or client context, then adds the new version's settings
        /// of known types that are not yet present. Settings of unknown types are dropped. For
        /// example, if the existing user has a user-context setting S1, and the new version has its
        /// own S1 and a party-context S2, the result holds the existing S1 and the new S2.
        /// </summary>
        public void MergeSettings( SystemUser _existing, SystemUser _new )
        {
            var sysMgr = new SystemManager( base.DBConfig );
            var system = sysMgr.GetSystem();

            var settingTypeDict = sysMgr.GetSettingTypes( system.Guid );
            var existSettingDict = _existing.DirectSettings;
            var mergedSettings = new BiomeDictionary<Setting>();
            // Indexing by SettingTypeGuid lets the ContainsAlternativeKey checks keep one setting
            // per type.
            mergedSettings.SetAlternativeKeyIndex( "SettingTypeGuid", false );

            // Keep the existing user's USER and CLIENT context settings
            foreach( var exSet in existSettingDict.Values )
            {
                // A setting whose type is not defined at system level is skipped.
                if( settingTypeDict.ContainsKey( exSet.SettingTypeGuid ) )
                {
                    var setType = settingTypeDict[ exSet.SettingTypeGuid ];
                    if( setType.SettingContext == SettingContext.SettingContextSystemUser ||
                        setType.SettingContext == SettingContext.SettingContextClient )
                    {
                        if( !mergedSettings.ContainsAlternativeKey( setType.Guid ) )
                        {
                            mergedSettings.Add( exSet );
                        }
                    }
                }
            }

            // Add the new user's settings of known types that are not already present
            foreach( var setting in _new.DirectSettings.Values )
            {
                if( settingTypeDict.ContainsKey( setting.SettingTypeGuid ) )
                {
                    var settingType = settingTypeDict[ setting.SettingTypeGuid ];
                    if( !mergedSettings.ContainsAlternativeKey( settingType.Guid ) )
                    {
                        mergedSettings.Add( setting );
                    }
                }
            }

            // Replaces the new version's settings wholesale.
            _new.DirectSettings = mergedSettings;
        }
        #endregion

        /// <summary>
        /// Approves or rejects an edit to a user by the changer identified by the third argument.
        /// An inactive changer is always refused. When the usernames match, the edit counts as a
        /// self-edit and needs matching Guids as well. Otherwise, any edit of another user is
        /// allowed, with its SaaS flag limited.
        /// </summary>
        public bool ValidateSystemUserChange( SystemUser _newVersion, Guid _clientGuid, Guid _changedBySystemUserGuid )
        {
            SystemUser systemUserChangedBy = GetSystemUser( _clientGuid, _changedBySystemUserGuid );

            if( systemUserChangedBy.Active )
            {
                // A self-edit is recognised by username, then confirmed by Guid; a matching
                // username with a different Guid returns false.
                if( _newVersion.Username == systemUserChangedBy.Username )
                {
                    if( _newVersion.Guid == systemUserChangedBy.Guid )
                    {
                        // A user cannot deactivate themselves; Active is forced back to true.
                        if( !_newVersion.Active )
                        {
                            _newVersion.Active = true;
                        }

                        // The SaaS manager flag survives only when both the new version and the
                        // changer already carry it, so a user cannot grant it to themselves.
                        if( !_newVersion.SaasManagerAccount || !systemUserChangedBy.SaasManagerAccount )
                        {
                            _newVersion.SaasManagerAccount = false;
                        }

                        // The changer's stored system-user and client-context settings override
                        // the values the user submitted.
                        MergeSettings( systemUserChangedBy, _newVersion );

                        return true;
                    }
                    return false;
                }
                else
                {
                    // For an edit of another user, the stored copy of the target decides whether
                    // the SaaS flag may be kept.
                    SystemUser existingSystemUserCheck = GetSystemUser( _clientGuid, _newVersion.Guid );

                    if( existingSystemUserCheck != null )
                    {
                        if( !_newVersion.SaasManagerAccount || !existingSystemUserCheck.SaasManagerAccount )
                        {
                            _newVersion.SaasManagerAccount = false;
                        }
                    }
                    else
                    {
                        // A user not yet stored never receives the SaaS manager flag through this
                        // path.
                        _newVersion.SaasManagerAccount = false;
                    }

                    return true;
                }
            }

            return false;
        }
    }
}
