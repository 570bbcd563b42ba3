/*
 * Stores and reads system user position records for a client through a ServerObjectManager created
 * in the constructor. Persist gives a position a Guid if it lacks one, then passes it on. The
 * three getters query server objects by the SystemUserPosition type id and turn the results into
 * typed objects with ServerObjectManager's static GetObject and GetDictionary helpers.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using _meDatabaseConfigParent_ = NorreRex.Database.Configuration;
using _meObjectsConstants_ = NorreRex.Objects.Constants;
using _meObjectsParentClass_ = NorreRex.Objects;
using _meServerDataObjects_ = NorreRex.ServerData.Objects;

#endregion

namespace NorreRex.ServerData.Managers
{
	public class PositionManager : _meObjectsParentClass_.AbstractManager
	{
		#region Class Declarations

		private readonly ServerObjectManager m_SOM;

		#endregion

		public PositionManager( _meDatabaseConfigParent_.DatabaseConfig _databaseConfig ) : base( _databaseConfig )
		{
			m_SOM = new ServerObjectManager( _databaseConfig, true );
		}

		public void Persist( Guid _clientGuid, _meObjectsParentClass_.SystemUserPosition _systemUserPosition )
		{
			// A position with an empty Guid gets a new random one before it is persisted. This
			// changes the caller's object in place, and a position that already has a Guid keeps
			// it.
			if ( _systemUserPosition.Guid == Guid.Empty )
			{
				_systemUserPosition.Guid = Guid.NewGuid();
			}

			m_SOM.Persist( _clientGuid, _systemUserPosition );
		}

		/// <summary>
		/// The query is filtered by client, system user and the start and end dates.
		/// </summary>
		public _meObjectsParentClass_.BiomeDictionary<_meObjectsParentClass_.SystemUserPosition> GetSystemUserPositions( Guid _clientGuid, Guid _systemUserGuid, DateTime _startDateTime, DateTime _endDateTime )
		{
			List<_meServerDataObjects_.ServerObject> retVal = m_SOM.GetServerObjects( _meObjectsConstants_.BiomeObjectTypeID.SystemUserPosition, _clientGuid, _systemUserGuid, _startDateTime, _endDateTime );

			return ServerObjectManager.GetDictionary<_meObjectsParentClass_.SystemUserPosition>( retVal );
		}

		public _meObjectsParentClass_.SystemUserPosition GetSystemUserPosition( Guid _clientGuid, Guid _systemUserPositionGuid )
		{
			_meServerDataObjects_.ServerObject retVal = m_SOM.GetServerObject( _meObjectsConstants_.BiomeObjectTypeID.SystemUserPosition, _clientGuid, _systemUserPositionGuid );

			return ( ServerObjectManager.GetObject<_meObjectsParentClass_.SystemUserPosition>( retVal ) );
		}

		public _meObjectsParentClass_.BiomeDictionary<_meObjectsParentClass_.SystemUserPosition> GetSystemUserPositionByClient( Guid _clientGuid )
		{
			// Only the client Guid is passed, so no user or date filter is applied here.
			List<_meServerDataObjects_.ServerObject> retVal = m_SOM.GetServerObjects( _meObjectsConstants_.BiomeObjectTypeID.SystemUserPosition, _clientGuid );

			return ServerObjectManager.GetDictionary<_meObjectsParentClass_.SystemUserPosition>( retVal );
		}
	}
}
