/*
 * Converts the program's domain objects into ServerObject records: one flat envelope per object
 * that holds its identity, audit fields, type code, parent and grandparent links, and a serialized
 * payload. Each GetServerObject overload fills the shared header fields the same way. It then
 * chooses an InternalIdentifier and decides where the object sits in the hierarchy, either from
 * the object's own parent fields or from the keyset Guid, which acts as the root parent for
 * top-level objects. Most payloads go through GetByteData and are marked QueuedObjectSerialized;
 * the system-info pair is binary serialized instead. The IDocument overload routes at runtime to
 * the Item, Form or Inspection overload.
 */
using System;
using System.Collections.Generic;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.ServerData.Enums;
using NorreRex.ServerData.Objects;

namespace NorreRex.ServerData.Factories
{
	/// <summary>
	/// Stateless: every overload builds a new ServerObject from its arguments and the keyset Guid.
	/// None of them reads or writes shared state, but the SystemUser overload does change the
	/// object passed in.
	/// </summary>
	public static class ServerObjectFactory
	{
		/// <summary>
		/// A Party is attached either to another Party or to the keyset itself. When its parent is
		/// also its root, it counts as a top-level party, and its role decides whether the keyset
		/// stands in as a Client parent or as a BiomeSystem parent.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, Party _party)
		{
			var so = new ServerObject {
				Active = _party.Active,
				Guid = _party.Guid,
				InternalIdentifier = _party.Name,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _party.CreatedBySystemUserGuid,
				CreatedDateTime = _party.CreatedDateTime,
				LastModifiedBySystemUserGuid = _party.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _party.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.Party,
				Data = GetByteData(_party),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};

			// ParentPartyGuid is read as a nullable Guid. The null check below therefore keeps a
			// missing parent from matching a missing root. With both null, the lifted == would be
			// true, but the first operand stops it.
			Guid? p = _party.ParentPartyGuid;
			var q = _party.RootPartyGuid;
			// Example: parent G1 and root G1 take this branch. Parent G1 and root G2, or no parent
			// at all, take the else branch, which copies ParentPartyGuid even when it is null.
			if ((p != null && p == q))
			{
				// Contractor, construction and customer parties hang under the keyset as a Client.
				// Top-level parties with any other role except System get no parent set by this
				// method.
				if (_party.PartyRole == PartyRole.HumanContractor || _party.PartyRole == PartyRole.HumanConstruction || _party.PartyRole == PartyRole.Customer)
				{
					so.ParentGuid = _keysetGuid;
					so.ParentObjectType = BiomeObjectTypeID.Client;
				}
				else if (_party.PartyRole == PartyRole.System)
				{
					so.ParentGuid = _keysetGuid;
					so.ParentObjectType = BiomeObjectTypeID.BiomeSystem;
				}
			}
			else
			{
				// For a nested party, the parent is another Party, so ParentObjectType is fixed to
				// Party and is not taken from the role.
				so.ParentGuid = _party.ParentPartyGuid;
				so.ParentObjectType = BiomeObjectTypeID.Party;
			}
			return so;
		}

		/// <summary>
		/// The record's type code is SystemUserArchived, the same code that settings, passwords,
		/// positions and report requests use as their parent type. The user's own parent is the
		/// party it belongs to.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, SystemUser _systemUser)
		{
			// Writes into the caller's SystemUser. After this call, a user whose RootPartyGuid was
			// null or empty (as judged by GuidHelper.IsNullOrEmpty) has the keyset Guid as its
			// root. This happens before the payload is serialized, so the stored bytes include
			// that value.
			if (GuidHelper.IsNullOrEmpty(_systemUser.RootPartyGuid)) { _systemUser.RootPartyGuid = _keysetGuid; }

			var so = new ServerObject {
				Active = _systemUser.Active,
				Guid = _systemUser.Guid,
				InternalIdentifier = _systemUser.Username,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _systemUser.CreatedBySystemUserGuid,
				CreatedDateTime = _systemUser.CreatedDateTime,
				LastModifiedBySystemUserGuid = _systemUser.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _systemUser.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.SystemUserArchived,
				ParentGuid = _systemUser.PartyGuid,
				ParentObjectType = BiomeObjectTypeID.Party,
				Data = GetByteData(_systemUser),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// A password record is always active. Its identifier is the owning user's Guid as text, so
		/// the same user Guid appears both as InternalIdentifier and as ParentGuid.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, SystemUserPassword _systemUserPassword)
		{
			var so = new ServerObject {
				Active = true,
				Guid = _systemUserPassword.Guid,
				InternalIdentifier = _systemUserPassword.SystemUserGuid.ToString(),
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _systemUserPassword.CreatedBySystemUserGuid,
				CreatedDateTime = _systemUserPassword.CreatedDateTime,
				LastModifiedBySystemUserGuid = _systemUserPassword.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _systemUserPassword.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.SystemUserPassword,
				ParentGuid = _systemUserPassword.SystemUserGuid,
				ParentObjectType = BiomeObjectTypeID.SystemUserArchived,
				Data = GetByteData(_systemUserPassword),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// Mirrors the system-user password overload, but for a party. The party Guid serves as
		/// both the text identifier and the parent link.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, PartyPassword _partyPassword)
		{
			var so = new ServerObject {
				Active = true,
				Guid = _partyPassword.Guid,
				InternalIdentifier = _partyPassword.PartyGuid.ToString(),
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _partyPassword.CreatedBySystemUserGuid,
				CreatedDateTime = _partyPassword.CreatedDateTime,
				LastModifiedBySystemUserGuid = _partyPassword.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _partyPassword.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.PartyPassword,
				ParentGuid = _partyPassword.PartyGuid,
				ParentObjectType = BiomeObjectTypeID.Party,
				Data = GetByteData(_partyPassword),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// The system object carries no audit data of its own. Creator and modifier are Guid.Empty,
		/// and both timestamps are the time of this call. Its parent is Guid.Empty with its own
		/// type, BiomeSystem, which marks it as the top of the tree.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, BiomeSystem _system)
		{
			var so = new ServerObject {
				Active = true,
				Guid = _system.Guid,
				InternalIdentifier = _system.PartyGuid.ToString(),
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = Guid.Empty,
				CreatedDateTime = DateTime.UtcNow,
				LastModifiedBySystemUserGuid = Guid.Empty,
				LastModifiedDateTime = DateTime.UtcNow,
				ObjectType = BiomeObjectTypeID.BiomeSystem,
				ParentGuid = Guid.Empty,
				ParentObjectType = BiomeObjectTypeID.BiomeSystem,
				Data = GetByteData(_system),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// Audit fields are synthesized, as for BiomeSystem: the creator is empty and the times are
		/// now. Each UtcNow read is separate, so the created and modified times can differ by a few
		/// ticks.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, BiomeApplication _biomeApplication)
		{
			var so = new ServerObject {
				Active = true,
				Guid = _biomeApplication.Guid,
				InternalIdentifier = _biomeApplication.Name,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = Guid.Empty,
				CreatedDateTime = DateTime.UtcNow,
				LastModifiedBySystemUserGuid = Guid.Empty,
				LastModifiedDateTime = DateTime.UtcNow,
				ObjectType = BiomeObjectTypeID.BiomeApplication,
				Data = GetByteData(_biomeApplication),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};

			// An application with no parent application sits directly under the system, which the
			// keyset Guid represents. Otherwise it nests under its parent application.
			if (_biomeApplication.ParentBiomeApplicationGuid == null)
			{
				so.ParentGuid = _keysetGuid;
				so.ParentObjectType = BiomeObjectTypeID.BiomeSystem;
			}
			else
			{
				so.ParentGuid = _biomeApplication.ParentBiomeApplicationGuid;
				so.ParentObjectType = BiomeObjectTypeID.BiomeApplication;
			}

			return so;
		}

		/// <summary>
		/// Object types always hang directly under the system, which the keyset Guid represents,
		/// and are always active, whatever the source object holds.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, ObjectType _objectType)
		{
			var so = new ServerObject {
				Active = true,
				Guid = _objectType.Guid,
				InternalIdentifier = _objectType.Name,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = Guid.Empty,
				CreatedDateTime = DateTime.UtcNow,
				LastModifiedBySystemUserGuid = Guid.Empty,
				LastModifiedDateTime = DateTime.UtcNow,
				ObjectType = BiomeObjectTypeID.ObjectType,
				ParentGuid = _keysetGuid,
				ParentObjectType = BiomeObjectTypeID.BiomeSystem,
				Data = GetByteData(_objectType),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// The owner's type and Guid come from the caller, because a Setting does not say who owns
		/// it. The owner type becomes ParentObjectType and also picks the record's type code.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, BiomeObjectTypeID _settingOwnerType, Guid _settingOwner, Setting _setting)
		{
			// The initializer leaves ObjectType out on purpose, because the switch below fills it
			// from the owner type.
			var so = new ServerObject {
				Active = true,
				Guid = _setting.Guid,
				InternalIdentifier = _setting.SettingTypeGuid.ToString(),
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _setting.CreatedBySystemUserGuid,
				CreatedDateTime = _setting.CreatedDateTime,
				LastModifiedBySystemUserGuid = _setting.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _setting.LastModifiedDateTime,
				ParentGuid = _settingOwner,
				ParentObjectType = _settingOwnerType,
				Data = GetByteData(_setting),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};

			// Only three owner types are mapped. A user owner gives SystemUserSetting, a party
			// owner gives PartySetting, and a system owner gives SystemSetting. For any other
			// owner type, ObjectType stays at whatever ServerObject starts with.
			switch (_settingOwnerType)
			{
				case BiomeObjectTypeID.SystemUserArchived:
					so.ObjectType = BiomeObjectTypeID.SystemUserSetting;
					break;

				case BiomeObjectTypeID.Party:
					so.ObjectType = BiomeObjectTypeID.PartySetting;
					break;

				case BiomeObjectTypeID.BiomeSystem:
					so.ObjectType = BiomeObjectTypeID.SystemSetting;
					break;
			}

			return so;
		}

		/// <summary>
		/// CreatedDateTime is the time of this call, but LastModifiedDateTime comes from the
		/// setting type. A setting type modified earlier can therefore appear to be modified before
		/// it was created.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, SettingType _settingType)
		{
			var so = new ServerObject {
				Active = _settingType.Active,
				Guid = _settingType.Guid,
				InternalIdentifier = _settingType.Name,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = Guid.Empty,
				CreatedDateTime = DateTime.UtcNow,
				LastModifiedBySystemUserGuid = Guid.Empty,
				LastModifiedDateTime = _settingType.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.SettingType,
				Data = GetByteData(_settingType),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};

			// The parent Guid is SettingOwnerGuid in both branches. Only the parent type changes:
			// Party-owned setting types sit under a BiomeApplication, and all others sit under an
			// ObjectType.
			if (_settingType.SettingOwner == SettingOwner.Party)
			{
				so.ParentObjectType = BiomeObjectTypeID.BiomeApplication;
				so.ParentGuid = _settingType.SettingOwnerGuid;
			}
			else
			{ //setting owner must be system
				so.ParentObjectType = BiomeObjectTypeID.ObjectType;
				so.ParentGuid = _settingType.SettingOwnerGuid;
			}

			return so;
		}

		/// <summary>
		/// A position reading has no separate audit trail. The user who reported it stands in as
		/// creator, modifier and parent, and the reading time fills both timestamps. The device id
		/// becomes the identifier.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, SystemUserPosition _systemUserPosition)
		{
			var so = new ServerObject {
				Active = _systemUserPosition.Active,
				Guid = _systemUserPosition.Guid,
				InternalIdentifier = _systemUserPosition.DeviceId,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _systemUserPosition.SystemUserGuid,
				CreatedDateTime = _systemUserPosition.ReadingDateTime,
				LastModifiedBySystemUserGuid = _systemUserPosition.SystemUserGuid,
				LastModifiedDateTime = _systemUserPosition.ReadingDateTime,
				ObjectType = BiomeObjectTypeID.SystemUserPosition,
				ParentGuid = _systemUserPosition.SystemUserGuid,
				ParentObjectType = BiomeObjectTypeID.SystemUserArchived,
				Data = GetByteData(_systemUserPosition),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// A client's ParentObjectType is never set here. Only the grandparent link gets a type,
		/// and only when a library Guid is present.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, Client _client)
		{
			var so = new ServerObject {
				Active = _client.Active,
				Guid = _client.Guid,
				InternalIdentifier = _client.Name,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _client.CreatedBySystemUserGuid,
				CreatedDateTime = _client.CreatedDateTime,
				LastModifiedBySystemUserGuid = _client.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _client.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.Client,
				ParentGuid = _client.ParentObjectGuid,
				Data = GetByteData(_client),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized,
				GrandparentGuid = _client.LibraryGuid
			};

			// A client derived from a library points at that library client as its grandparent.
			// With an empty LibraryGuid, GrandparentObjectType stays unset.
			if (so.GrandparentGuid != Guid.Empty)
				so.GrandparentObjectType = BiomeObjectTypeID.Client;
			// For a library client, ParentGuid is overwritten with the LIBRARY_ENT_INDICATOR
			// constant instead of its ParentObjectGuid. The parent check therefore has to come
			// after the initializer.
			if (_client.IsLibrary)
				so.ParentGuid = GuidConstants.LIBRARY_ENT_INDICATOR;

			return so;
		}

		/// <summary>
		/// Maps carry no parent link. The type they instantiate is stored as the grandparent Guid,
		/// with no grandparent type.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, InstantiationMap _map)
		{
			var so = new ServerObject {
				Active = _map.Active,
				Guid = _map.Guid,
				InternalIdentifier = _map.Name,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _map.CreatedBySystemUserGuid,
				CreatedDateTime = _map.CreatedDateTime,
				LastModifiedBySystemUserGuid = _map.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _map.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.InstantiationMap,
				Data = GetByteData(_map),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized,
				GrandparentGuid = _map.InstantiatedObjectTypeGuid
			};
			return so;
		}

		/// <summary>
		/// Groups get only the header and the payload. No parent or grandparent fields are set.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, InstantiationGroup _group)
		{
			var so = new ServerObject {
				Active = _group.Active,
				Guid = _group.Guid,
				InternalIdentifier = _group.Name,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _group.CreatedBySystemUserGuid,
				CreatedDateTime = _group.CreatedDateTime,
				LastModifiedBySystemUserGuid = _group.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _group.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.InstantiationGroup,
				Data = GetByteData(_group),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// Shared by every overload except the system-info one. It asks the object for its queued
		/// form and serializes that, with the flag set to true. The AbstractObject constraint is
		/// why the KeyValuePair overload has to use a different serializer.
		/// </summary>
		private static byte[] GetByteData<T>(T _obj) where T : AbstractObject
		{
			QueuedObject q = _obj.GetQueuedObject();
			return q.SerializeToBytes(true);
		}

		/// <summary>
		/// List type groups always hang under a Client, and the group's BonIdentifier is its
		/// identifier.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, ListTypeGroup _listTypeGroup)
		{
			var so = new ServerObject {
				Active = _listTypeGroup.Active,
				Guid = _listTypeGroup.Guid,
				InternalIdentifier = _listTypeGroup.BonIdentifier,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _listTypeGroup.CreatedBySystemUserGuid,
				CreatedDateTime = _listTypeGroup.CreatedDateTime,
				LastModifiedBySystemUserGuid = _listTypeGroup.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _listTypeGroup.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.ListTypeGroup,
				ParentGuid = _listTypeGroup.ParentObjectGuid,
				ParentObjectType = BiomeObjectTypeID.Client,
				Data = GetByteData(_listTypeGroup),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// List types nest under a ListTypeGroup through ParentObjectGuid. They follow the same
		/// pattern as the group overload one level down.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, ListType _listType)
		{
			var so = new ServerObject {
				Active = _listType.Active,
				Guid = _listType.Guid,
				InternalIdentifier = _listType.BonIdentifier,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _listType.CreatedBySystemUserGuid,
				CreatedDateTime = _listType.CreatedDateTime,
				LastModifiedBySystemUserGuid = _listType.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _listType.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.ListType,
				ParentGuid = _listType.ParentObjectGuid,
				ParentObjectType = BiomeObjectTypeID.ListTypeGroup,
				Data = GetByteData(_listType),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// Every list value records its ListType as grandparent. Its audit fields are synthesized
		/// because they are not taken from the value.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, ListValue _listValue)
		{
			var so = new ServerObject {
				Active = _listValue.Active,
				Guid = _listValue.Guid,
				InternalIdentifier = _listValue.BonIdentifier,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = Guid.Empty,
				CreatedDateTime = DateTime.UtcNow,
				LastModifiedBySystemUserGuid = Guid.Empty,
				LastModifiedDateTime = DateTime.UtcNow,
				ObjectType = BiomeObjectTypeID.ListValue,
				Data = GetByteData(_listValue),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized,
				GrandparentGuid = _listValue.ListTypeGuid,
				GrandparentObjectType = BiomeObjectTypeID.ListType
			};

			// ParentGuid is copied as-is, even when null or empty. Only the parent type depends on
			// it.
			so.ParentGuid = _listValue.ParentObjectGuid;
			// Example: a value with no parent value gets ParentObjectType ListType. A value whose
			// ParentObjectGuid is a real Guid is a child value, so its parent type is ListValue.
			// The null test runs first, so Equals is never called on a null.
			if (_listValue.ParentObjectGuid == null || _listValue.ParentObjectGuid.Equals(Guid.Empty))
			{
				so.ParentObjectType = BiomeObjectTypeID.ListType;
			}
			else
			{
				so.ParentObjectType = BiomeObjectTypeID.ListValue;
			}
			return so;
		}

		/// <summary>
		/// Item types take both the parent Guid and its type code from the object, so they can sit
		/// under any kind of parent.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, ItemType _itemType)
		{
			var so = new ServerObject {
				Active = _itemType.Active,
				Guid = _itemType.Guid,
				InternalIdentifier = _itemType.BonIdentifier,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _itemType.CreatedBySystemUserGuid,
				CreatedDateTime = _itemType.CreatedDateTime,
				LastModifiedBySystemUserGuid = _itemType.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _itemType.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.ItemType,
				Data = GetByteData(_itemType),
				ParentGuid = _itemType.ParentObjectGuid,
				ParentObjectType = _itemType.ParentObjectTypeID,
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// Parent fields are filled only when GuidHelper finds a non-empty parent Guid. Otherwise
		/// both stay as ServerObject starts them.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, InspectionType _inspectionType)
		{
			var so = new ServerObject {
				Active = _inspectionType.Active,
				Guid = _inspectionType.Guid,
				InternalIdentifier = _inspectionType.BonIdentifier,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _inspectionType.CreatedBySystemUserGuid,
				CreatedDateTime = _inspectionType.CreatedDateTime,
				LastModifiedBySystemUserGuid = _inspectionType.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _inspectionType.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.InspectionType,
				Data = GetByteData(_inspectionType),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};

			if (!GuidHelper.IsNullOrEmpty(_inspectionType.ParentObjectGuid))
			{
				so.ParentGuid = _inspectionType.ParentObjectGuid;
				so.ParentObjectType = _inspectionType.ParentObjectTypeID;
			}

			return so;
		}

		/// <summary>
		/// The parent fields are set in the initializer and again under the same condition. A group
		/// with an empty parent Guid keeps the copied values.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, DocumentTypeGroup _documentGroup)
		{
			var so = new ServerObject {
				Active = _documentGroup.Active,
				Guid = _documentGroup.Guid,
				InternalIdentifier = _documentGroup.Name,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _documentGroup.CreatedBySystemUserGuid,
				CreatedDateTime = _documentGroup.CreatedDateTime,
				LastModifiedBySystemUserGuid = _documentGroup.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _documentGroup.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.DocumentTypeGroup,
				Data = GetByteData(_documentGroup),
				ParentGuid = _documentGroup.ParentObjectGuid,
				ParentObjectType = _documentGroup.ParentObjectTypeID,
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};

			// Only a non-empty parent rewrites the same values, so the result matches the
			// initializer in both cases.
			if (!GuidHelper.IsNullOrEmpty(_documentGroup.ParentObjectGuid))
			{
				so.ParentGuid = _documentGroup.ParentObjectGuid;
				so.ParentObjectType = _documentGroup.ParentObjectTypeID;
			}

			return so;
		}

		/// <summary>
		/// Form types copy the parent Guid and its type code straight from the object, with no
		/// empty check.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, FormType _formType)
		{
			var so = new ServerObject {
				Active = _formType.Active,
				Guid = _formType.Guid,
				InternalIdentifier = _formType.BonIdentifier,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _formType.CreatedBySystemUserGuid,
				CreatedDateTime = _formType.CreatedDateTime,
				LastModifiedBySystemUserGuid = _formType.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _formType.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.FormType,
				Data = GetByteData(_formType),
				ParentGuid = _formType.ParentObjectGuid,
				ParentObjectType = _formType.ParentObjectTypeID,
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// Documents use their type Guid as text for the identifier, so many items can share one
		/// InternalIdentifier. Their own Guid keeps each one distinct.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, Item _item)
		{
			var so = new ServerObject {
				Active = _item.Active,
				Guid = _item.Guid,
				InternalIdentifier = _item.TypeGuid.ToString(),
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _item.CreatedBySystemUserGuid,
				CreatedDateTime = _item.CreatedDateTime,
				LastModifiedBySystemUserGuid = _item.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _item.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.Item,
				Data = GetByteData(_item),
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};

			// A nested item always has another Item as its parent. A top-level item, whose parent
			// Guid is null or empty, gets no parent fields.
			if (!GuidHelper.IsNullOrEmpty(_item.ParentObjectGuid))
			{
				so.ParentGuid = _item.ParentObjectGuid;
				so.ParentObjectType = BiomeObjectTypeID.Item;
			}

			return so;
		}

		/// <summary>
		/// An inspection's parent type is always Item. Unlike the Item overload, ParentObjectGuid
		/// is copied without any empty check.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, Inspection _inspection)
		{
			var so = new ServerObject {
				Active = _inspection.Active,
				Guid = _inspection.Guid,
				InternalIdentifier = _inspection.TypeGuid.ToString(),
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _inspection.CreatedBySystemUserGuid,
				CreatedDateTime = _inspection.CreatedDateTime,
				LastModifiedBySystemUserGuid = _inspection.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _inspection.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.Inspection,
				Data = GetByteData(_inspection),
				ParentGuid = _inspection.ParentObjectGuid,
				ParentObjectType = BiomeObjectTypeID.Item,
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// A form points to its Inspection as parent. The grandparent type is fixed to Item while
		/// the grandparent Guid is Guid.Empty, so only the type part of that link is filled.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, Form _form)
		{
			var so = new ServerObject {
				Active = _form.Active,
				Guid = _form.Guid,
				InternalIdentifier = _form.TypeGuid.ToString(),
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _form.CreatedBySystemUserGuid,
				CreatedDateTime = _form.CreatedDateTime,
				LastModifiedBySystemUserGuid = _form.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _form.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.Form,
				Data = GetByteData(_form),
				ParentGuid = _form.ParentObjectGuid,
				ParentObjectType = BiomeObjectTypeID.Inspection,
				GrandparentGuid = Guid.Empty,
				GrandparentObjectType = BiomeObjectTypeID.Item,
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// The only overload that bypasses GetByteData. It compresses the pair with
		/// BinarySerializationHelper and marks the record BinarySerialized, so any reader must
		/// choose its decoder by StorageFormat. The key becomes the record Guid and the value
		/// becomes the identifier. Parent and grandparent are empty, with the SystemInfo type.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, KeyValuePair<Guid, string> _systemInfo)
		{
			var so = new ServerObject {
				Active = true,
				Guid = _systemInfo.Key,
				InternalIdentifier = _systemInfo.Value,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = Guid.Empty,
				CreatedDateTime = DateTime.UtcNow,
				LastModifiedBySystemUserGuid = Guid.Empty,
				LastModifiedDateTime = DateTime.UtcNow,
				ObjectType = BiomeObjectTypeID.SystemInfo,
				Data = BinarySerializationHelper.SerializeAndCompressObject(_systemInfo),
				ParentGuid = Guid.Empty,
				ParentObjectType = BiomeObjectTypeID.SystemInfo,
				GrandparentGuid = Guid.Empty,
				GrandparentObjectType = BiomeObjectTypeID.SystemInfo,
				StorageFormat = DataStorageFormat.BinarySerialized
			};
			return so;
		}

		/// <summary>
		/// The type code is Workflow, not a separate workflow-type code. The parent comes from the
		/// object, as with the other type definitions.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, WorkflowType _workflowType)
		{
			var so = new ServerObject {
				Active = _workflowType.Active,
				Guid = _workflowType.Guid,
				InternalIdentifier = _workflowType.Name,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _workflowType.CreatedBySystemUserGuid,
				CreatedDateTime = _workflowType.CreatedDateTime,
				LastModifiedBySystemUserGuid = _workflowType.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _workflowType.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.Workflow,
				Data = GetByteData(_workflowType),
				ParentGuid = _workflowType.ParentObjectGuid,
				ParentObjectType = _workflowType.ParentObjectTypeID,
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// A report request is named by its report name. Its parent is taken to be a user record,
		/// with the type fixed to SystemUserArchived.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, ReportRenderRequest _request)
		{
			var so = new ServerObject {
				Active = _request.Active,
				Guid = _request.Guid,
				InternalIdentifier = _request.ReportName,
				KeysetGuid = _keysetGuid,
				CreatedBySystemUserGuid = _request.CreatedBySystemUserGuid,
				CreatedDateTime = _request.CreatedDateTime,
				LastModifiedBySystemUserGuid = _request.LastModifiedBySystemUserGuid,
				LastModifiedDateTime = _request.LastModifiedDateTime,
				ObjectType = BiomeObjectTypeID.ReportRenderRequest,
				Data = GetByteData(_request),
				ParentGuid = _request.ParentObjectGuid,
				ParentObjectType = BiomeObjectTypeID.SystemUserArchived,
				StorageFormat = DataStorageFormat.QueuedObjectSerialized
			};
			return so;
		}

		/// <summary>
		/// Overloads are chosen at compile time, so a caller holding only an IDocument lands here.
		/// This method then dispatches on the runtime type, testing Item first and then Form. Any
		/// other document is passed on as an Inspection through an as-cast.
		/// </summary>
		public static ServerObject GetServerObject(Guid _keysetGuid, IDocument _document)
		{
			if (_document is Item) {
				return GetServerObject(_keysetGuid, _document as Item);
			} else if (_document is Form) {
				return GetServerObject(_keysetGuid, _document as Form);
			} else return GetServerObject(_keysetGuid, _document as Inspection);
		}
	}
}
