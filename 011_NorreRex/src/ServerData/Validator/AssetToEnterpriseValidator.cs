/*
 * Decides whether a client's items, inspections, forms and their types may pass, based on a
 * party's item instance assignments. The constructor loads the client and, only when the client
 * has EnforceA2E set, the party; it then walks every assignment tree once, filling per-type filter
 * lists and per-kind allow-instance flags. IsObjectAllowed later tests each object against that
 * prebuilt state: document types by membership, documents by their filter lists, with custom
 * question filters evaluated through a small most-recently-used cache of loaded document types.
 * Each document's result is also recorded by its Guid.
 */
using System;
using System.Collections.Generic;
using NorreRex.ServerData.Managers;
using NorreRex.ServerData.Objects;
using System.Linq;
using NorreRex.Interfaces;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Factories;
using NorreRex.Helpers;
using NorreRex.ServerData.Factories;
using NorreRex.Objects.InputMethods;
using NorreRex.Objects.Constants;

namespace NorreRex.ServerData.Validator
{
    public class AssetToEnterpriseValidator
    {
        private readonly ServerObjectManager m_ServerObjectManager;
        private readonly Guid m_ClientGuid;
        private readonly Guid m_PartyGuid;
        private readonly Guid m_SystemUserGuid;
        /// <summary>
        /// Upper bound on m_cachedDocTypes; adding a 21st distinct type drops the least recently
        /// used one.
        /// </summary>
        private const int MAX_CACHED_DOC_TYPES = 20;
        /// <summary>
        /// Most-recently-used list of loaded document types: the front is the latest hit, the back
        /// is evicted first. LoadDocTypeQuestions locks on this list.
        /// </summary>
        private LinkedList<DocTypeContainer> m_cachedDocTypes = new LinkedList<DocTypeContainer>();

        /// <summary>
        /// Key is a document type Guid taken from assignment queries; a key's presence alone makes
        /// that type valid. Each inner list comes from one assignment, and a document must pass
        /// every inner list.
        /// </summary>
        private readonly Dictionary<Guid, List<List<Filter>>> m_ValidTypes
            = new Dictionary<Guid, List<List<Filter>>>();

        private readonly Client m_Client;
        private readonly Party m_Party;
        private readonly SystemUser m_SystemUser;
        /// <summary>
        /// Stays null when the client does not enforce A2E, because the constructor then returns
        /// before reading the party.
        /// </summary>
        private readonly BiomeDictionary<ItemInstanceAssignment> m_Assignements;
        public bool EnforceA2E { get; private set; }

        /// <summary>
        /// Per-kind flags, keyed by type Guid: true until any assignment on that type has
        /// AffectInstanceData false, and never set back to true.
        /// </summary>
        private Dictionary<Guid, bool> m_allowInstancesAsset = new Dictionary<Guid, bool>();
        private Dictionary<Guid, bool> m_allowInstancesInspection = new Dictionary<Guid, bool>();
        private Dictionary<Guid, bool> m_allowInstancesForm = new Dictionary<Guid, bool>();

        /// <summary>
        /// The only object types IsObjectAllowed tests; every other type passes without a test.
        /// </summary>
        private readonly List<BiomeObjectTypeID> m_A2EableObjects
            = new List<BiomeObjectTypeID> { BiomeObjectTypeID.Item, BiomeObjectTypeID.ItemType, BiomeObjectTypeID.Inspection, BiomeObjectTypeID.InspectionType, BiomeObjectTypeID.Form, BiomeObjectTypeID.FormType };
        /// <summary>
        /// Last pass/fail result per document Guid, written by TestDoc and read by
        /// IsInstanceAllowed.
        /// </summary>
        private readonly Dictionary<Guid, bool> m_InstanceObjects = new Dictionary<Guid, bool>();



        /// <summary>
        /// Everything is loaded and parsed here, so each instance reflects the assignments as they
        /// were at construction. Throws when the client cannot be found, or when A2E is enforced
        /// and a party that is not the client cannot be found.
        /// </summary>
        public AssetToEnterpriseValidator(ServerObjectManager _serverObjectManager, Guid _clientGuid, Guid _partyGuid, Guid _systemUserGuid)
        {
            m_ServerObjectManager = _serverObjectManager;
            m_ClientGuid = _clientGuid;
            m_PartyGuid = _partyGuid;
            m_SystemUserGuid = _systemUserGuid;

            // Obtain client and determine if A2E is requested
            m_Client = GetClient();

            if (m_Client != null)
            {
                // Without enforcement the party, assignments and filters are never loaded and
                // EnforceA2E stays false, so IsObjectAllowed passes every object.
                if (m_Client.EnforceA2E)
                {
                    EnforceA2E = true;


                    // A party Guid equal to the client Guid means the client itself supplies the
                    // assignments, with no separate party lookup.
                    if (m_PartyGuid.Equals(m_ClientGuid))
                    {
                        m_Party = m_Client;

                    }
                    else
                    {
                        m_Party = GetParty(m_PartyGuid);
                        if (m_Party == null) throw new Exception("Party not found");
                    }


                    m_Assignements = m_Party.ItemInstanceAssignments;

                    // Parse types and route to enterprise
                    ProcessAllowedObjects();

                }
            }
            else
            {
                throw new Exception("Client not found");
            }
        }

        /// <summary>
        /// Returns, as strings, the type Guids whose flag is still true for the given kind. Only
        /// Item, Inspection and Form have flags; any other type id gives an empty list. The order
        /// is that of the dictionary's enumeration.
        /// </summary>
        public List<string> GetTypeGuidsThatAllowInstances(BiomeObjectTypeID _typeId)
        {
            var guids = new List<string>();
            Dictionary<Guid, bool> allowInstances = null;
            switch (_typeId)
            {
                case BiomeObjectTypeID.Item:
                    allowInstances = m_allowInstancesAsset;
                    break;
                case BiomeObjectTypeID.Inspection:
                    allowInstances = m_allowInstancesInspection;
                    break;
                case BiomeObjectTypeID.Form:
                    allowInstances = m_allowInstancesForm;
                    break;
            }

            if (allowInstances != null)
            {
                foreach (var allowInst in allowInstances)
                {
                    if (allowInst.Value) guids.Add(allowInst.Key.ToString());
                }
            }

            return guids;
        }

        /// <summary>
        /// Adds one assignment's query to the shared state. Each type Guid in the query becomes
        /// valid; a query that does not affect instance data clears that type's flag and adds a
        /// list that rejects its documents, while a query with filters adds its filters as one more
        /// list. A query with no filters that does affect instance data only registers the type,
        /// which leaves its documents unrestricted by this assignment.
        /// </summary>
        private void ProcessAssignment(ItemInstanceAssignment _assignment)
        {

            NorreRex.Objects.Query query = _assignment.Query;
            Dictionary<Guid, bool> allowInstances = null;
            // Any query type other than Item or Inspection is recorded as a form.
            if (query.QueryType == QueryTypes.Item) allowInstances = m_allowInstancesAsset;
            else if (query.QueryType == QueryTypes.Inspection) allowInstances = m_allowInstancesInspection;
            else allowInstances = m_allowInstancesForm;

            // Examine list of documents types in query
            foreach (var typeGuid in query.ObjectTypeGuids)
            {
                if (!m_ValidTypes.ContainsKey(typeGuid))
                {
                    m_ValidTypes.Add(typeGuid, new List<List<Filter>>());

                }

                // A type seen for the first time starts as allowing instances; a later assignment
                // can only clear it.
                if (!allowInstances.ContainsKey(typeGuid)) allowInstances.Add(typeGuid, true);

                // The query's filter list is added by reference, so the same list object is later
                // read by TestDoc.
                List<Filter> filters = query.FilterCriteria;
                if (!query.AffectInstanceData)
                {
                    allowInstances[typeGuid] = false;
                    List<List<Filter>> filterSet = m_ValidTypes[typeGuid];
                    if (filterSet != null)
                    {
                        List<Filter> filterList = new List<Filter>();
                        filterList.Add(GenerateImpossibleFilter());
                        filterSet.Add(filterList);
                    }
                }
                else if (filters != null && filters.Count > 0)
                {
                    List<List<Filter>> filterSet = m_ValidTypes[typeGuid];
                    if (filterSet != null)
                    {
                        filterSet.Add(filters);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a one-filter list asking for a created date earlier than DateTime.MinValue. No
        /// DateTime is less than MinValue, so with that value TestDateTimeFilter returns false and
        /// any list holding this filter fails.
        /// </summary>
        private Filter GenerateImpossibleFilter()
        {
            Filter filter = new Filter();
            filter.FilterOn = StaticQuestionTypeHelper.GetInstance(GuidConstants.DOC_SP_CREATED_DATE_TIME);
            filter.Operator = FilterOperator.LessThan;
            filter.Values.Add(QuestionAnswerHelper.CreateAnswer(DateTime.MinValue));
            return filter;
        }

        /// <summary>
        /// Every assignment and all its descendants are parsed, whatever their depth;
        /// ProcessChildrenAssignment recurses through the child lists.
        /// </summary>
        private void ProcessAllowedObjects()
        {
            // Examine list of assignments, only pay attention to objects
            //  which allow use on mobile
            foreach (var assignment in m_Assignements.Values)
            {
                ProcessAssignment(assignment);
                foreach (ItemInstanceAssignment childAssignment in assignment.ChildAssignments)
                {
                    ProcessChildrenAssignment(childAssignment);
                }
            }
        }
        private void ProcessChildrenAssignment(ItemInstanceAssignment _assignment)
        {
            ProcessAssignment(_assignment);
            foreach (ItemInstanceAssignment childAssignment in _assignment.ChildAssignments)
            {
                ProcessChildrenAssignment(childAssignment);
            }
        }

        private Client GetClient()
        {
            // Any exception from the lookup is rethrown to the caller; a null server object gives
            // null.
            try
            {
                ServerObject serverObject = m_ServerObjectManager.GetServerObject(BiomeObjectTypeID.Client,
                 m_ClientGuid,
                 m_ClientGuid);
                if (serverObject != null)
                {
                    return ServerObjectManager.GetObject<Client>(serverObject);
                }
            }
            catch(Exception x)
            {
                throw x;
            }
            return null;
        }

        private SystemUser GetSystemUser()
        {
            ServerObject serverObject = m_ServerObjectManager.GetServerObject(BiomeObjectTypeID.SystemUser,
                m_ClientGuid,
                m_SystemUserGuid);
            if (serverObject != null)
            {
                return ServerObjectManager.GetObject<SystemUser>(serverObject);
            }
            return null;
        }

        private Party GetParty(Guid _partyGuid)
        {
            ServerObject serverObject = m_ServerObjectManager.GetServerObject(BiomeObjectTypeID.Party,
             m_ClientGuid,
             _partyGuid);
            if (serverObject != null)
            {
                return ServerObjectManager.GetObject<Party>(serverObject);
            }
            return null;
        }

        /// <summary>
        /// Returns true when enforcement is off or the object's type is not one of the six testable
        /// types. Otherwise the answer comes from TestObject, which builds the abstract object from
        /// the server object when none is passed.
        /// </summary>
        public bool IsObjectAllowed(ServerObject _serverObject, AbstractObject _abstractObject = null)
        {
            if (EnforceA2E)
            {
                if (m_A2EableObjects.Contains(_serverObject.ObjectType))
                {
                    return TestObject(_serverObject, _abstractObject);
                }

                // Item is not test-able, so allow item pass
                return true;
            }
            // No A2E enforced, allow item to pass
            return true;

        }


        /// <summary>
        /// Document types are tested by membership and documents by their filters; an object that
        /// is neither is rejected.
        /// </summary>
        private bool TestObject(ServerObject _serverObject, AbstractObject _abstractObject)
        {
            if (_abstractObject == null) _abstractObject = AbstractObjectFactory.GetAbstractObject(_serverObject.ObjectType, _serverObject);
            if (_abstractObject is AbstractDocumentType)
                return TestDocType(_serverObject, _abstractObject as AbstractDocumentType);
            else if (_abstractObject is AbstractDocument)
                return TestDoc(_serverObject, _abstractObject as AbstractDocument);
            return false;
        }

        /// <summary>
        /// A document of a type absent from m_ValidTypes is rejected. For a valid type, an inactive
        /// document, or a type with no filter lists, passes without filtering. Otherwise each inner
        /// list is an OR of its filters, and all lists must pass (AND). For example, lists [created
        /// by U] and [status Closed, position in box B] pass a document created by U whose status
        /// is Open only if its position is inside B. Every outcome is stored with SetInstanceState.
        /// </summary>
        private bool TestDoc(ServerObject _serverObject, AbstractDocument _doc)
        {
            // Does this document match any parsed document assignment types 
            if (m_ValidTypes.ContainsKey(_doc.TypeGuid))
            {
                if (_doc.Active)
                {
                    List<List<Filter>> filterList = m_ValidTypes[_doc.TypeGuid];
                    if (filterList != null && filterList.Count > 0)
                    {
                        // Examine for filter match
                        foreach (List<Filter> filters in filterList)
                        {
                            // Starts true, so an empty filter list passes.
                            bool testFilter = true;
                            foreach (var filter in filters)
                            {
                                // Date-time filter values are converted in place on the shared
                                // filter objects before the comparisons below.
                                if (filter.FilterOn.BiomeDataType.InputMethod is AbstractDateTimeInputMethod)
                                {
                                    foreach (Answer filterValueAnswer in filter.Values)
                                    {
                                        filterValueAnswer.Value = DateTimeHelper.ConvertAnswerToQueryFilterValue(
                                            filterValueAnswer,
                                            filter.IsStaticQuestionType, filter.FilterOn.BiomeDataType.InputMethod);
                                    }
                                }

                                // The standard document properties are matched by Guid or by
                                // display name; Status and Date Time Stamp are matched by Guid
                                // only.
                                if (filter.FilterOn.Guid.Equals(GuidConstants.DOC_SP_POSITION) || filter.FilterOn.Name.Equals("Position"))
                                {
                                    // A document without a Position leaves testFilter as it was:
                                    // still true if this is the list's first filter, otherwise the
                                    // previous filter's false.
                                    if (_doc.SpatialObject is Position)
                                    {
                                        Position position = (Position)_doc.SpatialObject;
                                        testFilter = TestPositionFilter(position, filter);
                                    }
                                }
                                else if (filter.FilterOn.Guid.Equals(GuidConstants.DOC_SP_CREATED_BY) || filter.FilterOn.Name.Equals("Created By User"))
                                {
                                    testFilter = TestGuidFilter(_doc.CreatedBySystemUserGuid, filter);
                                }
                                else if (filter.FilterOn.Guid.Equals(GuidConstants.DOC_SP_CREATED_DATE_TIME) || filter.FilterOn.Name.Equals("Created Date Time"))
                                {
                                    testFilter = TestDateTimeFilter(_doc.CreatedDateTime, filter);
                                }
                                else if (filter.FilterOn.Guid.Equals(GuidConstants.DOC_SP_LAST_MODIFIED_BY) || filter.FilterOn.Name.Equals("Last Modified By User"))
                                {
                                    testFilter = TestGuidFilter(_doc.LastModifiedBySystemUserGuid, filter);
                                }
                                else if (filter.FilterOn.Guid.Equals(GuidConstants.DOC_SP_LAST_MODIFIED_DATE_TIME) || filter.FilterOn.Name.Equals("Last Modified Date Time"))
                                {
                                    testFilter = TestDateTimeFilter(_doc.LastModifiedDateTime, filter);
                                }
                                else if (filter.FilterOn.Guid.Equals(GuidConstants.DOC_SP_STATUS))
                                {
                                    testFilter = TestStatus(_doc.Status, filter);
                                }
                                else if (filter.FilterOn.Guid.Equals(GuidConstants.DOC_SP_DATE_TIME_STAMP))
                                {
                                    // The time stamp is read from the server object, not from the
                                    // document.
                                    testFilter = TestDateTimeFilter(_serverObject.ServerDateTime, filter);
                                }
                                else
                                {

                                    // Any other filter targets a question type. custom records
                                    // whether the document has a question of that type; the
                                    // condition is only evaluated when the loaded document type
                                    // also defines that question type.
                                    bool custom = false;
                                    // Its a generic question
                                    foreach (var question in _doc.AllQuestions.Values)
                                    {
                                        if (question.QuestionTypeGuid == filter.FilterOn.Guid)
                                        {
                                            custom = true;
                                            DocTypeContainer container = LoadDocTypeQuestions(_doc);
                                            if (container != null && container.DocType != null && container.AllQuestionTypes.ContainsKey(question.QuestionTypeGuid))
                                            {
                                                ICondition condition = filter.ConvertFilterToCondition(container.AllQuestionTypes[question.QuestionTypeGuid]);
                                                testFilter = condition.IsConditionSatisfied(container.DocType, _doc);
                                                break;
                                            }
                                        }
                                    }
                                    if (!custom)
                                    {
                                        // When the document lacks the question, negative operators
                                        // pass and all others fail. For example, a NotEquals
                                        // filter on a question the document does not have passes,
                                        // and an Equals filter on it fails.
                                        if (filter.Operator == FilterOperator.NotEquals || filter.Operator == FilterOperator.Null || filter.Operator == FilterOperator.NotContainsText || filter.Operator == FilterOperator.NotIn)
                                        {
                                            testFilter = true;
                                        }
                                        else
                                        {
                                            testFilter = false;
                                        }
                                    }
                                }

                                // One passing filter is enough for this list, so the rest are
                                // skipped.
                                if (testFilter)
                                {
                                    break;
                                }
                            }

                            // Any failing list rejects the document at once, without testing the
                            // remaining lists.
                            if (!testFilter)
                            {
                                SetInstanceState(_doc.Guid, false);
                                return false;
                            }
                        }
                    }
                }
                SetInstanceState(_doc.Guid, true);
                return true;
            }

            SetInstanceState(_doc.Guid, false);
            return false;
        }

        /// <summary>
        /// Cache entry pairing a loaded document type with its question types dictionary.
        /// </summary>
        private class DocTypeContainer
        {
            public AbstractDocumentType DocType { get; set; }
            public BiomeDictionary<QuestionType> AllQuestionTypes { get; set; }
        }

        /// <summary>
        /// Looks up the document's type in the cache and moves a hit to the front. On a miss it
        /// loads the type from the server; a type that cannot be loaded returns null and is not
        /// cached. A new entry goes to the front and the back entry is dropped once the list
        /// exceeds MAX_CACHED_DOC_TYPES.
        /// </summary>
        private DocTypeContainer LoadDocTypeQuestions(AbstractDocument _doc)
        {
            lock (m_cachedDocTypes)
            {
                DocTypeContainer container = null;
                foreach (var cachedContainer in m_cachedDocTypes)
                {
                    if (cachedContainer.DocType.Guid == _doc.TypeGuid)
                    {
                        container = cachedContainer;
                        break;
                    }
                }

                if (container != null)
                {
                    m_cachedDocTypes.Remove(container);
                }
                else
                {
                    container = new DocTypeContainer();
                    container.DocType = LoadDocType(_doc);
                    if (container.DocType != null)
                    {
                        container.AllQuestionTypes = container.DocType.AllQuestionTypes;
                    }
                    else container = null;
                }

                if (container != null)
                {
                    m_cachedDocTypes.AddFirst(container);
                    if (m_cachedDocTypes.Count > MAX_CACHED_DOC_TYPES)
                        m_cachedDocTypes.RemoveLast();
                }

                return container;
            }
        }

        /// <summary>
        /// Chooses the type's object kind from the document's class: Item reads ItemType,
        /// Inspection reads InspectionType, and any other document is read as a FormType. Returns
        /// null when the server object is not found.
        /// </summary>
        private AbstractDocumentType LoadDocType(AbstractDocument _doc)
        {
            if (_doc is Item)
            {
                ServerObject serverObjectType =
                    m_ServerObjectManager.GetServerObject(BiomeObjectTypeID.ItemType,
                        m_ClientGuid,
                        _doc.TypeGuid);
                if (serverObjectType != null)
                    return ServerObjectManager.GetObject<ItemType>(serverObjectType);

            }
            else if (_doc is Inspection)
            {
                ServerObject serverObjectType =
                    m_ServerObjectManager.GetServerObject(BiomeObjectTypeID.InspectionType,
                        m_ClientGuid,
                        _doc.TypeGuid);
                if (serverObjectType != null)
                    return ServerObjectManager.GetObject<InspectionType>(serverObjectType);

            }
            else
            {
                // Form
                ServerObject serverObjectType =
                    m_ServerObjectManager.GetServerObject(BiomeObjectTypeID.FormType,
                        m_ClientGuid,
                        _doc.TypeGuid);
                if (serverObjectType != null)
                    return ServerObjectManager.GetObject<FormType>(serverObjectType);

            }
            return null;
        }

        /// <summary>
        /// Reads Values[0] without a check, so the filter needs at least one value. A string is
        /// parsed as the status number, e.g. "2" gives (NorreRex.Objects.Constants.Status)2. Every operator other
        /// than NotEqual is treated as Equal.
        /// </summary>
        private bool TestStatus(NorreRex.Objects.Constants.Status _status, Filter _filter)
        {
            object filterValue = _filter.Values[0].Value;
            NorreRex.Objects.Constants.Status filterStatus;
            if (filterValue is string)
            {
                filterStatus = (NorreRex.Objects.Constants.Status)Int32.Parse((string)filterValue);
            }
            else
            {
                filterStatus = (NorreRex.Objects.Constants.Status)filterValue;
            }
            var result = _status == filterStatus;
            if (_filter.Operator == FilterOperator.NotEquals)
            {
                return !result;
            }

            return result;
        }

        /// <summary>
        /// Casts Values[0] to Tristate without a check, so the filter needs at least one value of
        /// that type. Every operator other than NotEquals is treated as Equals.
        /// </summary>
        private bool TestTriState(Tristate _value, Filter _filter)
        {
            Tristate filterValue = (Tristate) _filter.Values[0].Value;
            var result = _value == filterValue;
            if (_filter.Operator == FilterOperator.NotEquals)
            {
                return !result;
            }

            return result;
        }

        /// <summary>
        ///  Is the ServerObject allowed to pass test
        /// </summary>
        /// <param name="_parentInstanceGuid"></param>
        /// <returns></returns>
        private bool IsInstanceAllowed(Guid? _parentInstanceGuid, BiomeObjectTypeID _childObjectTypeID)
        {
            // Do we already have answer?
            if (_parentInstanceGuid.HasValue)
            {
                Guid parentGuid = _parentInstanceGuid.Value;

                if (m_InstanceObjects.ContainsKey(parentGuid))
                {
                    return m_InstanceObjects[parentGuid];
                }

                // Lookup Parent
                ServerObject serverObject = null;

                switch (_childObjectTypeID)
                {
                    case BiomeObjectTypeID.Item:
                        serverObject = m_ServerObjectManager.GetServerObject(BiomeObjectTypeID.Item, m_ClientGuid,
                            _parentInstanceGuid.Value);
                        break;
                    case BiomeObjectTypeID.Inspection:
                        serverObject = m_ServerObjectManager.GetServerObject(BiomeObjectTypeID.Item, m_ClientGuid,
                            _parentInstanceGuid.Value);
                        break;
                    case BiomeObjectTypeID.Form:
                        serverObject = m_ServerObjectManager.GetServerObject(BiomeObjectTypeID.Inspection, m_ClientGuid,
                            _parentInstanceGuid.Value);
                        break;

                }

                if (serverObject != null)
                {
                    AbstractObject abstractObject = ServerObjectManager.GetObject(serverObject);
                    if (abstractObject != null)
                    {
                        if (abstractObject is Inspection || abstractObject is Form)
                        {
                            // When TestObject reaches TestDoc, the result is stored, so a later
                            // call for the same parent returns it from m_InstanceObjects.
                            bool test = TestObject(serverObject, abstractObject);
                            return test;
                        }

                        IDocument doc = (IDocument) abstractObject;
                        if (m_ValidTypes.ContainsKey(doc.TypeGuid))
                        {
                            bool test = TestObject(serverObject, abstractObject);
                            return test;
                        }

                        // Its not in our list of allowed docs???
                        return true;
                    }
                }

                // Instance could not be loaded
            }
            return false;
        }

        /// <summary>
        /// Records the latest result for a document Guid, replacing any earlier one.
        /// </summary>
        private void SetInstanceState(Guid _instanceGuid, bool _allowed)
        {
            if (m_InstanceObjects.ContainsKey(_instanceGuid))
            {
                m_InstanceObjects.Remove(_instanceGuid);
                m_InstanceObjects.Add(_instanceGuid, _allowed);
            }
            else
            {
                m_InstanceObjects.Add(_instanceGuid, _allowed);
            }
        }

        /// <summary>
        /// Only the first value is read, and the operator is ignored: the position fails only when
        /// that value is a GeoBox whose HitTest misses it. No values, or a non-GeoBox value,
        /// passes.
        /// </summary>
        private static bool TestPositionFilter(Position _position, Filter _filter)
        {
            if (_filter.Values != null && _filter.Values.Count > 0)
            {
                if (_filter.Values[0].Value is GeoBox)
                {
                    GeoBox geoBox = (GeoBox)_filter.Values[0].Value;
                    if (!geoBox.HitTest(_position))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Compares the document time, with milliseconds trimmed, against the first filter value.
        /// For example, a created time of 10:00:00.750 becomes 10:00:00 and matches an Equals
        /// filter of 10:00:00. A missing or non-DateTime value, or an operator other than the five
        /// handled, gives false.
        /// </summary>
        private static bool TestDateTimeFilter(DateTime _testDateTime, Filter _filter)
        {
            if (_filter.Values != null && _filter.Values.Count > 0)
            {
                if (_filter.Values[0].Value is DateTime)
                {
                    _testDateTime = DateTimeHelper.TrimMilliseconds(_testDateTime);
                    DateTime theDateTime = (DateTime)_filter.Values[0].Value;
                    switch (_filter.Operator)
                    {
                        case FilterOperator.Equals:
                            if (theDateTime.Equals(_testDateTime))
                            {
                                return true;
                            }
                            break;
                        case FilterOperator.GreaterThan:
                            if (_testDateTime > theDateTime)
                            {
                                return true;
                            }
                            break;
                        case FilterOperator.LessThan:
                            if (_testDateTime < theDateTime)
                            {
                                return true;
                            }
                            break;
                        case FilterOperator.GreaterThanOrEqual:
                            if (_testDateTime >= theDateTime)
                            {
                                return true;
                            }
                            break;
                        case FilterOperator.LessThanOrEqual:
                            if (_testDateTime <= theDateTime)
                            {
                                return true;
                            }
                            break;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only Equals and NotEquals can pass; any other operator gives false. A filter with no
        /// values, or whose first value is not a Guid, passes.
        /// </summary>
        private static bool TestGuidFilter(Guid _guid, Filter _filter)
        {
            if (_filter.Values != null && _filter.Values.Count > 0)
            {
                if (_filter.Values[0].Value is Guid)
                {
                    Guid filterGuid = (Guid)_filter.Values[0].Value;
                    bool retVal = false;
                    if (_filter.Operator == FilterOperator.Equals)
                    {
                        if (filterGuid.Equals(_guid))
                        {
                            retVal = true;
                        }
                    }
                    else if (_filter.Operator == FilterOperator.NotEquals)
                    {
                        if (!filterGuid.Equals(_guid))
                        {
                            retVal = true;
                        }
                    }
                    return retVal;
                }
            }

            return true;
        }


        /// <summary>
        /// A document type passes only if some assignment query named its Guid; its filters are not
        /// applied to the type itself.
        /// </summary>
        private bool TestDocType(ServerObject _serverObject, AbstractDocumentType _docType)
        {
            if (m_ValidTypes.ContainsKey(_docType.Guid))
                return true;

            return false;
        }
    }
}
