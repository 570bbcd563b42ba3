/*
 * Holds the client being worked on and flattens its document type tree into guid-keyed indexes of
 * question type containers, question types, question type groups and triggers, so lookups and
 * parent walks need no tree traversal. The constructor loads the client through the overridable
 * LoadClient and fills these indexes by mutual recursion: containers yield groups and question
 * types, question types yield triggers, and triggers with a question action yield further
 * containers. List types, list type groups and system users come from managers reached through
 * MobileCoreController; some are cached lazily and others are fetched again on every read. Changes
 * are queued on a SaveController and written by SaveClient, which can also flag every party for a
 * cache rebuild. HandleBiomeObject indexes objects that arrive after loading, and
 * HandleDeletedObject removes deleted ones from the matching dictionaries.
 */
using System;
using System.Collections.Generic;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Factories;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Interfaces.Actions;
using NorreRex.LocalStorage.DAOs;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Controllers;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.Objects.Shells;

namespace NorreRex.UI.PresentationLayer
{
    /// <summary>
    /// Most getters here delegate to managers obtained from MobileCoreController.GetInstance(); the
    /// question indexes below are filled and held by this instance.
    /// </summary>
    public class plBaseClientUI : PresentationLayerBase, IClientDataProvider
    {
        // Private Instance variables
        protected Client m_client;
        /// <summary>
        /// Guid-keyed indexes filled by the populate methods during loading and by
        /// HandleBiomeObject; ClearClient replaces them with empty dictionaries.
        /// </summary>
        private BiomeDictionary<QuestionTypeGroup> m_AllQuestionTypeGroups = new BiomeDictionary<QuestionTypeGroup>();
        private BiomeDictionary<QuestionType> m_QuestionTypeObjects = new BiomeDictionary<QuestionType>();
        private BiomeDictionary<QuestionType> m_AllQuestionTypes = new BiomeDictionary<QuestionType>();
        private BiomeDictionary<IQuestionTypeContainer> m_allQuestionTypeContainers = new BiomeDictionary<IQuestionTypeContainer>();
        private BiomeDictionary<BiomeTrigger> m_AllTriggers = new BiomeDictionary<BiomeTrigger>();
        /// <summary>
        /// Set by SetAllPartiesToRebuildCache and read by SaveClient; only RetrieveClient clears
        /// it, so once set it stays set across later saves until the client is loaded again.
        /// </summary>
        private bool m_setAllPartiesToRebuildCache;
        protected SaveController m_saveController;
        /// <summary>
        /// Backs WorkingIndexedClient; when it is null, SharedIndexedClient falls back to the core
        /// controller's current indexed client.
        /// </summary>
        protected static plBaseClientUI WorkingClientUI { set; get; }

        protected plBaseClientUI()
        {
            // LoadClient is virtual, so an override runs inside this constructor before any
            // derived constructor body. It can rely on field initializers and m_saveController,
            // but not on state that a derived constructor assigns.
            m_saveController = new SaveController(this);
            RetrieveClient();
        }

        /// <summary>
        /// This can be used by anyone who wants access to the client
        /// most of the time this is now the client that you are working
        /// on at the moment. This ie WorkingIndexedClient ?? CurrentIndexedClient
        /// </summary>
        public static Client SharedIndexedClient
        {
            get
            {
                // The working client wins; the cached CurrentIndexedClient is used only when no
                // working UI is set or its client field is null.
                Client returnClient = WorkingIndexedClient;
                if (returnClient == null)
                {
                    returnClient = MobileCoreController.GetInstance().MemoryCachedObjects.CurrentIndexedClient;
                }
                return returnClient;
            }
        }
        public static Client WorkingIndexedClient
        {
            get
            {
                if (WorkingClientUI != null)
                {
                    // Reads the field, not the Client property, so a cleared client is returned as
                    // null here and is not reloaded.
                    return WorkingClientUI.m_client;
                }
                return null;
            } 
        }

       

        public void AddModifiedObject(AbstractObject _modifiedObject)
        {
            // Objects queued here are written only when SaveClient runs.
            SaveController.AddToSave(_modifiedObject);
        }

        public SaveController SaveController
        {
            get { return m_saveController; }
        }

        public Client Client
        {
            get
            {
                // After ClearClient this reloads the client and also repopulates the question
                // indexes through RetrieveClient.
                if (m_client == null)
                {
                    RetrieveClient();
                }
                return m_client;
            }
        }
        public BiomeDictionary<IDocumentType> AllItemTypes
        {
            // Uses m_client directly, so unlike AllDocumentGroups it does not reload after
            // ClearClient and needs the client to be loaded.
            get { return m_client.AllItemTypes; }
        }
        public BiomeDictionary<BiomeTrigger> AllTriggers
        {
            get { return m_AllTriggers; }
        }


        public BiomeDictionary<IDocumentType> AllWorkflowTypes
        {
            get { return m_client.AllWorkflowTypes; }
        }

        public BiomeDictionary<SystemUser> AllSystemUsers
        {
            get
            {
                // Fetched from PartyManager on each read; nothing is cached here.
                return MobileCoreController.GetInstance().PartyManager.GetAllSystemUsers();
            }
        }

       
        public BiomeDictionary<IDocumentTypeGroup> AllDocumentGroups
        {
            // Goes through the Client property, so a cleared client is reloaded first.
            get { return Client.AllDocumentGroups; }
        }
        public BiomeDictionary<IDocumentType> AllFormTypes
        {
            get { return Client.AllFormTypes; }
        }
        public BiomeDictionary<IDocumentType> AllInspectionTypes
        {
            get { return Client.AllInspectionTypes; }
        }

        public BiomeDictionary<QuestionTypeGroup> AllQuestionTypeGroups
        {
            get
            {
                if (m_AllQuestionTypeGroups == null)
                {
                    m_AllQuestionTypeGroups = new BiomeDictionary<QuestionTypeGroup>();
                }
                return m_AllQuestionTypeGroups;
            }
        }
        public BiomeDictionary<QuestionType> QuestionTypeObjects
        {
            get
            {
                if (m_QuestionTypeObjects == null)
                {
                    m_QuestionTypeObjects = new BiomeDictionary<QuestionType>();
                }
                return m_QuestionTypeObjects;
            }
        }

        public BiomeDictionary<QuestionType> AllQuestionTypes
        {
            get
            {
                if (m_AllQuestionTypes == null)
                {
                    m_AllQuestionTypes = new BiomeDictionary<QuestionType>();
                }
                return m_AllQuestionTypes;
            }
        }
        public BiomeDictionary<IQuestionTypeContainer> AllQuestionTypeContainers
        {
            get { return m_allQuestionTypeContainers; }
        }

        /// <summary>
        /// Get the all user defined lists
        /// </summary>
        public BiomeDictionary<ListType> AllUserDefinedLists
        {
            get
            {
                //Build User Defined Lists
                if (m_AllUserDefinedLists == null)
                {
                    // Built on first read and kept afterwards; ClearClient does not reset this
                    // cache. It gathers the list types whose parent guid is a user-defined list
                    // type group.
                    m_AllUserDefinedLists = new BiomeDictionary<ListType>();
                    BiomeDictionary<ListType> listTypes = AllListTypes;
                    foreach (ListTypeGroup listTypeGroup in AllListTypeGroups.Values)
                    {
                        if (listTypeGroup.GroupType == ListTypeGroupType.UserDefined)
                        {
                            // For example, with two groups of types UserDefined and UnitOfMeasure,
                            // only the list types parented by the first group are added here.
                            m_AllUserDefinedLists.AddRange(
                                DictionaryHelper.GetAllObjectsWithParentGuid<ListType>(listTypeGroup.Guid,
                                    listTypes));
                        }
                    }

                    //Add in EMPTY LIST
                    m_AllUserDefinedLists.Add(
                        plList.GetListType(GuidConstants.USER_LIST_TYPE));
                }

                return m_AllUserDefinedLists;
            }
        }

        /// <summary>
        /// Retrieve all List Types in the system
        /// </summary>
        public BiomeDictionary<ListType> AllListTypes
        {
            // Each read asks ListManager again and overwrites m_AllListTypes, then adds the user
            // list type, so a reference taken from an earlier read is not refreshed by later
            // reads.
            get
            {
                //Add in EMPTY LIST
                m_AllListTypes = MobileCoreController.GetInstance().ListManager.GetListTypes();
                m_AllListTypes.Add(
                    plList.GetListType(GuidConstants.USER_LIST_TYPE));
                return m_AllListTypes;
            }
        }



        /// <summary>
        /// Get the all list type groups
        /// </summary>
        public BiomeDictionary<ListTypeGroup> AllListTypeGroups
        {
            get
            {
                if (m_AllListTypeGroups == null)
                {
                    // Loaded once on first read; later reads return the same dictionary, which the
                    // removal methods edit in place.
                    m_AllListTypeGroups = MobileCoreController.GetInstance().ListManager.GetListTypeGroups();
                }
                return m_AllListTypeGroups;
            }
        }

        /// <summary>
        /// Retrieve all unit of Measure List Types in the system
        /// </summary>
        public BiomeDictionary<ListType> AllUnitOfMeasureLists
        {
            get
            {
                // A new dictionary is built on every read from the current list types and the
                // UnitOfMeasure groups; nothing is cached, so edits to a returned dictionary do
                // not carry over to the next read.
                BiomeDictionary<ListType> unitListTypes = new BiomeDictionary<ListType>();
                BiomeDictionary<ListType> listTypes = AllListTypes;
                foreach (ListTypeGroup listTypeGroup in AllListTypeGroups.Values)
                {
                    if (listTypeGroup.GroupType == ListTypeGroupType.UnitOfMeasure)
                    {
                        unitListTypes.AddRange(
                            DictionaryHelper.GetAllObjectsWithParentGuid<ListType>(listTypeGroup.Guid, listTypes));
                    }
                }
                return unitListTypes;
            }
        }

        /// <summary>Removes the list type group, its child groups and their list types</summary>
        public void RemoveListTypeGroup(Guid _guid)
        {
            //I need to create a list of the actual list type groups to be removed
            List<Guid> ltgRemoves = new List<Guid>();
            // The recursive overload only collects group guids. Removal is deferred until the walk
            // over AllListTypeGroups.Values has finished, so the collection is not changed while
            // it is being enumerated.
            RemoveListTypeGroup(_guid, ltgRemoves);
            //Now do the removals of the ltgs
            foreach (Guid ltgToRemove in ltgRemoves)
            {
                // The guard skips guids that were collected but are no longer present.
                if (AllListTypeGroups.ContainsKey(ltgToRemove))
                {
                    AllListTypeGroups.Remove(ltgToRemove);
                }
            }
        }

        /// <summary>Collects the list type group and its child groups, and removes their list types</summary>
        private void RemoveListTypeGroup(Guid _guid, List<Guid> _ltgRemoves)
        {
            // The guid is recorded only if it is a known group, but its child groups are still
            // searched and its list types are still removed when it is not.
            if (AllListTypeGroups.ContainsKey(_guid))
            {
                _ltgRemoves.Add(_guid);
            }

            // Depth-first walk over ParentGroupGuid links. For groups A, then B under A, then C
            // under B, the list fills as [A, B, C], and list types are removed for C first, then
            // B, then A.
            foreach (ListTypeGroup listTypeGroup in AllListTypeGroups.Values)
            {
                if (listTypeGroup.ParentGroupGuid == _guid)
                {
                    RemoveListTypeGroup(listTypeGroup.Guid, _ltgRemoves);
                }
            }
            // Removes the list types directly parented by this group from each of the three list
            // views.
            RemoveListTypeByParent(AllListTypes, _guid);
            RemoveListTypeByParent(AllUnitOfMeasureLists, _guid);
            RemoveListTypeByParent(AllUserDefinedLists, _guid);
        }

        /// <summary>Removes List types by parent</summary>
        public void RemoveListTypeByParent(BiomeDictionary<ListType> _dic, Guid _parentGuid)
        {
            // Matches are collected first and removed in a second pass, so the dictionary is not
            // modified while its Values are enumerated.
            List<ListType> listTypeDelete = new List<ListType>();
            foreach (ListType listType in _dic.Values)
            {
                if (listType.ParentObjectGuid == _parentGuid)
                {
                    listTypeDelete.Add(listType);
                }
            }
            foreach (ListType listType in listTypeDelete)
            {
                _dic.Remove(listType.Guid);
            }
        }

        private void RetrieveClient()
        {
            // Clears the pending party-recache request, since it belonged to the client being
            // replaced.
            m_setAllPartiesToRebuildCache = false;
            LoadClient();
            // This adds to the existing question indexes without clearing them; only ClearClient
            // replaces them with empty ones.
            populate(m_client);
        }

        protected virtual void LoadClient()
        {
            // Subclasses override this to load a different client; RetrieveClient populates the
            // indexes from whatever it assigns to m_client.
            m_client = MobileCoreController.GetInstance().PartyManager.GetClientIndexed();
        }


        private void populate(Client _client)
        {
            // Each document type is passed to the IQuestionTypeContainer overload, which is how
            // every item, inspection, form and workflow type and everything beneath it enters the
            // indexes. Document groups are not walked here.
            foreach (IDocumentType documentType in _client.AllItemTypes.Values)
            {
                populate(documentType);
            }
            foreach (IDocumentType documentType in _client.AllInspectionTypes.Values)
            {
                populate(documentType);
            }
            foreach (IDocumentType documentType in _client.AllFormTypes.Values)
            {
                populate(documentType);
            }
            foreach (IDocumentType documentType in _client.AllWorkflowTypes.Values)
            {
                populate(documentType);
            }
        }

        public void HandleBiomeObject(IBiomeObject _biomeObject)
        {
            // The checks are independent ifs, not else-ifs, so one object can pass through several
            // branches. A document type is indexed as a container, has its child groups and types
            // handled as a document type group, and then gets its type flags set.
            if (_biomeObject is IQuestionTypeContainer)
            {
                populate(_biomeObject as IQuestionTypeContainer);
            }
            if (_biomeObject is QuestionType)
            {
                populateQuestionType(_biomeObject as QuestionType);
            }
            // Child groups and child types are sent back through this method, so a whole group
            // subtree is indexed.
            if (_biomeObject is IDocumentTypeGroup)
            {
                IDocumentTypeGroup _documentTypeGroup = (_biomeObject as IDocumentTypeGroup);
                foreach (IDocumentTypeGroup childDocumentTypeGroup in _documentTypeGroup.ChildDocumentGroups.Values)
                {
                    HandleBiomeObject(childDocumentTypeGroup);
                }
                foreach (IDocumentType childDocumentType in _documentTypeGroup.ChildDocumentTypes.Values)
                {
                    HandleBiomeObject(childDocumentType);
                }
            }
            if (_biomeObject is IDocumentType)
            {
                IDocumentType _documentType = _biomeObject as IDocumentType;
                // Uses m_client directly, so the client has to be loaded when this runs.
                DocumentTypeHelper.SetBiomeObjectTypeFlags(m_client, _documentType);
            }
            // The trigger itself is not added to AllTriggers here; only its actions are handled.
            // Triggers reach that index through their question types.
            if (_biomeObject is BiomeTrigger)
            {
                BiomeTrigger _trigger = _biomeObject as BiomeTrigger;
                foreach (IAction action in _trigger.Actions)
                {
                    HandleBiomeObject(action);
                }
            }
            if (_biomeObject is ItemParameterShell)
            {
                // A shell is unwrapped and its item type is handled as if it had been passed in
                // directly.
                HandleBiomeObject((_biomeObject as ItemParameterShell).ItemType);
            }
        }


        public void HandleDeletedObject(DeletedObject _delObject)
        {
            // Dispatches on the deleted object's type id; a type with no branch is ignored. A
            // deleted list type is removed from all three list views because it may appear in more
            // than one.
            if (_delObject.ObjectTypeID == NorreRex.Objects.Constants.BiomeObjectTypeID.ListType)
            {
                if (AllListTypes.ContainsKey(_delObject.Guid))
                {
                    AllListTypes.Remove(_delObject.Guid);
                }
                if (AllUnitOfMeasureLists.ContainsKey(_delObject.Guid))
                {
                    AllUnitOfMeasureLists.Remove(_delObject.Guid);
                }
                if (AllUserDefinedLists.ContainsKey(_delObject.Guid))
                {
                    AllUserDefinedLists.Remove(_delObject.Guid);
                }
            }
            else if (_delObject.ObjectTypeID == NorreRex.Objects.Constants.BiomeObjectTypeID.ListTypeGroup)
            {
                if (AllListTypeGroups.ContainsKey(_delObject.Guid))
                {
                    AllListTypeGroups.Remove(_delObject.Guid);
                }
            }
            else if (_delObject.ObjectTypeID == NorreRex.Objects.Constants.BiomeObjectTypeID.ItemType)
            {
                if (AllItemTypes.ContainsKey(_delObject.Guid))
                {
                    AllItemTypes.Remove(_delObject.Guid);
                }
            }
            else if (_delObject.ObjectTypeID == NorreRex.Objects.Constants.BiomeObjectTypeID.WorkflowType)
            {
                if (AllWorkflowTypes.ContainsKey(_delObject.Guid))
                {
                    AllWorkflowTypes.Remove(_delObject.Guid);
                }
            }
            else if (_delObject.ObjectTypeID == NorreRex.Objects.Constants.BiomeObjectTypeID.InspectionType)
            {
                if (AllInspectionTypes.ContainsKey(_delObject.Guid))
                {
                    AllInspectionTypes.Remove(_delObject.Guid);
                }
            }
            else if (_delObject.ObjectTypeID == NorreRex.Objects.Constants.BiomeObjectTypeID.FormType)
            {
                if (AllFormTypes.ContainsKey(_delObject.Guid))
                {
                    AllFormTypes.Remove(_delObject.Guid);
                }
            }
            else if (_delObject.ObjectTypeID == NorreRex.Objects.Constants.BiomeObjectTypeID.DocumentTypeGroup)
            {
                if (AllDocumentGroups.ContainsKey(_delObject.Guid))
                {
                    AllDocumentGroups.Remove(_delObject.Guid);
                }
            }
            else if (_delObject.ObjectTypeID == NorreRex.Objects.Constants.BiomeObjectTypeID.SystemUser)
            {
                if (AllSystemUsers.ContainsKey(_delObject.Guid))
                {
                    AllSystemUsers.Remove(_delObject.Guid);
                }
            }
        }

        private void populate(IQuestionTypeContainer _questionTypeContainer)
        {
            // Entry point of the mutual recursion. The container is indexed, then its groups
            // (which are containers in turn) and its question types, whose triggers may lead back
            // here through question actions.
            m_allQuestionTypeContainers.Add(_questionTypeContainer);
            PopulateQuestionTypeGroups(_questionTypeContainer.QuestionTypeGroups);
            PopulateQuestionTypes(_questionTypeContainer.QuestionTypes);
        }

        public void FlushClient()
        {
            // Reloads and repopulates without clearing the existing indexes first.
            RetrieveClient();
        }

        public void ClearClient()
        {
            // Only the client and the question indexes are reset. The list caches and the save
            // controller keep their contents, and the Client property reloads the client on its
            // next read.
            m_client = null;
            m_AllQuestionTypeGroups = new BiomeDictionary<QuestionTypeGroup>();
            m_QuestionTypeObjects = new BiomeDictionary<QuestionType>();
            m_AllQuestionTypes = new BiomeDictionary<QuestionType>();
            m_allQuestionTypeContainers = new BiomeDictionary<IQuestionTypeContainer>();
            m_AllTriggers = new BiomeDictionary<BiomeTrigger>();
        }

        public void SaveClient()
        {
            PartyManager partyManager = MobileCoreController.GetInstance().PartyManager;
            BlobManager blobManager = MobileCoreController.GetInstance().BlobManager;
            DocTypeManager docTypeManager = MobileCoreController.GetInstance().DocTypeManager;

            // Queued objects are written first; the party recache pass below runs only after that
            // save.
            m_saveController.Save(
                partyManager,
                docTypeManager,
                blobManager,
                MobileCoreController.GetInstance().MemoryCachedObjects);

            // Every party is marked and persisted one at a time, so the cost grows with the number
            // of parties.
            if (m_setAllPartiesToRebuildCache)
            {
                //Go through parties and mark all to force cache rebuild
                foreach (Party party in MobileCoreController.GetInstance().PartyManager.GetAllParties().Values)
                {
                    party.ForceRecache = true;
                    partyManager.Persist(party);
                }
            }
        }

        public bool SetAllPartiesToRebuildCache()
        {
            // This only records the request; SaveClient acts on it. The return value is always
            // true.
            m_setAllPartiesToRebuildCache = true;
            return true;
        }
        private void PopulateQuestionTypes(BiomeDictionary<QuestionType> QuestionTypes)
        {
            foreach (QuestionType _questionType in QuestionTypes.Values)
            {
                populateQuestionType(_questionType);
            }
        }
        private void populateQuestionType(QuestionType ipt)
        {
            // The question type is indexed before its triggers, so it is already in
            // AllQuestionTypes when nested question types under those triggers are reached.
            m_AllQuestionTypes.Add(ipt);

            PopulateTriggers(ipt.Triggers);
        }

        private void PopulateTriggers(BiomeDictionary<BiomeTrigger> _triggers)
        {
            foreach (BiomeTrigger _trigger in _triggers.Values)
            {
                m_AllTriggers.Add(_trigger);
                // Only triggers that carry a question action lead further down the tree; the
                // nested questions sit inside that action, which is treated as a container.
                QuestionAction _questionAction = TriggerHelper.GetTriggerQuestionAction(_trigger);
                if (_questionAction != null)
                {
                    populate(_questionAction);
                }
            }
        }

        private void PopulateQuestionTypeGroups(BiomeDictionary<QuestionTypeGroup> QuestionTypeGroups)
        {
            foreach (QuestionTypeGroup qtg in QuestionTypeGroups.Values)
            {
                // Each group goes into both the group index and, through populate, the container
                // index, so GetDocumentTypeContainingQuestionTypeContainer can climb through
                // groups.
                m_AllQuestionTypeGroups.Add(qtg);
                populate(qtg);
            }
        }

        public void DeactivateNode(AIFAbstractNode _node)
        {
            // Matches the exact runtime class name, so a subclass with another name is not
            // matched. Recursion stops at a node that does not match, leaving that node and its
            // whole subtree active.
            if (_node.GetType().Name == "DocumentGroupNode" ||
                   _node.GetType().Name == "ItemTypeNode" ||
                    _node.GetType().Name == "FormTypeNode")
            {
                _node.IsActive = false;
                foreach (AIFAbstractNode child in _node.Nodes)
                {
                    this.DeactivateNode(child);
                }
            }
        }

        public IQuestionTypeContainer FindQuestionTypeContainer(Guid _guid)
        {
            // Returns null rather than throwing when the guid is not indexed.
            if (m_allQuestionTypeContainers.ContainsKey(_guid))
            {
                return m_allQuestionTypeContainers[_guid];
            }
            return null;
        }

        public IDocumentType FindDocumentType(Guid _guid)
        {
            IDocumentType dt = null;
            // Searched in the order item, workflow, inspection, form; the first dictionary holding
            // the guid wins, and null is returned if none does.
            if (AllItemTypes.ContainsKey(_guid))
            {
                dt = AllItemTypes[_guid];
            }
            else if (AllWorkflowTypes.ContainsKey(_guid))
            {
                dt = AllWorkflowTypes[_guid];
            }
            else if (AllInspectionTypes.ContainsKey(_guid))
            {
                dt = AllInspectionTypes[_guid];
            }
            else if (AllFormTypes.ContainsKey(_guid))
            {
                dt = AllFormTypes[_guid];
            }
            return dt;
        }

        public IDocumentTypeGroup FindDocumentTypeGroup(Guid _guid)
        {
            IDocumentTypeGroup dtGroup = null;
            // Groups are checked first. Any other guid is looked up as a document type, which is
            // returned as a group, and the result is null if neither matches.
            if (AllDocumentGroups.ContainsKey(_guid))
            {
                dtGroup = AllDocumentGroups[_guid];
            }
            else  //its a DocumentType
            {
                dtGroup = FindDocumentType(_guid);
            }
            return dtGroup;
        }

        public QuestionType GetParentQuestionType(Guid _childQuestionType)
        {
            // Climbs child question type, then its parent container, then that container's parent
            // trigger, then that trigger's parent question type. For a question R inside question
            // action A of trigger T on question Q, this returns Q; any missing link yields null.
            QuestionType childQuestionType = AllQuestionTypes.GetValue(_childQuestionType);
            if (childQuestionType != null && childQuestionType.ParentObjectGuid != null)
            {
                IQuestionTypeContainer qtContainer = AllQuestionTypeContainers.GetValue((Guid)childQuestionType.ParentObjectGuid);
                if (qtContainer != null && qtContainer.ParentObjectGuid != null)
                {
                    BiomeTrigger parentTrigger = AllTriggers.GetValue((Guid)qtContainer.ParentObjectGuid);
                    if (parentTrigger != null && parentTrigger.ParentObjectGuid != null)
                    {
                        return AllQuestionTypes.GetValue((Guid)parentTrigger.ParentObjectGuid);
                    }
                }
            }
            return null;
        }

        public IDocumentType GetDocumentTypeContainingQuestionType(IQuestionType _questionType)
        {
            // Climbs nested question types to the top-level one first. For question R nested under
            // Q, where Q sits in group G under document type D: R resolves to Q, Q has no parent
            // question type, so the walk continues from G and returns D.
            QuestionType parentQuestionType = GetParentQuestionType(_questionType.Guid);
            if (parentQuestionType != null)
            {
                return GetDocumentTypeContainingQuestionType(parentQuestionType);
            }
            // A top-level question type is resolved through its parent container chain instead.
            if (_questionType.ParentObjectGuid != null)
            {
                return GetDocumentTypeContainingQuestionTypeContainer((Guid)_questionType.ParentObjectGuid);
            }
            return null;
        }

        public IDocumentType GetDocumentTypeContainingQuestionTypeContainer(Guid _parentGuid)
        {
            // Returns null when a guid on the chain is not a known container.
            if (AllQuestionTypeContainers.ContainsKey(_parentGuid))
            {
                IQuestionTypeContainer _parentQuestionTypeContainer = AllQuestionTypeContainers[_parentGuid];
                // Document types are themselves containers and are indexed as such, so the climb
                // ends at the first container that is a document type.
                if (_parentQuestionTypeContainer is IDocumentType)
                {
                    return _parentQuestionTypeContainer as IDocumentType;
                }
                if (_parentQuestionTypeContainer.ParentObjectGuid != null)
                {
                    return GetDocumentTypeContainingQuestionTypeContainer((Guid)_parentQuestionTypeContainer.ParentObjectGuid);
                }
            }
            return null;
        }
        public Party GetCurrentParty()
        {
            return MobileCoreController.GetInstance().MemoryCachedObjects.CurrentParty;
        }

        public string GetCurrentPartyName()
        {
            // Assumes a current party is set; a null CurrentParty makes this throw a
            // NullReferenceException.
            return GetCurrentParty().Name;
        }

        public Guid GetCurrentPartyGuid()
        {
            return GetCurrentParty().Guid;
        }

        public SystemUser GetCurrentLoggedInUser()
        {
            return MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser;
        }

        public Guid GetCurrentLoggedInUserGuid()
        {
            // Assumes a logged-in user is cached; the Guid is read without a null check.
            return MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser.Guid;
        }

        public BiomeDictionary<SystemUser> GetAllSystemUsers()
        {
            return AllSystemUsers;
        }

        public ListTypeGroup GetListTypeGroup(Guid _guid)
        {
            // Indexes directly without a ContainsKey check, unlike GetListType, so a missing guid
            // follows the dictionary indexer's behaviour instead of returning null.
            return AllListTypeGroups[_guid];
        }

        public Guid GetClientGuid()
        {
            return m_client.Guid;
        }
        /// <summary>Gets the sum of the descriptor fields of child Doctype descriptors</summary>
        public double? GetChildDescriptorSum(Guid _parentGuid, Guid _typeGuid, int _descriptorNumber)
        {
            return MobileCoreController.GetInstance().DataCacheManager.GetDescriptorSum(_parentGuid, _typeGuid,_descriptorNumber);
        }

        public DataObject GetDataObjectUltraLite(Guid _Guid)
        {
            return MobileCoreController.GetInstance().DataCacheManager.GetDataObject(_Guid, DataObjectGetType.UltraLite);
        }

        /// <summary>Returns the ListType that has the given guid</summary>
        public ListType GetListType(Guid _listTypeGuid)
        {
            if (AllListTypes.ContainsKey(_listTypeGuid))
            {
                return AllListTypes[_listTypeGuid];
            }

            return null;
        }

        /// <summary>Returns all of the list values of the list type specified</summary>
        public BiomeDictionary<ListValue> GetAllListValues(Guid _listTypeGuid)
        {
            return MobileCoreController.GetInstance().ListManager.GetListValuesByType(_listTypeGuid);
        }

        /// <summary>Returns the ListValue specified by the guid</summary>
        public ListValue GetListValue(Guid _listValueGuid)
        {
            return MobileCoreController.GetInstance().ListManager.GetListValueByGuid(_listValueGuid);
        }

        /// <summary>Returns all list values of the list type specified that have the specified value</summary>
        public BiomeDictionary<ListValue> GetListValuesByValue(Guid _listTypeGuid, string _listValue)
        {
            // The arguments go to ListManager in the reverse order of this method's parameters:
            // the value first, then the list type guid.
            return MobileCoreController.GetInstance().ListManager.GetListValuesByValue(_listValue, _listTypeGuid);
        }

        /// <summary>Returns the Document corresponding to the Guid.</summary>
        public IDocument GetDocument(Guid _documentGuid)
        {
            return MobileCoreController.GetInstance().DocInstanceManager.GetDocument<IDocument>(_documentGuid, false);
        }

        /// <summary>Returns the DocumentType that has the given guid</summary>
        public IDocumentType GetDocumentType(Guid _documentTypeGuid)
        {
            return FindDocumentType(_documentTypeGuid);
        }

        

        /// <summary>Returns all of the setting types of the system in a dictionary by guid</summary>
        public BiomeDictionary<SettingType> GetSettingTypes()
        {
            return MobileCoreController.GetInstance().MemoryCachedObjects.SettingTypes;
        }

        /// <summary>Returns all settings of the given system user in a dictionary indexed by setting type guid</summary>
        public BiomeDictionary<Setting> GetEffectiveSettings(SystemUser _systemUser)
        {
            BiomeDictionary<Party> lineage = MobileCoreController.GetInstance().PartyManager.GetPartyLineage(_systemUser);
            // Effective settings are resolved from the system's direct settings together with the
            // party lineage of the given user.
            return _systemUser.GetEffectiveSettings(MobileCoreController.GetInstance().MemoryCachedObjects.System.DirectSettings, lineage);
        }

        /// <summary>Returns the system user object</summary>
        public SystemUser GetSystemUser(Guid _systemUserGuid)
        {
            return MobileCoreController.GetInstance().PartyManager.GetSystemUser(_systemUserGuid);
        }

        /// <summary>Returns the party object</summary>
        public Party GetParty(Guid _partyGuid)
        {
            return MobileCoreController.GetInstance().PartyManager.GetParty(_partyGuid);
        }

        public byte[] BlobPointerToBytes(BlobPointer _pointer, ImageStoreFileType _drawing)
        {
            return new byte[0];
        }

        public bool LoadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType)
        {
            BlobManager bm = MobileCoreController.GetInstance().BlobManager;
            return bm.LoadBlob(_blobPointer, _blobType, _refType);
        }

       

        public BiomeDictionary<IDocumentType> GetDocumentTypesByBonId(string _id)
        {
            return MobileCoreController.GetInstance().DocTypeManager.GetDocTypes<IDocumentType>(_id, 1);
        }


        public object GetObject(NorreRex.Objects.Constants.BiomeObjectTypeID _typeId, Guid _objectGuid)
        {
            object ret = null;
            // Reads the standard cached data object; null is returned when nothing is cached or it
            // has no data, and otherwise the factory builds an object of the requested type from
            // that data.
            var getCacheObject = MobileCoreController.GetInstance().DataCacheManager.GetDataObject(_objectGuid, DataObjectGetType.Standard);
            if (getCacheObject != null && getCacheObject.Data != null)
            {
                ret = BiomeObjectFactory.GetObject(_typeId, getCacheObject.Data);
            }
            return ret;
        }

       
        public BiomeDictionary<ListValue> GetListValuesByBonId(Guid _listValueGuid, string _bonId)
        {
            return MobileCoreController.GetInstance().ListManager.GetListValuesByBonId(_listValueGuid, _bonId);
        }

        public BiomeDictionary<ListType> GetListTypesByBonId(string _bonId)
        {
            return MobileCoreController.GetInstance().ListManager.GetListTypesByBonId(_bonId, 1);
        }

        public BiomeDictionary<SystemUser> GetSystemUsers(string _systemUsername)
        {
            return MobileCoreController.GetInstance().PartyManager.GetSystemUsers(_systemUsername, 1);
        }

       
        /// <summary>
        /// Lazy caches for the list properties above. They start as null, so the first read of each
        /// property loads it.
        /// </summary>
        private BiomeDictionary<ListType> m_AllUserDefinedLists = null;
        private BiomeDictionary<ListType> m_AllListTypes = null;
        private BiomeDictionary<ListTypeGroup> m_AllListTypeGroups = null;
    }
}
