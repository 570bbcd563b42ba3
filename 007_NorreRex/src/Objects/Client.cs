/*
 * Holds a client's document-type configuration as a tree rooted at the client: item, inspection,
 * form and workflow types and document groups are kept in flat Guid-keyed "All" dictionaries.
 * IndexClient and IndexGroup link each entry into its parent's child dictionaries, and queue
 * entries whose parent cannot be found yet in a retry dictionary that is replayed after each
 * indexing pass. The Find methods read the flat dictionaries, and IsParent and
 * FindChildDocumentGroups walk ParentObjectGuid links. State travels through QueuedObject:
 * GetQueuedObject writes the flags, GetDeepQueuedObject adds the child dictionaries, and
 * LoadFromQueuedObject reads them back with per-key defaults. Indexing on every Client instance is
 * serialized by one static lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
	/// <summary>
	/// The child and All dictionaries are [NonSerialized], so binary serialization carries only the
	/// flags and ids; the tree itself is carried by the QueuedObject methods or rebuilt by
	/// indexing.
	/// </summary>
	[Serializable]
	public class Client : Party, IBiomeCopy<Client>, IDocumentTypeGroup, INamedObject, IBiomeObject, IDeepQueueSerializable, ISequenceObject, ITrackedObject
	{
		/// <summary>
		/// Direct child groups of the client. IndexGroup fills this when a group's ParentObjectGuid
		/// is null, empty or equal to the client's own Guid.
		/// </summary>
		[NonSerialized]
		private BiomeDictionary<IDocumentTypeGroup> m_ChildDocumentGroups;
		[NonSerialized]
		private BiomeDictionary<IDocumentType> m_ChildDocumentTypes;
		/// <summary>
		/// Round-tripped through QueuedObject under the literal key "ChildObjectFlag".
		/// </summary>
		private BiomeObjectTypeFlags m_ChildObjectFlag;

		#region Constructor

		/// <summary>
		/// Every flag starts false except IsGeospatialEnabled, which starts true.
		/// </summary>
		public Client()
			: base()
		{
			BPDModified = false;
			IsGeospatialEnabled = true;
			IsWorkflowUIEnabled = false;
			EnforceA2E = false;
			CustomWorkflow = false;
			BlobsCustomWorkflow = false;
			AccountPortalLimited = false;
			CloudReporting = false;
			ServerIndexing = false;
			// The IsLibrary setter with false changes ParentObjectGuid only when it currently
			// holds the library marker, so this line does not clear other parent values.
			IsLibrary = false;

			DirectSettings = new BiomeDictionary<Setting>();
			Identifiers = new Dictionary<string, string>();
			// New clients start with SkipPhotos set to "[All]". The copy constructor takes the
			// source's identifiers instead.
			Identifiers.Add("SkipPhotos", "[All]");
			LibraryGuid = Guid.Empty;
		}

		/// <summary>
		/// Builds a copy with an empty Guid, so it is distinct from the source. Each dictionary is
		/// a new instance built from the source's dictionary, so adding or removing entries on the
		/// copy leaves the source's collections unchanged. ParentObjectGuid and EnforceA2E are not
		/// copied, so IsAccountPortal is not carried over. IsLibrary is only re-applied through its
		/// setter.
		/// </summary>
		public Client(Client _source)
		{
			Guid = Guid.Empty;
			Active = _source.Active;
			Description = _source.Description;
			Name = _source.Name;

			CustomWorkflow = _source.CustomWorkflow;
			BlobsCustomWorkflow = _source.BlobsCustomWorkflow;
			BPDModified = _source.BPDModified;
			AccountPortalLimited = _source.AccountPortalLimited;
			CloudReporting = _source.CloudReporting;
			ServerIndexing = _source.ServerIndexing;
			IsLibrary = _source.IsLibrary;

			BlobPointers = new BlobPointerDictionary(_source.BlobPointers);
			// Reading the source's lazy properties means a null source dictionary becomes an empty
			// one here rather than a null.
			ChildDocumentGroups = new BiomeDictionary<IDocumentTypeGroup>(_source.ChildDocumentGroups);
			ChildDocumentTypes = new BiomeDictionary<IDocumentType>(_source.ChildDocumentTypes);
			DirectSettings = new BiomeDictionary<Setting>(_source.DirectSettings);
			Identifiers = new Dictionary<string, string>(_source.Identifiers);

			LibraryGuid = _source.LibraryGuid;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Starts from QueuedObjectHelper.CopyObject and then adds a Copy of each direct child.
		/// Every direct child document type must be an ItemType, and every child group must be a
		/// DocumentTypeGroup, or the cast throws.
		/// </summary>
		public Client Copy()
		{
			Client ret = QueuedObjectHelper.CopyObject(this);

			foreach (IDocumentType docType in ChildDocumentTypes.Values)
			{
				ItemType it = ((ItemType)docType).Copy();
				ret.ChildDocumentTypes.Add(it);
			}

			foreach (IDocumentTypeGroup docGroup in ChildDocumentGroups.Values)
			{
				DocumentTypeGroup dtg = ((DocumentTypeGroup)docGroup).Copy();
				ret.ChildDocumentGroups.Add(dtg);
			}

			return ret;
		}

		/// <summary>
		/// Extends the base record with the type name and the client flags. IsLibrary and
		/// IsAccountPortal are not stored separately, because both are derived from
		/// ParentObjectGuid. The child dictionaries are added only by GetDeepQueuedObject.
		/// </summary>
		public override QueuedObject GetQueuedObject()
		{
			QueuedObject ret = base.GetQueuedObject();
			ret.SetTypeName(GetType());

			ret.Add("ChildObjectFlag", ChildObjectFlag);
			ret.Add(nameof(EnforceA2E), EnforceA2E);
			ret.Add(nameof(CustomWorkflow), CustomWorkflow);
			ret.Add(nameof(BlobsCustomWorkflow), BlobsCustomWorkflow);
			ret.Add(nameof(BPDModified), BPDModified);
			ret.Add(nameof(AccountPortalLimited), AccountPortalLimited);
			ret.Add(nameof(CloudReporting), CloudReporting);
			ret.Add(nameof(ServerIndexing), ServerIndexing);
			ret.Add(nameof(ParentObjectGuid), ParentObjectGuid);
			ret.Add(nameof(LibraryGuid), LibraryGuid);

			return ret;
		}

		/// <summary>
		/// Reads the backing fields directly rather than the lazy properties, so this call creates
		/// no dictionaries.
		/// </summary>
		public QueuedObject GetDeepQueuedObject()
		{
			QueuedObject ret = GetQueuedObject();
			ret.AddDictionary<IDocumentTypeGroup>("ChildDocumentGroups", m_ChildDocumentGroups, true);
			ret.AddDictionary<IDocumentType>("ChildDocumentTypes", m_ChildDocumentTypes, true);

			return ret;
		}

		/// <summary>
		/// Optional keys are checked first. A missing BPDModified key yields true, which is the
		/// opposite of the default constructor's false. A missing AccountPortalLimited key yields
		/// false. ServerIndexing falls back to false through GetBool's default argument. Loaded
		/// child dictionaries are not entered into the All dictionaries, so an indexing call is
		/// needed before the Find methods can see them.
		/// </summary>
		public override void LoadFromQueuedObject(QueuedObject _queuedObject)
		{
			base.LoadFromQueuedObject(_queuedObject);

			if (_queuedObject.ContainsKey("ChildDocumentGroups") == true)
				m_ChildDocumentGroups = _queuedObject.GetDictionary<IDocumentTypeGroup>("ChildDocumentGroups");
			if (_queuedObject.ContainsKey("ChildDocumentTypes") == true)
				m_ChildDocumentTypes = _queuedObject.GetDictionary<IDocumentType>("ChildDocumentTypes");
			if (_queuedObject.ContainsKey("ChildObjectFlag") == true)
				m_ChildObjectFlag = _queuedObject.GetEnum<BiomeObjectTypeFlags>("ChildObjectFlag");
			if (_queuedObject.ContainsKey("CustomWorkflow") == true)
				CustomWorkflow = _queuedObject.GetBool("CustomWorkflow");
			if (_queuedObject.ContainsKey("BlobsCustomWorkflow") == true)
				BlobsCustomWorkflow = _queuedObject.GetBool("BlobsCustomWorkflow");
			if (_queuedObject.ContainsKey("BPDModified") == true)
				BPDModified = _queuedObject.GetBool("BPDModified");
			else
				BPDModified = true;
			if (_queuedObject.ContainsKey("AccountPortalLimited"))
				AccountPortalLimited = _queuedObject.GetBool("AccountPortalLimited");
			else
				AccountPortalLimited = false;
			// These keys are read without a ContainsKey check, so whatever happens on a missing
			// key is decided by QueuedObject.
			EnforceA2E = _queuedObject.GetBool("EnforceA2E");
			PostalAddressGuid = _queuedObject.GetGuid("PostalAddressGuid");
			PhysicalAddressGuid = _queuedObject.GetGuid("PhysicalAddressGuid");
			CloudReporting = _queuedObject.GetBool("CloudReporting");
			ServerIndexing = _queuedObject.GetBool("ServerIndexing", false);

			// Restoring ParentObjectGuid also restores IsLibrary and IsAccountPortal, since both
			// compare against it.
			ParentObjectGuid = _queuedObject.GetNullableGuid("ParentObjectGuid");
			LibraryGuid = _queuedObject.GetGuid("LibraryGuid");

		}

		#endregion

		#region Properties

		#region ISequenceObject Properties
		/// <summary>
		/// Always reports 0, and assignments are discarded.
		/// </summary>
		public int SequenceNumber
		{
			get
			{
				return 0;
			}

			set
			{
				// ignore -- won't apply
			}
		}

		#endregion

		#region IBiome Properties

		/// <summary>
		/// Maps the interface's Guid onto the base Guid, so both names refer to the same value.
		/// </summary>
		Guid IBiomeObject.Guid
		{
			get
			{
				return Guid;
			}
			set
			{
				Guid = value;
			}
		}

		/// <summary>
		/// Besides a real parent, this can hold the library marker or the account-portal marker.
		/// Setting IsLibrary or IsAccountPortal to true overwrites whichever value was there
		/// before.
		/// </summary>
		public Guid? ParentObjectGuid { get; set; }

		#endregion

		#region IDocumentTypeGroup Properties
		/// <summary>
		/// Never returns null. Assigning null is allowed, and the next get replaces it with an
		/// empty dictionary.
		/// </summary>
		[XmlIgnore]
		public BiomeDictionary<IDocumentTypeGroup> ChildDocumentGroups
		{
			get
			{
				if (m_ChildDocumentGroups == null)
					m_ChildDocumentGroups = new BiomeDictionary<IDocumentTypeGroup>();
				return m_ChildDocumentGroups;
			}
			set
			{
				m_ChildDocumentGroups = value;
			}
		}

		[XmlIgnore]
		public BiomeDictionary<IDocumentType> ChildDocumentTypes
		{
			get
			{
				if (m_ChildDocumentTypes == null)
					m_ChildDocumentTypes = new BiomeDictionary<IDocumentType>();
				return m_ChildDocumentTypes;
			}
			set
			{
				m_ChildDocumentTypes = value;
			}
		}

		public BiomeObjectTypeFlags ChildObjectFlag
		{
			get
			{
				return m_ChildObjectFlag;
			}
			set
			{
				m_ChildObjectFlag = value;
			}
		}

		#endregion

		#region Additional Client Properties
		/// <summary>
		/// Flat, Guid-keyed list of workflow types. The workflow IndexClient overload replaces it
		/// wholesale with the caller's dictionary.
		/// </summary>
		[XmlIgnore]
		public BiomeDictionary<IDocumentType> AllWorkflowTypes
		{
			get
			{
				if (mAllWorkflowTypes == null)
				{
					mAllWorkflowTypes = new BiomeDictionary<IDocumentType>();
				}
				return mAllWorkflowTypes;
			}
			internal set
			{
				mAllWorkflowTypes = value;
			}
		}

		/// <summary>
		/// Filled by IndexClient when _addOrphans is true. Unlike the other All properties, it
		/// returns the field as it stands, with no lazy creation.
		/// </summary>
		[XmlIgnore]
		public BiomeDictionary<IDocumentType> AllOrphans
		{
			get
			{
				return mOrphans;
			}
			internal set
			{
				mOrphans = value;
			}
		}
		/// <summary>
		/// IndexClient assigns the caller's dictionary to the backing field, so the client and the
		/// caller share the same instance afterwards.
		/// </summary>
		[XmlIgnore]
		public BiomeDictionary<IDocumentType> AllItemTypes
		{
			get
			{
				if (mAllItemTypes == null)
				{
					mAllItemTypes = new BiomeDictionary<IDocumentType>();
				}
				return mAllItemTypes;
			}
			internal set
			{
				mAllItemTypes = value;
			}
		}

		[XmlIgnore]
		public BiomeDictionary<IDocumentType> AllInspectionTypes
		{
			get
			{
				if (mAllInspectionTypes == null)
				{
					mAllInspectionTypes = new BiomeDictionary<IDocumentType>();
				}
				return mAllInspectionTypes;
			}
			internal set
			{
				mAllInspectionTypes = value;
			}
		}

		[XmlIgnore]
		public BiomeDictionary<IDocumentTypeGroup> AllDocumentGroups
		{
			get
			{
				if (mAllDocumentGroups == null)
				{
					mAllDocumentGroups = new BiomeDictionary<IDocumentTypeGroup>();
				}
				return mAllDocumentGroups;
			}
			internal set
			{
				mAllDocumentGroups = value;
			}
		}
		[XmlIgnore]
		public BiomeDictionary<IDocumentType> AllFormTypes
		{
			get
			{
				if (mAllFormTypes == null)
				{
					mAllFormTypes = new BiomeDictionary<IDocumentType>();
				}
				return mAllFormTypes;
			}
			internal set
			{
				mAllFormTypes = value;
			}
		}

		/// <summary>
		/// Plain flags that are persisted by GetQueuedObject and LoadFromQueuedObject.
		/// </summary>
		public bool EnforceA2E { get; set; }
		public bool CustomWorkflow { get; set; }
		public bool BlobsCustomWorkflow { get; set; }
		public bool BPDModified { get; set; }
		public bool AccountPortalLimited { get; set; }
		public bool CloudReporting { get; set; }
		public bool ServerIndexing { get; set; }

		public Guid LibraryGuid { get; set; }

		/// <summary>
		/// Derived from ParentObjectGuid. Setting true stores the library marker. Setting false
		/// resets ParentObjectGuid to Guid.Empty only when it held that marker; for example, an
		/// account-portal marker is left in place.
		/// </summary>
		public bool IsLibrary
		{
			get
			{
				return ParentObjectGuid == GuidConstants.LIBRARY_ENT_INDICATOR;
			}
			set
			{
				if (value == true)
				{
					this.ParentObjectGuid = GuidConstants.LIBRARY_ENT_INDICATOR;
				}
				else
				{
					if (ParentObjectGuid == GuidConstants.LIBRARY_ENT_INDICATOR)
					{
						this.ParentObjectGuid = Guid.Empty;
					}
				}
			}
		}

		/// <summary>
		/// True only when all five conditions hold. For example, a non-library client with
		/// LibraryGuid set and a "Verticals" key but no "Packages" key returns false.
		/// </summary>
		public bool UsesLibraryData
		{
			get
			{
				if (Identifiers != null && !IsLibrary && LibraryGuid != Guid.Empty && Identifiers.ContainsKey("Verticals") && Identifiers.ContainsKey("Packages"))
				{
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Works the same way as IsLibrary but with the account-portal marker. Setting either
		/// property to true therefore clears the other.
		/// </summary>
		public bool IsAccountPortal
		{
			get
			{
				return ParentObjectGuid == GuidConstants.APP_STORE_ENT_INDICATOR;
			}
			set
			{
				if (value == true)
				{
					this.ParentObjectGuid = GuidConstants.APP_STORE_ENT_INDICATOR;
				}
				else
				{
					if (ParentObjectGuid == GuidConstants.APP_STORE_ENT_INDICATOR)
					{
						this.ParentObjectGuid = Guid.Empty;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// These [NonSerialized] fields come back null after binary deserialization, because field
		/// initializers do not run then. The lazy getters recreate most of them, and IndexGroup
		/// recreates mIndexRetry.
		/// </summary>
		[NonSerialized]
		private BiomeDictionary<IDocumentType> mAllItemTypes = new BiomeDictionary<IDocumentType>();
		[NonSerialized]
		private BiomeDictionary<IDocumentType> mAllInspectionTypes = new BiomeDictionary<IDocumentType>();
		[NonSerialized]
		private BiomeDictionary<IDocumentTypeGroup> mAllDocumentGroups = new BiomeDictionary<IDocumentTypeGroup>();
		[NonSerialized]
		private BiomeDictionary<IDocumentType> mAllFormTypes = new BiomeDictionary<IDocumentType>();
		/// <summary>
		/// Groups that failed to index because their parent was not found or an exception was
		/// thrown. Entries are keyed by Guid, so each group is queued at most once.
		/// RetryFailedIndexings replays them.
		/// </summary>
		[NonSerialized]
		private BiomeDictionary<IDocumentTypeGroup> mIndexRetry = new BiomeDictionary<IDocumentTypeGroup>();
		[NonSerialized]
		private BiomeDictionary<IDocumentType> mAllWorkflowTypes = new BiomeDictionary<IDocumentType>();
		[NonSerialized]
		private BiomeDictionary<IDocumentType> mOrphans = new BiomeDictionary<IDocumentType>();

		#region Helpers
		/// <summary>
		/// Tries item, form, inspection and then workflow types, and returns the first hit or null.
		/// FindDocumentType tries form types first, so the two only disagree when one Guid appears
		/// in more than one dictionary.
		/// </summary>
		public IDocumentType GetDocumentType(Guid _guid)
		{
			IDocumentType idt = FindItemType(_guid);

			if (idt == null)
			{
				idt = FindFormType(_guid);

				if (idt == null)
				{
					idt = FindInspectionType(_guid);

					if (idt == null)
					{
						idt = FindWorkflowType(_guid);
					}
				}
			}

			return idt;
		}

		/// <summary>
		/// The "as" cast returns null for an entry under that key that is not a WorkflowType.
		/// </summary>
		public WorkflowType FindWorkflowType(Guid workflowTypeGuid)
		{
			if (AllWorkflowTypes.ContainsKey(workflowTypeGuid))
			{
				return AllWorkflowTypes[workflowTypeGuid] as WorkflowType;
			}
			else
			{
				return null;
			}
		}

		public ItemType FindItemType(Guid itemTypeGuid)
		{
			if (AllItemTypes.ContainsKey(itemTypeGuid))
			{
				return AllItemTypes[itemTypeGuid] as ItemType;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Linear scan using case-sensitive string equality, returning the first match in
		/// enumeration order. Every entry must be an ItemType, or the foreach cast throws.
		/// </summary>
		public ItemType FindItemType(string name)
		{
			ItemType it = null;

			foreach (ItemType item in AllItemTypes.Values)
			{
				if (item.Name == name)
				{
					it = item;
					break;
				}
			}

			return it;
		}

		public WorkflowType FindWorkflowType(string name)
		{
			WorkflowType it = null;

			foreach (WorkflowType item in AllWorkflowTypes.Values)
			{
				if (item.Name == name)
				{
					it = item;
					break;
				}
			}

			return it;
		}

		public InspectionType FindInspectionType(Guid inspectionTypeGuid)
		{
			if (AllInspectionTypes.ContainsKey(inspectionTypeGuid))
			{
				return AllInspectionTypes[inspectionTypeGuid] as InspectionType;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Searches document groups only, not types.
		/// </summary>
		public IDocumentTypeGroup FindDocumentGroup(Guid _documentGuid)
		{
			if (AllDocumentGroups.ContainsKey(_documentGuid))
			{
				return AllDocumentGroups[_documentGuid];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Dispatches on exact runtime type equality, so a subclass of ItemType falls through to
		/// the document-group lookup. IndexGroup calls this with _group.GetType() to find an
		/// already-indexed copy of a group.
		/// </summary>
		public IDocumentTypeGroup FindDocumentGroup(Guid _documentGuid, Type _groupType)
		{
			if (_groupType == typeof(ItemType))
			{
				return FindItemType(_documentGuid);
			}
			if (_groupType == typeof(InspectionType))
			{
				return FindInspectionType(_documentGuid);
			}
			if (_groupType == typeof(FormType))
			{
				return FindFormType(_documentGuid);
			}
			if (_groupType == typeof(WorkflowType))
			{
				return FindWorkflowType(_documentGuid);
			}
			else
			{
				return FindDocumentGroup(_documentGuid);
			}
		}

		public FormType FindFormType(Guid formTypeGuid)
		{
			if (AllFormTypes.ContainsKey(formTypeGuid))
			{
				return mAllFormTypes[formTypeGuid] as FormType;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Document groups are not searched. A Guid found in none of the four type dictionaries
		/// gives null.
		/// </summary>
		public IDocumentType FindDocumentType(Guid _documentTypeGuid)
		{
			IDocumentType ret = FindFormType(_documentTypeGuid);
			if (ret != null)
			{
				return ret;
			}

			ret = FindItemType(_documentTypeGuid);
			if (ret != null)
			{
				return ret;
			}

			ret = FindInspectionType(_documentTypeGuid);
			if (ret != null)
			{
				return ret;
			}

			ret = FindWorkflowType(_documentTypeGuid);
			return ret;
		}

		/// <summary>
		/// Same search order as FindDocumentType, with document groups tried last. This lets
		/// IsParent step up through plain groups as well as types.
		/// </summary>
		public IDocumentTypeGroup FindIDocumentTypeGroup(Guid _documentTypeGuid)
		{
			IDocumentTypeGroup ret = FindFormType(_documentTypeGuid);
			if (ret != null)
			{
				return ret;
			}

			ret = FindItemType(_documentTypeGuid);
			if (ret != null)
			{
				return ret;
			}

			ret = FindInspectionType(_documentTypeGuid);
			if (ret != null)
			{
				return ret;
			}

			ret = FindWorkflowType(_documentTypeGuid);
			if (ret != null)
			{
				return ret;
			}

			ret = FindDocumentGroup(_documentTypeGuid);
			return ret;
		}

		/// <summary>
		/// True when _parent is a strict ancestor of _child. The _child must be a document type, so
		/// passing a group Guid returns false. The walk stops at a null or empty parent, at the
		/// client's Guid, or at an unknown Guid. Example: form F under inspection I, under item T,
		/// under client C. IsParent(F, T) checks I, then T, and returns true. IsParent(F, C) stops
		/// when the parent becomes C and returns false.
		/// </summary>
		public bool IsParent(Guid _child, Guid _parent)
		{
			IDocumentType itChild = FindDocumentType(_child);
			if (null == itChild)
			{
				System.Diagnostics.Debug.WriteLine("Client.IsParent FindDocumentType returned null for unknown reason. This should never have happened. Just FYI. JQD 2008-09-23");
				System.Diagnostics.Debug.WriteLine("Child: " + _child.ToString() + " Parent: " + _parent.ToString());
				return false;
			}

			Guid? parent = itChild.ParentObjectGuid;
			IDocumentTypeGroup idt = null;

			while (false == GuidHelper.IsNullOrEmpty(parent) && parent.Value != Guid)
			{
				idt = FindIDocumentTypeGroup(parent.Value);

				if (null == idt)
				{
					break;
				}

				parent = idt.ParentObjectGuid;
				if (idt.Guid == _parent)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Equal Guids count as related even when neither is known. Otherwise the result is true
		/// only when one is an ancestor of the other, so siblings are not related.
		/// </summary>
		public bool AreDocumentTypesRelated(Guid _source, Guid _dest)
		{
			if (_source == _dest)
			{
				return true;
			}

			if (IsParent(_dest, _source) == true || IsParent(_source, _dest) == true)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// A null or empty parent Guid resolves to the client itself. Otherwise groups, inspection,
		/// item and workflow types are searched, but form types are not, so a form-type parent
		/// yields null. A parent equal to the client's Guid is matched only by IndexGroup's own
		/// check before this call.
		/// </summary>
		public IDocumentTypeGroup FindParentDocumentGroup(IDocumentTypeGroup _childDocGroup)
		{
			IDocumentTypeGroup parentGroup = null;

			if (GuidHelper.IsNullOrEmpty(_childDocGroup.ParentObjectGuid))
			{
				return this;
			}

			parentGroup = FindDocumentGroup(_childDocGroup.ParentObjectGuid.Value);
			if (parentGroup == null)
			{
				parentGroup = FindInspectionType(_childDocGroup.ParentObjectGuid.Value);
			}
			if (parentGroup == null)
			{
				parentGroup = FindItemType(_childDocGroup.ParentObjectGuid.Value);
			}
			if (parentGroup == null)
			{
				parentGroup = FindWorkflowType(_childDocGroup.ParentObjectGuid.Value);
			}
			return parentGroup;
		}

		/// <summary>
		/// Builds a new dictionary of every flat entry whose ParentObjectGuid equals the parent's
		/// Guid. A Client or FormType parent always gets an empty result. Any other parent is
		/// matched against groups, item, inspection and form types. Workflow types are scanned only
		/// when the parent is a WorkflowType.
		/// </summary>
		public BiomeDictionary<IDocumentTypeGroup> FindChildDocumentGroups(IDocumentTypeGroup _parentGroup)
		{
			BiomeDictionary<IDocumentTypeGroup> childGroups = new BiomeDictionary<IDocumentTypeGroup>();

			if (!(_parentGroup is Client) && !(_parentGroup is FormType))
			{
				// add sub-group first
				foreach (IDocumentTypeGroup group in AllDocumentGroups.Values)
				{
					if (group.ParentObjectGuid != null
						&& group.ParentObjectGuid.Value == _parentGroup.Guid)
					{
						childGroups.Add(group);
					}
				}

				if (_parentGroup is ItemType || _parentGroup != null)
				{
					// add ITs
					foreach (IDocumentType type in AllItemTypes.Values)
					{
						if (type.ParentObjectGuid != null
							&& type.ParentObjectGuid.Value == _parentGroup.Guid)
						{
							childGroups.Add(type);
						}
					}
				}

				if (_parentGroup is ItemType || _parentGroup is InspectionType || _parentGroup != null)
				{
					// add ISs
					foreach (IDocumentType type in AllInspectionTypes.Values)
					{
						if (type.ParentObjectGuid != null
							&& type.ParentObjectGuid.Value == _parentGroup.Guid)
						{
							childGroups.Add(type);
						}
					}
				}

				if (_parentGroup is InspectionType || _parentGroup != null)
				{
					// add FTs
					foreach (IDocumentType type in AllFormTypes.Values)
					{
						if (type.ParentObjectGuid != null
							&& type.ParentObjectGuid.Value == _parentGroup.Guid)
						{
							childGroups.Add(type);
						}
					}
				}
				if (_parentGroup is WorkflowType)
				{
					// add WorkflowTypes
					foreach (WorkflowType type in AllWorkflowTypes.Values)
					{
						if (type.ParentObjectGuid != null && type.ParentObjectGuid.Value == _parentGroup.Guid)
						{
							childGroups.Add(type);
						}
					}
				}
			}


			return childGroups;
		}


		#endregion

		#region Index
		/// <summary>
		/// Copies the client and every entry of each All dictionary with CopyObject, then indexes
		/// the copy so its child links point at the copied objects rather than the originals.
		/// Inactive entries stay in the copy's flat dictionaries but are not linked, because both
		/// IndexClient calls pass false for inactives. Each entry must be castable to its
		/// dictionary's class, or the cast throws.
		/// </summary>
		public Client ExtendedCopy()
		{
			// First, do a deep copies of all objects
			Client ret = QueuedObjectHelper.CopyObject(this);

			foreach (IDocumentType type in AllItemTypes.Values)
			{
				IDocumentType typeCopy = QueuedObjectHelper.CopyObject((ItemType)type);
				ret.AllItemTypes.Add(typeCopy);
			}
			foreach (IDocumentType type in AllFormTypes.Values)
			{
				IDocumentType typeCopy = QueuedObjectHelper.CopyObject((FormType)type);
				ret.AllFormTypes.Add(typeCopy);
			}
			foreach (IDocumentType type in AllInspectionTypes.Values)
			{
				IDocumentType typeCopy = QueuedObjectHelper.CopyObject((InspectionType)type);
				ret.AllInspectionTypes.Add(typeCopy);
			}
			foreach (IDocumentTypeGroup group in AllDocumentGroups.Values)
			{
				DocumentTypeGroup groupCopy = QueuedObjectHelper.CopyObject((DocumentTypeGroup)group);
				ret.AllDocumentGroups.Add(groupCopy);
			}
			foreach (IDocumentType type in AllWorkflowTypes.Values)
			{
				WorkflowType wfType = QueuedObjectHelper.CopyObject((WorkflowType)type);
				ret.AllWorkflowTypes.Add(wfType);
			}

			// Then index
			ret.IndexClient(ret.AllItemTypes, ret.AllInspectionTypes, ret.AllFormTypes, ret.AllDocumentGroups, false);
			ret.IndexClient(ret.AllWorkflowTypes, false);

			return ret;
		}

		/// <summary>
		/// Same as the six-argument overload with inactive entries skipped.
		/// </summary>
		public void IndexClient(BiomeDictionary<IDocumentType> _allITs,
			BiomeDictionary<IDocumentType> _allInspectionTypes,
			BiomeDictionary<IDocumentType> _allFTs,
			BiomeDictionary<IDocumentTypeGroup> _allDocumentGroups,
			bool _addOrphans)
		{
			IndexClient(_allITs, _allInspectionTypes, _allFTs, _allDocumentGroups, false, _addOrphans);
		}

		/// <summary>
		/// Replaces the four flat dictionaries with the caller's instances (null is allowed) and
		/// links each active entry under its parent. Types are linked before groups, and then one
		/// retry pass relinks what failed. An entry that fails is recorded as an orphan only when
		/// its parent Guid is not any item, inspection or form type. If the parent is one of those,
		/// the entry waits in the retry queue instead. mOrphans is only added to here, never
		/// cleared.
		/// </summary>
		public void IndexClient(BiomeDictionary<IDocumentType> _allITs,
			BiomeDictionary<IDocumentType> _allInspectionTypes,
			BiomeDictionary<IDocumentType> _allFTs,
			BiomeDictionary<IDocumentTypeGroup> _allDocumentGroups, bool _allowInactives, bool _addOrphans)
		{
			// m_objIndexingLock is static, so indexing on all Client instances is serialized. C#
			// lock is re-entrant, so the nested IndexGroup calls that lock again on the same
			// thread do not block.
			lock (m_objIndexingLock)
			{
				mAllItemTypes = _allITs;
				mAllInspectionTypes = _allInspectionTypes;
				mAllFormTypes = _allFTs;
				mAllDocumentGroups = _allDocumentGroups;

				BiomeDictionary<IDocumentType> allChildren = new BiomeDictionary<IDocumentType>();
				if (_allITs != null)
				{
					allChildren.AddRange(_allITs);
				}

				if (_allInspectionTypes != null)
				{
					allChildren.AddRange(_allInspectionTypes);
				}

				if (_allFTs != null)
				{
					allChildren.AddRange(_allFTs);
				}

				if (_allITs != null)
				{
					foreach (IDocumentType idt in _allITs.Values)
					{
						if (idt.Active || _allowInactives)
						{
							// If the parent is not legit, it is an orphan
							if (IndexGroup<IDocumentType>(idt, false, false, _allowInactives) == false)
							{
								if (_addOrphans == true && allChildren.ContainsKey(idt.ParentObjectGuid) == false)
								{
									mOrphans.Add(idt);
								}
							}
						}
					}
				}
				if (_allInspectionTypes != null)
				{
					foreach (IDocumentType idt in _allInspectionTypes.Values)
					{
						if (idt.Active || _allowInactives)
						{
							if (IndexGroup<IDocumentType>(idt, false, false, _allowInactives) == false)
							{
								if (_addOrphans == true && allChildren.ContainsKey(idt.ParentObjectGuid) == false)
								{
									mOrphans.Add(idt);
								}
							}
						}
					}
				}
				if (_allFTs != null)
				{
					foreach (IDocumentType idt in _allFTs.Values)
					{
						if (idt.Active || _allowInactives)
						{
							if (IndexGroup<IDocumentType>(idt, false, false, _allowInactives) == false)
							{
								if (_addOrphans == true && allChildren.ContainsKey(idt.ParentObjectGuid) == false)
								{
									mOrphans.Add(idt);
								}
							}
						}
					}
				}

				if (_allDocumentGroups != null)
				{
					foreach (IDocumentTypeGroup group in _allDocumentGroups.Values)
					{
						if (group.Active || _allowInactives)
						{
							IndexGroup<IDocumentTypeGroup>(group, false, false, _allowInactives);
						}
					}
				}

				RetryFailedIndexings(false);
			}
		}

		/// <summary>
		/// The second parameter here is _allowInactives, not _addOrphans. Every value must be a
		/// WorkflowType, or the foreach cast throws. No orphans are tracked for workflow types.
		/// </summary>
		public void IndexClient(BiomeDictionary<IDocumentType> _allWFTs, bool _allowInactives)
		{
			lock (m_objIndexingLock)
			{
				mAllWorkflowTypes = _allWFTs;

				if (_allWFTs != null)
				{
					foreach (WorkflowType group in _allWFTs.Values)
					{
						if (group.Active || _allowInactives)
						{
							IndexGroup<IDocumentType>(group, false, false, _allowInactives);
						}
					}
				}

				RetryFailedIndexings(false);
			}
		}


		/// <summary>
		/// Single-group entry point: links the group, adds it to its All dictionary and retries
		/// queued failures. T decides the link slot: exactly IDocumentType links into
		/// ChildDocumentTypes, and any other T links into ChildDocumentGroups.
		/// </summary>
		public bool IndexGroup<T>(IDocumentTypeGroup _group)
		{
			lock (m_objIndexingLock)
			{
				return IndexGroup<T>(_group, true, true);
			}
		}

		public bool IndexGroup<T>(IDocumentTypeGroup _group, bool _bRetryFailures, bool _addToAlls)
		{
			return IndexGroup<T>(_group, _bRetryFailures, _addToAlls, false);
		}

		/// <summary>
		/// First unlinks any already-indexed copy from its current parent, so a group whose parent
		/// changed is not left under the old one. It then picks the parent: the client when the
		/// parent Guid is null, empty or the client's Guid; the existing parent when the parent
		/// Guid is unchanged; otherwise a fresh lookup. Returns false when the parent is missing or
		/// an exception is thrown.
		/// </summary>
		public bool IndexGroup<T>(IDocumentTypeGroup _group, bool _bRetryFailures, bool _addToAlls, bool _allowInactives)
		{
			lock (m_objIndexingLock)
			{
				if (mIndexRetry == null)
				{
					mIndexRetry = new BiomeDictionary<IDocumentTypeGroup>();
				}

				bool bFail = false;
				bool bSuccess = true;
				try
				{
					// In the da case where someone has deleted the parent then indexed then the parent at the
					// time will still be listed in the parent. Therefore, see if the group already exists and
					// and if so, remove it so it can be seemlessly added by normal channels

					IDocumentTypeGroup existingParent = null;
					IDocumentTypeGroup thisGroup = FindDocumentGroup(_group.Guid, _group.GetType());
					if (thisGroup != null)
					{
						existingParent = FindParentDocumentGroup(thisGroup);

						if (existingParent != null)
						{
							if (typeof(T) == typeof(IDocumentType))
							{
								existingParent.ChildDocumentTypes.Remove(thisGroup.Guid);
							}
							else
							{
								existingParent.ChildDocumentGroups.Remove(thisGroup.Guid);
							}
						}
					}

					IDocumentTypeGroup parentGroup = null;

					// Get the group's parent, except if it is null or the client.
					// In this case, set the parent group to the Client.
					// If the parent is unchanged, the existing parent is kept.
					if (GuidHelper.IsNullOrEmpty(_group.ParentObjectGuid) || _group.ParentObjectGuid == this.Guid)
					{
						parentGroup = this;
					}
					else if (thisGroup != null && _group.ParentObjectGuid == thisGroup.ParentObjectGuid)
					{
						parentGroup = existingParent;
					}
					else
					{
						parentGroup = FindParentDocumentGroup(_group);
					}

					// An active group with no parent found is marked as failed and waits in
					// mIndexRetry until its parent is indexed.
					if (_group.Active || _allowInactives)
					{
						if (parentGroup == null)
						{
							// if we failed to find the parent, then we have no parent and are
							// in the queue for adding when the parent is added to client
							bFail = true;
						}
						else
						{
							// parent was found index group for real
							if (typeof(T) == typeof(IDocumentType))
							{
								parentGroup.ChildDocumentTypes.Add(_group as IDocumentType);
							}
							else
							{
								parentGroup.ChildDocumentGroups.Add(_group);
							}

							// The following removes and re-adds the children so the full
							// path below this group is rebuilt.
							_group.ChildDocumentTypes.Clear();
							_group.ChildDocumentGroups.Clear();

							foreach (IDocumentTypeGroup child in FindChildDocumentGroups(_group).Values)
							{
								if (child is IDocumentType)
								{
									_group.ChildDocumentTypes.Add(child as IDocumentType);
								}
								else
								{
									_group.ChildDocumentGroups.Add(child);
								}
							}
						}
					}
					else
					{
						// An inactive group is unlinked from its parent, and its whole subtree is
						// dropped from the flat dictionaries.
						System.Diagnostics.Debug.WriteLine($"{_group.Name} is no longer in use and will not be part of the final configuration.");

						if (parentGroup != null)
						{
							if (typeof(T) == typeof(IDocumentType))
							{
								parentGroup.ChildDocumentTypes.Remove(_group as IDocumentType);
							}
							else
							{
								parentGroup.ChildDocumentGroups.Remove(_group);
							}
						}

						RemoveFromAlls(_group);
					}
				}
				catch (Exception ex)
				{
					if (_group != null)
						System.Diagnostics.Debug.WriteLine("IndexGroup call for: " + _group.Guid.ToString() + "\r Name: " + _group.Name + "\r Parent Guid: " + _group.ParentObjectGuid.ToString());
					System.Diagnostics.Debug.WriteLine("IndexGroup: " + ex.Message);
					bFail = true;
				}
				finally
				{
					// Runs on every path, including failure, so with _addToAlls the group is still
					// findable by Guid and a later retry can link it.
					if (_addToAlls)
					{
						AddToAlls(_group);
					}

					if (bFail)
					{
						// During a retry pass the group is already queued, so this check keeps the
						// retry dictionary from being modified while it is being enumerated.
						if (!mIndexRetry.ContainsKey(_group.Guid))
						{
							mIndexRetry.Add(_group);
						}
						bSuccess = false;
					}
					// RetryFailedIndexings calls back with _bRetryFailures false, so the recursion
					// is one level deep.
					if (_bRetryFailures)
					{
						RetryFailedIndexings(_addToAlls);
					}
				}

				return bSuccess;
			}
		}

		/// <summary>
		/// Breadth-first walk through the child dictionaries, removing each node from every flat
		/// dictionary whose type it matches. The checks are separate "if"s, so an object matching
		/// several types is removed from each. The parent links of the nodes are not touched.
		/// </summary>
		private void RemoveFromAlls(IDocumentTypeGroup _group)
		{
			Queue<IDocumentTypeGroup> removalQueue = new Queue<IDocumentTypeGroup>();
			removalQueue.Enqueue(_group);
			while (removalQueue.Count > 0)
			{
				IDocumentTypeGroup group = removalQueue.Dequeue();

				// Queue up the child objects
				foreach (IDocumentType child in group.ChildDocumentTypes.Values)
				{
					removalQueue.Enqueue(child);
				}
				foreach (IDocumentTypeGroup childGroup in group.ChildDocumentGroups.Values)
				{
					removalQueue.Enqueue(childGroup);
				}

				// Remove it from appropriate top level dictionary
				if (group is ItemType)
				{
					AllItemTypes.Remove(group.Guid);
				}
				if (group is InspectionType)
				{
					AllInspectionTypes.Remove(group.Guid);
				}
				if (group is FormType)
				{
					AllFormTypes.Remove(group.Guid);
				}
				if (group is DocumentTypeGroup)
				{
					AllDocumentGroups.Remove(group.Guid);
				}
				if (group is WorkflowType)
				{
					AllWorkflowTypes.Remove(group.Guid);
				}
			}
		}

		/// <summary>
		/// The first matching type wins. Anything that is not an item, inspection, form or workflow
		/// type goes into AllDocumentGroups.
		/// </summary>
		private void AddToAlls(IDocumentTypeGroup _group)
		{
			if (_group is ItemType)
			{
				AllItemTypes.Add(_group as ItemType);
			}
			else if (_group is InspectionType)
			{
				AllInspectionTypes.Add(_group as InspectionType);
			}
			else if (_group is FormType)
			{
				AllFormTypes.Add(_group as FormType);
			}
			else if (_group is WorkflowType)
			{
				AllWorkflowTypes.Add(_group as WorkflowType);
			}
			else
			{
				AllDocumentGroups.Add(_group);
			}
		}

		/// <summary>
		/// Makes one pass over the queue without nested retries, then removes the successes after
		/// the loop, because removing during the foreach would break the enumeration. A group whose
		/// parent is linked later in the same pass stays queued until the next indexing call.
		/// </summary>
		private void RetryFailedIndexings(bool _bAddToAlls)
		{
			if (mIndexRetry == null)
			{
				mIndexRetry = new BiomeDictionary<IDocumentTypeGroup>();
				return;
			}

			List<IDocumentTypeGroup> removalList = new List<IDocumentTypeGroup>();
			foreach (IDocumentTypeGroup group in mIndexRetry.Values)
			{
				bool bSuccess = true;
				if (group is IDocumentType)
				{
					bSuccess = IndexGroup<IDocumentType>(group, false, _bAddToAlls);
				}
				else
				{
					bSuccess = IndexGroup<IDocumentTypeGroup>(group, false, _bAddToAlls);
				}

				if (bSuccess)
				{
					removalList.Add(group);
				}
			}
			foreach (IDocumentTypeGroup group in removalList)
			{
				mIndexRetry.Remove(group.Guid);
			}
		}
		#endregion
		#endregion

		#region Refactor

		/// <summary>
		/// Links the type under its parent only when the parent Guid is a key in the given
		/// dictionary; otherwise it does nothing. These four overloads only touch the dictionaries
		/// passed in, not the client's own.
		/// </summary>
		public void AddDocumentType(IDocumentType _documentType, BiomeDictionary<IDocumentTypeGroup> _documentGroups)
		{
			if (_documentGroups.ContainsKey(_documentType.ParentObjectGuid) == true)
			{
				_documentGroups[_documentType.ParentObjectGuid.Value].ChildDocumentTypes.Add(_documentType);
			}
		}

		public void AddDocumentType(IDocumentType _documentType, BiomeDictionary<IDocumentType> _documentTypes)
		{
			if (_documentTypes.ContainsKey(_documentType.ParentObjectGuid) == true)
			{
				_documentTypes[_documentType.ParentObjectGuid.Value].ChildDocumentTypes.Add(_documentType);
			}
		}

		public void AddDocumentGroup(IDocumentTypeGroup _documentGroup, BiomeDictionary<IDocumentTypeGroup> _documentGroups)
		{
			if (_documentGroups.ContainsKey(_documentGroup.ParentObjectGuid) == true)
			{
				_documentGroups[_documentGroup.ParentObjectGuid.Value].ChildDocumentGroups.Add(_documentGroup);
			}
		}

		public void AddDocumentGroup(IDocumentTypeGroup _documentGroup, BiomeDictionary<IDocumentType> _documentTypes)
		{
			if (_documentTypes.ContainsKey(_documentGroup.ParentObjectGuid) == true)
			{
				_documentTypes[_documentGroup.ParentObjectGuid.Value].ChildDocumentGroups.Add(_documentGroup);
			}
		}

		#endregion

		#region ITrackedObject

		/// <summary>
		/// Always null, and assignments are discarded.
		/// </summary>
		public BiomeObjectTypeID? ParentObjectTypeID
		{
			get
			{
				return null;
			}
			set
			{
			}
		}


		#endregion

		[NonSerialized]
		private static readonly List<Guid> m_ChangeGuids = new List<Guid>();

		/// <summary>
		/// Static, so a single lock guards indexing for every Client instance.
		/// </summary>
		[NonSerialized]
		private static object m_objIndexingLock = new object();
	}
}
