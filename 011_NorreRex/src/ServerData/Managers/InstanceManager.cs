/*
 * Reads and writes items, inspections and forms scoped to a single client GUID through a
 * ServerObjectManager. Every read fetches raw server objects for that client and passes each one
 * through Validated before converting it to a typed object. Objects rejected by the optional
 * AssetToEnterpriseValidator are dropped from lists or returned as null. The two-argument
 * constructor turns validation off, while the four-argument one builds the validator from the
 * party and system-user GUIDs. Writes stamp the client GUID onto items and inspections before
 * handing them to the server-object manager.
 */
using System;
using System.Collections.Generic;
using NorreRex.Objects;
using NorreRex.ServerData.Objects;
using NorreRex.ServerData.Validator;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;
using NorreRex.Database.Configuration;

namespace NorreRex.ServerData.Managers
{
    public class InstanceManager
    {
        /// <summary>
        /// Passed as the row limit by the row-version overloads that take no limit from the caller.
        /// </summary>
        const int ALL_ROWS = -1;
        readonly ServerObjectManager m_SOM;
        readonly AssetToEnterpriseValidator m_Validator;
        readonly Guid m_ClientGuid;

        public InstanceManager( DatabaseConfig _databaseConfig, Guid _clientGuid ) : this( _databaseConfig, _clientGuid, Guid.Empty, Guid.Empty, false )
        {
        }

        public InstanceManager( DatabaseConfig _databaseConfig, Guid _clientGuid, Guid _partyGuid, Guid _systemUserGuid ) : this( _databaseConfig, _clientGuid, _partyGuid, _systemUserGuid, true )
        {
        }

        public InstanceManager( DatabaseConfig _databaseConfig, Guid _clientGuid, Guid _partyGuid, Guid _systemUserGuid, bool _useA2EValidator )
        {
            m_SOM = new ServerObjectManager( _databaseConfig, true );
            m_ClientGuid = _clientGuid;
            // Without a validator, Validated accepts every object, so all of the client's records
            // are visible.
            if( _useA2EValidator )
            {
                m_Validator = new AssetToEnterpriseValidator( m_SOM, m_ClientGuid, _partyGuid, _systemUserGuid );
            }
            else
            {
                m_Validator = null;
            }
        }

        /// <summary>
        /// Objects that fail validation are left out of the dictionary; an empty input gives an
        /// empty dictionary.
        /// </summary>
        BiomeDictionary<T> ProcessObjects<T>( List<ServerObject> _serverObjects ) where T : AbstractObject
        {
            BiomeDictionary<T> result = new BiomeDictionary<T>();

            foreach( ServerObject so in _serverObjects )
            {
                if( Validated( so ) )
                {
                    T obj = ServerObjectManager.GetObject<T>( so );
                    result.Add( obj );
                }
            }
            return result;
        }

        T ProcessObject<T>( ServerObject _serverObject ) where T : AbstractObject
        {
            if( Validated( _serverObject ) )
            {
                T obj = ServerObjectManager.GetObject<T>( _serverObject );

                return obj;
            }
            return null;
        }

        bool Validated( ServerObject _so )
        {
            if( m_Validator == null )
            {
                return true;
            }

            return m_Validator.IsObjectAllowed( _so );
        }

        public IDocument GetDocument( Guid _documentGuid )
        {
            // Types are tried in the order item, form, inspection, and the first non-null match is
            // returned. A record hidden by validation counts as not found, so the next type is
            // tried.
            IDocument document = GetItem( _documentGuid );
            if( document == null )
            {
                document = GetForm( _documentGuid );
            }
            if( document == null )
            {
                document = GetInspection( _documentGuid );
            }
            return document;
        }

        public ServerObject GetDocumentServerObject( Guid _documentGuid )
        {
            // Tries item, then inspection, then form, which differs from the order in GetDocument.
            // Validation runs only on the first object found, so a hit that fails it returns null
            // without trying the other types.
            ServerObject handle = m_SOM.GetServerObject( BiomeObjectTypeID.Item, m_ClientGuid, _documentGuid );
            if( handle == null )
                handle = m_SOM.GetServerObject( BiomeObjectTypeID.Inspection, m_ClientGuid, _documentGuid );
            if( handle == null )
                handle = m_SOM.GetServerObject( BiomeObjectTypeID.Form, m_ClientGuid, _documentGuid );

            if( handle != null )
            {
                if( Validated( handle ) )
                {
                    return handle;
                }
            }
            return null;
        }

        public Item GetItem( Guid _itemGuid )
        {
            ServerObject so = m_SOM.GetServerObject( BiomeObjectTypeID.Item, m_ClientGuid, _itemGuid );
            if( so != null )
            {
                if( Validated( so ) )
                {
                    // The untyped result is cast with as, so a stored object that does not convert
                    // to an Item yields null rather than an exception.
                    AbstractObject abstractObject = ServerObjectManager.GetObject( so );
                    return abstractObject as Item;
                }
            }
            return null;
        }

        public BiomeDictionary<Item> GetItems( string _identifier )
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects( BiomeObjectTypeID.Item, m_ClientGuid, _identifier );
            return ProcessObjects<Item>( serverObjects );
        }

        public BiomeDictionary<Item> GetItems( string _identifier, ulong _rowVersion )
        {
            // This overload passes ALL_ROWS, so the row count is not capped by this class.
            List<ServerObject> serverObjects = m_SOM.GetServerObjects( BiomeObjectTypeID.Item, m_ClientGuid, _identifier, _rowVersion, ALL_ROWS );
            return ProcessObjects<Item>( serverObjects );
        }
        public BiomeDictionary<Item> GetItems( Guid _itemTypeGuid )
        {
            // The type GUID is converted to its string form and looked up as an identifier through
            // the string overload.
            return GetItems( _itemTypeGuid.ToString() );
        }

        public BiomeDictionary<Item> GetItems( Guid _itemTypeGuid, ulong _rowVersion )
        {
            return GetItems( _itemTypeGuid.ToString(), _rowVersion );
        }

        public BiomeDictionary<Item> GetItems()
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects( BiomeObjectTypeID.Item, m_ClientGuid );
            return ProcessObjects<Item>( serverObjects );
        }


        public BiomeDictionary<Item> GetItems( ulong _rowVersion, int _maxRows )
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects( BiomeObjectTypeID.Item, m_ClientGuid, _rowVersion, _maxRows );
            return ProcessObjects<Item>( serverObjects );
        }

        public BiomeDictionary<Inspection> GetInspections()
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects( BiomeObjectTypeID.Inspection, m_ClientGuid );
            return ProcessObjects<Inspection>( serverObjects );
        }

        public Inspection GetInspection( Guid _inspectionGuid )
        {
            ServerObject so = m_SOM.GetServerObject( BiomeObjectTypeID.Inspection, m_ClientGuid, _inspectionGuid );
            if( so != null )
            {
                return ProcessObject<Inspection>( so );
            }
            return null;
        }

        public Form GetForm( Guid _formGuid )
        {
            ServerObject so = m_SOM.GetServerObject( BiomeObjectTypeID.Form, m_ClientGuid, _formGuid );
            if( so != null )
            {
                return ProcessObject<Form>( so );
            }
            return null;
        }

        public BiomeDictionary<Inspection> GetInspections( ulong _rowVersion, int _maxRows )
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects( BiomeObjectTypeID.Inspection, m_ClientGuid, _rowVersion, _maxRows );
            return ProcessObjects<Inspection>( serverObjects );
        }

        public BiomeDictionary<Inspection> GetInspections( Guid _itemGuid )
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects( BiomeObjectTypeID.Inspection, m_ClientGuid, _itemGuid );
            return ProcessObjects<Inspection>( serverObjects );
        }

        public BiomeDictionary<Inspection> GetInspections( ulong _rowVersion )
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects( BiomeObjectTypeID.Inspection, m_ClientGuid, _rowVersion, ALL_ROWS );
            return ProcessObjects<Inspection>( serverObjects );
        }

        public BiomeDictionary<Form> GetForms()
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects( BiomeObjectTypeID.Form, m_ClientGuid );
            return ProcessObjects<Form>( serverObjects );
        }

        public BiomeDictionary<Form> GetForms( ulong _rowVersion, int _maxRows )
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects( BiomeObjectTypeID.Form, m_ClientGuid, _rowVersion, _maxRows );
            return ProcessObjects<Form>( serverObjects );
        }

        public BiomeDictionary<Form> GetForms( Guid _inspectionGuid )
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects( BiomeObjectTypeID.Form, m_ClientGuid, _inspectionGuid );
            return ProcessObjects<Form>( serverObjects );
        }

        public BiomeDictionary<Form> GetForms( ulong _rowVersion )
        {
            List<ServerObject> serverObjects = m_SOM.GetServerObjects( BiomeObjectTypeID.Form, m_ClientGuid, _rowVersion, ALL_ROWS );
            return ProcessObjects<Form>( serverObjects );
        }

        public List<Guid> GetDocLineage( Guid _docGuid )
        {
            // Lineage is requested with a null first argument plus the client and document GUIDs.
            // The returned GUIDs are not passed through validation.
            return m_SOM.GetLineage( null, m_ClientGuid, _docGuid );
        }

        public void Persist( Item _item )
        {
            // Items get both the root party and the party set to the client GUID, overwriting any
            // values the caller set.
            _item.RootPartyGuid = m_ClientGuid;
            _item.PartyGuid = m_ClientGuid;
            m_SOM.Persist( m_ClientGuid, _item );
        }

        public void Persist( Inspection _inspection )
        {
            // Inspections get only the party GUID stamped, and forms below are persisted with no
            // fields changed.
            _inspection.PartyGuid = m_ClientGuid;
            m_SOM.Persist( m_ClientGuid, _inspection );
        }

        public void Persist( Form _form )
        {
            m_SOM.Persist( m_ClientGuid, _form );
        }
    }
}
