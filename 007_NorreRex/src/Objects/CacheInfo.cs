/*
 * Keeps, for each object type, the highest row version seen so far, and converts that record to
 * and from a QueuedObject. Callers pass objects to SetLastVersion(AbstractObject), which works out
 * the object's type and hands it to SetLastVersion(type, rowVer). That overload raises only the
 * matching counter and never lowers it. GetQueuedObject writes the counters and LibraryObjects
 * under string keys, and LoadFromQueuedObject reads them back by the same keys, so the two lists
 * must agree name for name. The class holds plain mutable state with no locking.
 */
using System;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
	/// <summary>
	/// Marked [Serializable] so standard .NET serialization can handle it too, apart from the
	/// QueuedObject route.
	/// </summary>
	[Serializable()]
	public class CacheInfo : IQueueSerializable
	{
		/// <summary>
		/// Each counter starts at 0. SetLastVersion only raises it, while the public setter and
		/// LoadFromQueuedObject overwrite it outright.
		/// </summary>
		public ulong ReportTriggerLastVersion { get; set; }
		public ulong ClientLastVersion { get; set; }
		public ulong ItemTypeLastVersion { get; set; }
		public ulong FormTypeGroupLastVersion { get; set; }
		public ulong FormTypeLastVersion { get; set; }
		public ulong FormLastVersion { get; set; }
		public ulong ItemLastVersion { get; set; }
		public ulong InspectionTypeLastVersion { get; set; }
		public ulong PartyLastVersion { get; set; }
		public ulong InspectionLastVersion { get; set; }
		public ulong SystemUsersLastVersion { get; set; }
		public ulong SystemLastVersion { get; set; }
		public ulong ListTypeLastVersion { get; set; }
		public ulong ListTypeGroupLastVersion { get; set; }
		public ulong ApplicationLastVersion { get; set; }
		public ulong ObjectTypeLastVersion { get; set; }
		public ulong SettingTypeLastVersion { get; set; }
		public ulong ExternalEndPointConnectionLastVersion { get; set; }
		public ulong ExternalIdentifierLastVersion { get; set; }
		public ulong ListValueLastVersion { get; set; }
		public ulong InstantiationMapVersion { get; set; }
		public ulong InstantiationGroupVersion { get; set; }
		public ulong WorkflowTypeLastVersion { get; set; }
		public ulong ReportRenderRequestVersion { get; set; }
		public ulong ReportingMediaRequestVersion { get; set; }
		public ulong FileEntryVersion { get; set; }
		/// <summary>
		/// Queued and restored next to the counters as a nested object; SetLastVersion never
		/// touches it.
		/// </summary>
		public RequestFilterLibraryObject LibraryObjects { get; set; }

		/// <summary>
		/// Works out which counter an object belongs to and passes its RowVersion on. A null
		/// argument fails at the GetType call, because the is-check is false for null.
		/// </summary>
		public void SetLastVersion(AbstractObject _abstractObject)
		{
			BiomeObjectTypeID type;

			// A DeletedObject's own runtime type is DeletedObject, so its stored ObjectTypeID is
			// used instead, and a deletion still advances the counter of the type that was
			// deleted.
			if (_abstractObject is DeletedObject)
			{
				type = ((DeletedObject)_abstractObject).ObjectTypeID;
			}
			else
			{
				// Live objects are mapped from their CLR type by BiomeTypeHelper.
				type = BiomeTypeHelper.GetBiomeObjectTypeID(_abstractObject.GetType());
			}

			SetLastVersion(type, _abstractObject.RowVersion);
		}

		/// <summary>
		/// High-water update: the counter chosen by _type is replaced only when _rowVer is strictly
		/// greater. For example, with ItemLastVersion at 500, (Item, 480) or (Item, 500) leaves it
		/// at 500, and (Item, 520) sets it to 520. Types with no branch below are ignored without
		/// error.
		/// </summary>
		public void SetLastVersion(BiomeObjectTypeID _type, ulong _rowVer)
		{
			if (_type == BiomeObjectTypeID.Item)
			{
				if (ItemLastVersion < _rowVer)
				{
					ItemLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.Inspection)
			{
				if (InspectionLastVersion < _rowVer)
				{
					InspectionLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.Form)
			{
				if (FormLastVersion < _rowVer)
				{
					FormLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.SystemUser)
			{
				if (SystemUsersLastVersion < _rowVer)
				{
					SystemUsersLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.Client)
			{
				if (ClientLastVersion < _rowVer)
				{
					ClientLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.Party)
			{
				if (PartyLastVersion < _rowVer)
				{
					PartyLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.ItemType)
			{
				if (ItemTypeLastVersion < _rowVer)
				{
					ItemTypeLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.InspectionType)
			{
				if (InspectionTypeLastVersion < _rowVer)
				{
					InspectionTypeLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.DocumentTypeGroup)
			{
				// DocumentTypeGroup is recorded in FormTypeGroupLastVersion. The names differ, so
				// match branches by enum value, not by property name, when adding or moving one.
				if (FormTypeGroupLastVersion < _rowVer)
				{
					FormTypeGroupLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.FormType)
			{
				if (FormTypeLastVersion < _rowVer)
				{
					FormTypeLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.ListTypeGroup)
			{
				if (ListTypeGroupLastVersion < _rowVer)
				{
					ListTypeGroupLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.ListType)
			{
				if (ListTypeLastVersion < _rowVer)
				{
					ListTypeLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.BiomeApplication)
			{
				if (ApplicationLastVersion < _rowVer)
				{
					ApplicationLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.ObjectType)
			{
				if (ObjectTypeLastVersion < _rowVer)
				{
					ObjectTypeLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.BiomeSystem)
			{
				if (SystemLastVersion < _rowVer)
				{
					SystemLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.SettingType)
			{
				if (SettingTypeLastVersion < _rowVer)
				{
					SettingTypeLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.ListValue)
			{
				if (ListValueLastVersion < _rowVer)
				{
					ListValueLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.InstantiationMap)
			{
				if (InstantiationMapVersion < _rowVer)
				{
					InstantiationMapVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.InstantiationGroup)
			{
				if (InstantiationGroupVersion < _rowVer)
				{
					InstantiationGroupVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.ReportTrigger)
			{
				if (ReportTriggerLastVersion < _rowVer)
				{
					ReportTriggerLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.WorkflowType)
			{
				if (WorkflowTypeLastVersion < _rowVer)
				{
					WorkflowTypeLastVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.ReportRenderRequest)
			{
				if (ReportRenderRequestVersion < _rowVer)
				{
					ReportRenderRequestVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.ReportingMediaRequest)
			{
				if (ReportingMediaRequestVersion < _rowVer)
				{
					ReportingMediaRequestVersion = _rowVer;
				}
			}

			else if (_type == BiomeObjectTypeID.FileEntryVersion)
			{
				// The enum member FileEntryVersion feeds the property of the same name, which has
				// no "Last" in it.
				if (FileEntryVersion < _rowVer)
				{
					FileEntryVersion = _rowVer;
				}
			}
		}


		/// <summary>
		/// Builds the queue form: the runtime type name first, then each value under a key that
		/// LoadFromQueuedObject must read with the identical string.
		/// </summary>
		public virtual QueuedObject GetQueuedObject()
		{
			QueuedObject r = new QueuedObject();


			// GetType() rather than typeof(CacheInfo) records a subclass's own type when this
			// virtual method is inherited.
			r.SetTypeName(GetType());

			r.Add("ClientLastVersion", ClientLastVersion);
			r.Add("ItemTypeLastVersion", ItemTypeLastVersion);
			r.Add("FormTypeGroupLastVersion", FormTypeGroupLastVersion);
			r.Add("FormTypeLastVersion", FormTypeLastVersion);
			r.Add("FormLastVersion", FormLastVersion);
			r.Add("ItemLastVersion", ItemLastVersion);
			r.Add("InspectionTypeLastVersion", InspectionTypeLastVersion);
			r.Add("PartyLastVersion", PartyLastVersion);
			r.Add("InspectionLastVersion", InspectionLastVersion);
			r.Add("SystemUsersLastVersion", SystemUsersLastVersion);
			r.Add("SystemLastVersion", SystemLastVersion);
			r.Add("ListTypeLastVersion", ListTypeLastVersion);
			r.Add("ListTypeGroupLastVersion", ListTypeGroupLastVersion);
			r.Add("ApplicationLastVersion", ApplicationLastVersion);
			r.Add("ObjectTypeLastVersion", ObjectTypeLastVersion);
			r.Add("SettingTypeLastVersion", SettingTypeLastVersion);
			r.Add("ExternalEndPointConnectionLastVersion", ExternalEndPointConnectionLastVersion);
			r.Add("ExternalIdentifierLastVersion", ExternalIdentifierLastVersion);
			r.Add("ListValueLastVersion", ListValueLastVersion);
			r.Add("InstantiationMapVersion", InstantiationMapVersion);
			r.Add("InstantiationGroupVersion", InstantiationGroupVersion);

			r.Add("ReportTriggerLastVersion", ReportTriggerLastVersion);

			r.Add("WorkflowTypeLastVersion", WorkflowTypeLastVersion);
			r.Add("ReportRenderRequestVersion", ReportRenderRequestVersion);
			// The nested library object travels under its own key and is read back with
			// GetObject<RequestFilterLibraryObject>.
			r.Add("LibraryObjects", LibraryObjects);

			return r;
		}

		/// <summary>
		/// Overwrites each counter it reads rather than keeping the higher value as SetLastVersion
		/// does, so loading into an instance already in use can lower counters.
		/// </summary>
		public virtual void LoadFromQueuedObject(QueuedObject _queuedObject)
		{
			ClientLastVersion = _queuedObject.GetULong("ClientLastVersion");
			ItemTypeLastVersion = _queuedObject.GetULong("ItemTypeLastVersion");
			FormTypeGroupLastVersion = _queuedObject.GetULong("FormTypeGroupLastVersion");
			FormTypeLastVersion = _queuedObject.GetULong("FormTypeLastVersion");
			FormLastVersion = _queuedObject.GetULong("FormLastVersion");
			ItemLastVersion = _queuedObject.GetULong("ItemLastVersion");
			InspectionTypeLastVersion = _queuedObject.GetULong("InspectionTypeLastVersion");
			PartyLastVersion = _queuedObject.GetULong("PartyLastVersion");
			InspectionLastVersion = _queuedObject.GetULong("InspectionLastVersion");
			SystemUsersLastVersion = _queuedObject.GetULong("SystemUsersLastVersion");
			SystemLastVersion = _queuedObject.GetULong("SystemLastVersion");
			ListTypeLastVersion = _queuedObject.GetULong("ListTypeLastVersion");
			ListTypeGroupLastVersion = _queuedObject.GetULong("ListTypeGroupLastVersion");
			ApplicationLastVersion = _queuedObject.GetULong("ApplicationLastVersion");
			ObjectTypeLastVersion = _queuedObject.GetULong("ObjectTypeLastVersion");
			SettingTypeLastVersion = _queuedObject.GetULong("SettingTypeLastVersion");
			ExternalEndPointConnectionLastVersion = _queuedObject.GetULong("ExternalEndPointConnectionLastVersion");
			ExternalIdentifierLastVersion = _queuedObject.GetULong("ExternalIdentifierLastVersion");
			ListValueLastVersion = _queuedObject.GetULong("ListValueLastVersion");
			InstantiationMapVersion = _queuedObject.GetULong("InstantiationMapVersion");
			InstantiationGroupVersion = _queuedObject.GetULong("InstantiationGroupVersion");
			ReportTriggerLastVersion = _queuedObject.GetULong("ReportTriggerLastVersion");
			WorkflowTypeLastVersion = _queuedObject.GetULong("WorkflowTypeLastVersion");
			ReportRenderRequestVersion = _queuedObject.GetULong("ReportRenderRequestVersion");
			// The concrete type is given explicitly, matching what GetQueuedObject stored.
			LibraryObjects = _queuedObject.GetObject<RequestFilterLibraryObject>("LibraryObjects");
		}
	}
}
