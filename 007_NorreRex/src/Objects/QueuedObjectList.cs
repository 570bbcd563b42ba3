/*
 * A List<T> of queue-serializable items that serializes itself as one queued object, storing its
 * whole contents under the single key held in LISTCONSTANT and reading them back from that key.
 */
using System.Collections.Generic;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
	public class QueuedObjectList<T> : List<T>, IQueueSerializable where T : IQueueSerializable
	{
		const string LISTCONSTANT = "LIST";
		#region IQueueSerializable implementation

		public NorreRex.Objects.QueuedObject GetQueuedObject ()
		{
			NorreRex.Objects.QueuedObject _queuedObject = new NorreRex.Objects.QueuedObject();

			_queuedObject.SetTypeName(this.GetType());

			_queuedObject.AddList<T>(LISTCONSTANT, this);

			return _queuedObject;
		}

		public void LoadFromQueuedObject (NorreRex.Objects.QueuedObject _queuedObject)
		{
			// Appends to any items already in the list rather than replacing them.
			this.AddRange(_queuedObject.GetList<T>(LISTCONSTANT));
		}
		#endregion
	}
}
