using System;
using System.Data;

using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;

namespace NorreRex.ServerSession.DAOs
{
	/// <summary>
	/// Read-only mapping of remote device rows; persisting throws, and both Get overloads return
	/// null rather than querying.
	/// </summary>
	internal class RemoteDeviceDAO : AbstractPluggableDAO<RemoteDevice>
    {
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="_connectionManager"></param>
		/// <param name="_dbConfig"></param>
		public RemoteDeviceDAO(AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig)
            : base(_connectionManager, _dbConfig, "Biome", true)
        {}

        #region Data goodness

		#region Populate
		/// <summary>
		/// Populates the object from a row
		/// </summary>
		/// <param name="_dr"></param>
		/// <returns></returns>
		public override RemoteDevice Populate(DataRow _dr)
        {
			// Populate reads four columns by name; a query feeding it must return RemoteDeviceID,
			// Guid, DeviceID and PartyGuid.
			RemoteDevice remoteDevice = GetNewItem();
			remoteDevice.ID = StaticRowHandler.GetInteger(_dr, "RemoteDeviceID");
			// Guid and PartyGuid are read as strings and converted, so the columns hold their text
			// form.
			remoteDevice.Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
			remoteDevice.DeviceID = StaticRowHandler.GetString(_dr, "DeviceID");
			remoteDevice.PartyGuid = StaticRowHandler.GetStringAsGuid(_dr, "PartyGuid");

            return remoteDevice;
        }
        #endregion

		#region Persists
		/// <summary>
		/// Persisting is not supported
		/// </summary>
		/// <param name="transaction"></param>
		/// <param name="entity"></param>
		/// <returns></returns>
		public override int Persist(IDbTransaction _transaction, RemoteDevice _entity)
        {
			// Devices are never written through this DAO.
			throw new NotSupportedException();
        }
        #endregion

		#region Selects
		/// <summary>
		/// Retrieval by id is not supported; always returns null
		/// </summary>
		/// <param name="_id"></param>
		/// <returns></returns>
		public override RemoteDevice Get(int _id)
        {
			// Returns null rather than throwing, unlike the transaction overload in
			// RemoteSessionDAO, so callers must check for null.
			return null;
        }
        #endregion
        #endregion

        #region Database structure queries
        #region Create indexes
        public override void CreateIndexes()
        {
        }
        #endregion

        #region Drop indexes
        public override void DropIndexes()
        {
        }
        #endregion
		#endregion

		#region Implementation

		public override RemoteDevice Get(IDbTransaction _transaction, int _id)
		{
			// Same as Get(int): null, no query.
			return null;
		}

		public override RemoteDevice GetNewItem()
		{
			return new RemoteDevice();
		}

		#endregion
	}
}
