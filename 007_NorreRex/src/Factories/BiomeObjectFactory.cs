/*
 * Turns a BiomeObjectTypeID into a concrete AbstractObject, either by rebuilding it from queued
 * data or by constructing an empty instance. The byte overload of GetObject deserializes the bytes
 * into a QueuedObject and passes it to the QueuedObject overload. That overload uses the id to
 * choose the type argument for QueuedObject.GetObject. GetNewObject has its own switch with fewer
 * cases, so an id that GetObject accepts can still be rejected when a new object is requested.
 * Both switches are kept in step with the enum by hand, and an id with no case falls to the
 * default and throws.
 */
namespace NorreRex.Factories
{
	using System;
	using NorreRex.Objects;
	using NorreRex.Objects.Constants;
	
	public static class BiomeObjectFactory
	{
		/// <summary>
		/// Deserializes the raw bytes with the flag set to true, then routes the resulting
		/// QueuedObject through the overload below. Both entry points therefore share the same
		/// id-to-type mapping and the same failure on unknown ids.
		/// </summary>
		public static AbstractObject GetObject(BiomeObjectTypeID _typeID, byte[] _data)
		{
			var temp = QueuedObject.DeserializeFromBytes(_data, true);
			
			return GetObject(_typeID, temp);
		}
		
		/// <summary>
		/// Each case only selects the concrete type; QueuedObject.GetObject&lt;T&gt; does the
		/// conversion. The caller's id alone decides the type here, so this method does not check
		/// whether the id matches the payload.
		/// </summary>
		public static AbstractObject GetObject(BiomeObjectTypeID _typeID, QueuedObject _queuedObject)
		{
			switch(_typeID)
			{
				case BiomeObjectTypeID.BiomeApplication:
					return QueuedObject.GetObject<BiomeApplication>(_queuedObject);
				case BiomeObjectTypeID.BiomeSystem:
					return QueuedObject.GetObject<BiomeSystem>(_queuedObject);
				case BiomeObjectTypeID.Client:
					return QueuedObject.GetObject<Client>(_queuedObject);
				// Deleted, ListValue, DBBlob and LastCacheVer appear only in this switch.
				// GetNewObject has no case for them and throws for those ids.
				case BiomeObjectTypeID.Deleted:
					return QueuedObject.GetObject<DeletedObject>(_queuedObject);
				case BiomeObjectTypeID.Form:
					return QueuedObject.GetObject<Form>(_queuedObject);
				case BiomeObjectTypeID.FormType:
					return QueuedObject.GetObject<FormType>(_queuedObject);
				case BiomeObjectTypeID.DocumentTypeGroup:
					return QueuedObject.GetObject<DocumentTypeGroup>(_queuedObject);
				case BiomeObjectTypeID.Inspection:
					return QueuedObject.GetObject<Inspection>(_queuedObject);
				case BiomeObjectTypeID.Item:
					return QueuedObject.GetObject<Item>(_queuedObject);
				case BiomeObjectTypeID.ItemType:
					return QueuedObject.GetObject<ItemType>(_queuedObject);
				case BiomeObjectTypeID.InspectionType:
					return QueuedObject.GetObject<InspectionType>(_queuedObject);
				case BiomeObjectTypeID.ListType:
					return QueuedObject.GetObject<ListType>(_queuedObject);
				case BiomeObjectTypeID.ListTypeGroup:
					return QueuedObject.GetObject<ListTypeGroup>(_queuedObject);
				case BiomeObjectTypeID.ListValue:
					return QueuedObject.GetObject<ListValue>(_queuedObject);
				case BiomeObjectTypeID.ObjectType:
					return QueuedObject.GetObject<ObjectType>(_queuedObject);
				case BiomeObjectTypeID.Party:
					return QueuedObject.GetObject<Party>(_queuedObject);
				case BiomeObjectTypeID.SettingType:
					return QueuedObject.GetObject<SettingType>(_queuedObject);
				case BiomeObjectTypeID.SystemUser:
					return QueuedObject.GetObject<SystemUser>(_queuedObject);
				case BiomeObjectTypeID.SystemUserPosition:
					return QueuedObject.GetObject<SystemUserPosition>(_queuedObject);
				case BiomeObjectTypeID.DBBlob:
					return QueuedObject.GetObject<DBBlob>(_queuedObject);
				case BiomeObjectTypeID.InstantiationMap:
					return QueuedObject.GetObject<InstantiationMap>(_queuedObject);
				case BiomeObjectTypeID.InstantiationGroup:
					return QueuedObject.GetObject<InstantiationGroup>(_queuedObject);
				case BiomeObjectTypeID.Workflow:
					return QueuedObject.GetObject<Workflow>(_queuedObject);
				case BiomeObjectTypeID.WorkflowType:
					return QueuedObject.GetObject<WorkflowType>(_queuedObject);
				case BiomeObjectTypeID.ReportRenderRequest:
					return QueuedObject.GetObject<ReportRenderRequest>(_queuedObject);
				case BiomeObjectTypeID.ReportingMediaRequest:
					return QueuedObject.GetObject<ReportingMediaRequest>(_queuedObject);
				case BiomeObjectTypeID.DatabaseConfig:
					// DatabaseConfig is reached through its Database.Configuration namespace,
					// which the using directives above do not import.
					return QueuedObject.GetObject<Database.Configuration.DatabaseConfig>(_queuedObject);
				case BiomeObjectTypeID.VersionValidation:
					return QueuedObject.GetObject<VersionValidation>(_queuedObject);
				case BiomeObjectTypeID.LastCacheVer:
					return QueuedObject.GetObject<LastCacheVer>(_queuedObject);

				// The fallback throws a plain System.Exception. Callers can only single out this
				// case by catching Exception broadly or by checking the id beforehand.
				default:
					throw new Exception("Unknown Object");
			}
		}

		/// <summary>
		/// Returns a default-constructed object for ids that support creation from scratch. No
		/// queued data is involved, so every field keeps whatever the parameterless constructor
		/// sets.
		/// </summary>
		public static AbstractObject GetNewObject(BiomeObjectTypeID _typeID)
		{
			switch(_typeID)
			{
				case BiomeObjectTypeID.BiomeApplication:
					return new BiomeApplication();
				case BiomeObjectTypeID.BiomeSystem:
					return new BiomeSystem();
				case BiomeObjectTypeID.Client:
					return new Client();
				case BiomeObjectTypeID.Form:
					return new Form();
				case BiomeObjectTypeID.FormType:
					return new FormType();
				case BiomeObjectTypeID.DocumentTypeGroup:
					return new DocumentTypeGroup();
				case BiomeObjectTypeID.Inspection:
					return new Inspection();
				case BiomeObjectTypeID.InspectionType:
					return new InspectionType();
				case BiomeObjectTypeID.Item:
					return new Item();
				case BiomeObjectTypeID.ItemType:
					return new ItemType();
				case BiomeObjectTypeID.ListType:
					return new ListType();
				case BiomeObjectTypeID.ListTypeGroup:
					return new ListTypeGroup();
				case BiomeObjectTypeID.ObjectType:
					return new ObjectType();
				case BiomeObjectTypeID.Party:
					return new Party();
				case BiomeObjectTypeID.SettingType:
					return new SettingType();
				case BiomeObjectTypeID.SystemUser:
					return new SystemUser();
				case BiomeObjectTypeID.SystemUserPosition:
					return new SystemUserPosition();
				case BiomeObjectTypeID.InstantiationMap:
					return new InstantiationMap();
				case BiomeObjectTypeID.InstantiationGroup:
					return new InstantiationGroup();
				case BiomeObjectTypeID.Workflow:
					return new Workflow();
				case BiomeObjectTypeID.WorkflowType:
					return new WorkflowType();
				case BiomeObjectTypeID.ReportRenderRequest:
					return new ReportRenderRequest();
				case BiomeObjectTypeID.ReportingMediaRequest:
					return new ReportingMediaRequest();
				case BiomeObjectTypeID.DatabaseConfig:
					return new Database.Configuration.DatabaseConfig();
				case BiomeObjectTypeID.VersionValidation:
					return new VersionValidation();
				default:
					throw new Exception("Unknown Object");
			}
		}
	}
}
