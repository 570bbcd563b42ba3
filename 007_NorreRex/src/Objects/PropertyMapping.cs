using System;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
	public class PropertyMapping : AbstractObject
	{
		public Guid DestinationObjectTypeGuid { get; set; }
		public BiomeObjectTypeID DestinationObjectType { get; set; }
		public string Source { get; set; }
		public bool IsEquation { get; set; }
		public bool ClearOutExistingValue { get; set; }

		/// <summary>
		/// Meant for situations where you have a lot of PropertyMappings that you apply onto a destination, but you only
		/// want the destination to be overwritten with the value of Source if Source is not null, so that you don't have
		/// to create some many near-duplicate PropertyMappings depending on whether or not any of your Sources are null,
		/// and then wrap each one in a null check.
		/// </summary>
		public bool SetValueOnlyIfNotNull { get; set; }
	
		public bool DeepCopy { get; set; }
		
		public PropertyMapping()
		{
			DeepCopy = true;
		}

		public PropertyMapping(IBiomeObject _objectType)
		{
			DestinationObjectTypeGuid = _objectType.Guid;
			// The type ID comes from the runtime type of the object passed in, not from its
			// declared type.
			DestinationObjectType = BiomeTypeHelper.GetBiomeObjectTypeID(_objectType.GetType());
			DeepCopy = true;
		}
		

		public override QueuedObject GetQueuedObject()
		{
			var qo = base.GetQueuedObject();
			
			// GetType() is the runtime type, so a subclass records its own type name rather than
			// PropertyMapping.
			qo.SetTypeName(GetType());
			// Each key written here must match the key read in LoadFromQueuedObject exactly, or
			// the value is lost on restore.
			qo.Add("DestinationObjectTypeGuid", DestinationObjectTypeGuid);
			qo.Add("DestinationObjectType", DestinationObjectType);
			qo.Add("Source", Source);
			qo.Add("IsEquation", IsEquation);
			qo.Add("ClearOutExistingValue", ClearOutExistingValue);
			qo.Add("SetValueOnlyIfNotNull", SetValueOnlyIfNotNull);
			qo.Add("DeepCopy", DeepCopy);
			return qo;
		}

		public override void LoadFromQueuedObject(QueuedObject _queuedObject)
		{
			base.LoadFromQueuedObject(_queuedObject);
			
			DestinationObjectTypeGuid = _queuedObject.GetGuid("DestinationObjectTypeGuid");
			DestinationObjectType = _queuedObject.GetEnum<BiomeObjectTypeID>("DestinationObjectType");
			Source = _queuedObject.GetString("Source");
			IsEquation = _queuedObject.GetBool("IsEquation");
			ClearOutExistingValue = _queuedObject.GetBool("ClearOutExistingValue");
			SetValueOnlyIfNotNull = _queuedObject.GetBool("SetValueOnlyIfNotNull");
			// Records without a "DeepCopy" key load as true, the same default both constructors
			// set. Changing this default would alter how existing records behave.
			DeepCopy = _queuedObject.GetBool("DeepCopy", true);
		}
	}
}
