/*
 * Column of a list object that carries a sort position and a BiomeType, and round-trips both
 * through a QueuedObject on top of whatever the named base class stores.
 */
using System;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
	/// <summary>
	/// Object representing a column on a list object.
	/// </summary>
    [Serializable]
	public class ListTypeColumn : AbstractNamedObject, ISequenceObject
	{
		public int SequenceNumber { get; set; }

		public BiomeType BiomeType { get; set; }

		/// <summary>
		/// Both keys written here must match the keys read back in LoadFromQueuedObject.
		/// </summary>
		public override QueuedObject GetQueuedObject()
		{
			QueuedObject returnValue = base.GetQueuedObject();
			returnValue.SetTypeName(GetType());

			returnValue.Add("SequenceNumber", SequenceNumber);
			returnValue.Add("BiomeType", BiomeType);

			return returnValue;
		}

		public override void LoadFromQueuedObject(QueuedObject _queuedObject)
		{
			base.LoadFromQueuedObject(_queuedObject);
			SequenceNumber = _queuedObject.GetInt("SequenceNumber");
			BiomeType = _queuedObject.GetObject<BiomeType>("BiomeType");
		}
	}
}
