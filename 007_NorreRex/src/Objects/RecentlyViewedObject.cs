/*
 * Records a viewed item as a guid, a type name and a BiomeType, and converts to and from a
 * QueuedObject under three named keys. Two records are equal when all three parts match.
 */
using System;
using NorreRex.Interfaces;
using System.Xml.Serialization;


namespace NorreRex.Objects
{
	[Serializable]
	[XmlRoot(Namespace="http://melvedex.com/")]
	public class RecentlyViewedObject : IQueueSerializable
	{
		public RecentlyViewedObject ()
		{
		}

		public RecentlyViewedObject(Guid internalObjectGuid, string internalObjectTypeName, BiomeType dataObjectType)
		{
			this.InternalObjectTypeName = internalObjectTypeName;
			this.InternalObjectGuid = internalObjectGuid;
			this.DataObjectType = dataObjectType;
		}

		public override bool Equals(object obj)
		{
			// Only an instance whose exact type is RecentlyViewedObject can match, so a subclass
			// instance or null returns false.
			if(obj != null && obj.GetType() == typeof(RecentlyViewedObject))
			{
				RecentlyViewedObject rvo = (RecentlyViewedObject)obj;
				// Data types are compared by GetDataTypeName, so two distinct BiomeType instances
				// that report the same name count as equal.
				if (rvo.DataObjectType.GetDataTypeName() == this.DataObjectType.GetDataTypeName()
					&& rvo.InternalObjectGuid == this.InternalObjectGuid && rvo.InternalObjectTypeName == this.InternalObjectTypeName) {
					return true;
				}
			}
			return false;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode();
		}


		public Guid InternalObjectGuid {get;set;}
		public string InternalObjectTypeName {get;set;}
		public BiomeType DataObjectType {get;set;}

		#region IQueueSerializable Implementation
		public QueuedObject GetQueuedObject ()
		{

			QueuedObject qo = new QueuedObject();
			qo.SetTypeName(this.GetType());

			qo.Add("InternalObjectGuid", this.InternalObjectGuid);
			qo.Add("InternalObjectTypeName", this.InternalObjectTypeName);
			qo.Add("DataObjectType", this.DataObjectType);

			return qo;
		}

		public void LoadFromQueuedObject (QueuedObject queuedObject)
		{
			this.InternalObjectGuid = queuedObject.GetGuid("InternalObjectGuid");
			this.InternalObjectTypeName = queuedObject.GetString("InternalObjectTypeName");
			// The BiomeType is rebuilt through GetObject<BiomeType> from the nested entry that
			// GetQueuedObject wrote with Add.
			this.DataObjectType = queuedObject.GetObject<BiomeType>("DataObjectType");

		}
		#endregion
	}
}
