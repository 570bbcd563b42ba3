/*
 * Selects objects of one BiomeObjectTypeID, optionally only those newer than a row version or only
 * those in a list of guids. It round-trips that selection through a QueuedObject.
 */
using System;
using System.Collections.Generic;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
	[Serializable]
	public class RequestFilter : IQueueSerializable
	{
		public RequestFilter()
		{
		}

		public RequestFilter(BiomeObjectTypeID _objectTypeID)
		{
			this.ObjectTypeID = _objectTypeID;
		}

		public RequestFilter(BiomeObjectTypeID _objectTypeID, UInt64 _lastRowVersion)
		{
			this.ObjectTypeID = _objectTypeID;
			this.LastRowVersion = _lastRowVersion;
		}

		public RequestFilter(BiomeObjectTypeID _objectTypeID, List<Guid> _objectGuids)
		{
			this.ObjectTypeID = _objectTypeID;
			this.ObjectGuids = _objectGuids;
			// Only this constructor sets BatchGuidRequest. GetQueuedObject does not write it, so a
			// loaded filter leaves it false.
			this.BatchGuidRequest = true;
		}

		public BiomeObjectTypeID ObjectTypeID  { get; set; }
		public UInt64 LastRowVersion { get; set; }
		public List<Guid> ObjectGuids { get; set; }
		public bool BatchGuidRequest { get; set; }
		public Boolean Skip {get;set;}

		#region IQueueSerializable Members

		public QueuedObject GetQueuedObject()
		{
			QueuedObject _queuedObject = new QueuedObject();

			_queuedObject.SetTypeName(this.GetType());

			_queuedObject.Add("ObjectTypeID", this.ObjectTypeID);
			_queuedObject.Add("LastRowVersion", this.LastRowVersion);
			_queuedObject.Add("Skip", this.Skip);
			_queuedObject.AddList("ObjectGuids", this.ObjectGuids);
			return _queuedObject;
		}

		public void LoadFromQueuedObject(QueuedObject _queuedObject)
		{
			this.ObjectTypeID = _queuedObject.GetEnum<NorreRex.Objects.Constants.BiomeObjectTypeID>("ObjectTypeID");
			// This is an unboxing cast: the stored value must be a boxed UInt64, or it throws
			// InvalidCastException.
			this.LastRowVersion = (UInt64)_queuedObject.GetObject("LastRowVersion");
			this.Skip = _queuedObject.GetBool("Skip");
			// Without an ObjectGuids entry the list stays as it was, which is null for a
			// default-constructed filter.
			if (_queuedObject.ContainsKey("ObjectGuids"))
			{
				this.ObjectGuids = _queuedObject.GetList<Guid>("ObjectGuids");
			}
		}

		#endregion
	}
}
