/*
 * Fetches and saves domain objects over REST. Each getter builds a resource path and hands it to
 * one of two private helpers, which call the inherited Get, deserialize the XML reply into a
 * QueuedObject, and unwrap either a named dictionary or a single object. Collection getters use
 * plural paths, and single-object getters append the Guid to a singular path. The paged getters
 * add a row version and a row limit. Failures are traced and come back as null or default instead
 * of being thrown, so callers must check results.
 */
using System;
using NorreRex.Configuration;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Interfaces;

namespace NorreRex.RestAgents
{
    public class TIRestAgent : AbstractRestAgent   
    {
        public TIRestAgent()
        {
        }

        /// <summary>
        /// The first string is the path and the second is the dictionary name to unwrap; for these
        /// unpaged lists they are the same.
        /// </summary>
        public BiomeDictionary<ItemType> GetItemTypes()
        {
            return GetAndHandleResults<ItemType>("itemtypes", "itemtypes");
        }

        public ItemType GetItemType(Guid _itemTypeGuid)
        {
            return GetAndHandleResult<ItemType>("itemtype", _itemTypeGuid);
        }

        public BiomeDictionary<InspectionType> GetInspectionType()
        {
            return GetAndHandleResults<InspectionType>("inspectiontypes", "inspectiontypes");
        }

        public InspectionType GetInspectionType(Guid _inspectionTypeGuid)
        {
            return GetAndHandleResult<InspectionType>("inspectiontype", _inspectionTypeGuid);
        }

        public BiomeDictionary<FormType> GetFormTypes()
        {
            return GetAndHandleResults<FormType>("formtypes", "formtypes");
        }

        public FormType GetFormType(Guid _formTypeGuid)
        {
            return GetAndHandleResult<FormType>("formtype", _formTypeGuid);
        }

        public BiomeDictionary<ListType> GetListTypes()
        {
            return GetAndHandleResults<ListType>("listtypes", "listtypes");
        }

        public ListType GetListType(Guid _listTypeGuid)
        {
            return GetAndHandleResult<ListType>("listtype", _listTypeGuid);
        }

        public BiomeDictionary<ListTypeGroup> GetListTypeGroups()
        {
            return GetAndHandleResults<ListTypeGroup>("listtypegroups", "listtypegroups");
        }

        public ListTypeGroup GetListTypeGroup(Guid _listTypeGroupGuid)
        {
            return GetAndHandleResult<ListTypeGroup>("listtypegroup", _listTypeGroupGuid);
        }

        public BiomeDictionary<Party> GetParties()
        {
            return GetAndHandleResults<Party>("parties", "parties");
        }

        public Party GetParty(Guid _partyGuid)
        {
            return GetAndHandleResult<Party>("party", _partyGuid);
        }

		public BiomeDictionary<SystemUser> GetSystemUsers()
        {
            return GetAndHandleResults<SystemUser>("systemusers", "systemusers");
        }

        public SystemUser GetSystemUser(Guid _systemUserGuid)
        {
			return GetAndHandleResult<SystemUser>("systemuser", _systemUserGuid);
        }

        /// <summary>
        /// Builds a paged path: for example, row version 120 and 50 rows gives "items/list/120/50".
        /// The dictionary is still unwrapped under "items".
        /// </summary>
        public BiomeDictionary<Item> GetItems(ulong _rowVersion, int _maxRows)
        {
            string query = string.Format("{0}/list/{1}/{2}", "items", _rowVersion, _maxRows);
            return GetAndHandleResults<Item>(query, "items");
        }

        public Item GetItem(Guid _itemGuid)
        {
            return GetAndHandleResult<Item>("item", _itemGuid);
        }

        public BiomeDictionary<Inspection> GetInspections(ulong _rowVersion, int _maxRows)
        {
            string query = string.Format("{0}/list/{1}/{2}", "inspections", _rowVersion, _maxRows);
            return GetAndHandleResults<Inspection>(query, "inspections");           
        }

        public Inspection GetInspection(Guid _inspectionGuid)
        {
            return GetAndHandleResult<Inspection>("inspection", _inspectionGuid);
        }

        public BiomeDictionary<Form> GetForms(ulong _rowVersion, int _maxRows)
        {
            string query = string.Format("{0}/list/{1}/{2}", "forms", _rowVersion, _maxRows);
            return GetAndHandleResults<Form>(query, "forms");
        }

        public Form GetForm(Guid _formGuid)
        {
			return GetAndHandleResult<Form>("form", _formGuid);
        }

		/// <summary>
		/// Shared by every collection getter: _query is the resource path and _name is the key
		/// passed to GetDictionary. Any exception from the request, the parsing or the lookup is
		/// traced, and the method returns null.
		/// </summary>
		private BiomeDictionary<T> GetAndHandleResults<T>(string _query, string _name)
            where T : IBiomeObject, IQueueSerializable
		{
            QueuedObject aQueuedObject;
            try
			{				
				aQueuedObject = XmlSerializationHelper.DeSerializeObject<QueuedObject>(Get(_query), true);
				return aQueuedObject.GetDictionary<T>(_name);
			}
			catch (Exception _e)
			{
				Helpers.TraceFileHelper.Exception(_e);
			}
			return null;
		}

        /// <summary>
        /// Appends the Guid in its default hyphenated form, as in "form/&lt;guid&gt;", then unwraps
        /// the single object with QueuedObject.GetObject and converts it to T via object. An
        /// invalid cast or a failed request is traced, and default(T) is returned.
        /// </summary>
        private T GetAndHandleResult<T>(string _query, Guid _guid)
            where T : IBiomeObject, IQueueSerializable
		{
            try
			{
				QueuedObject _queuedObject = XmlSerializationHelper.DeSerializeObject<QueuedObject>(Get(_query + "/" + _guid.ToString()), true);
                return (T)(object)QueuedObject.GetObject(_queuedObject);
			}
			catch (Exception _e)
			{
				Helpers.TraceFileHelper.Exception(_e);
			}
            return default(T);
        }
				
		/// <summary>
		/// Wraps the object with its own GetQueuedObject, serializes that to XML and sends it with
		/// Put to "persist". Only a reply exactly equal to "&lt;success/&gt;" counts as success;
		/// any other reply or any exception gives false.
		/// </summary>
		public bool Persist<T>(T _obj) where T:IBiomeObject, IQueueSerializable
        {
            try
            {
                string _queuedStr = XmlSerializationHelper.SerializeObject(_obj.GetQueuedObject(), true, false);
				string _result = Put("persist", _queuedStr);
                if (_result == "<success/>") return true;
            }
            catch ( Exception _e )
            {
                TraceFileHelper.Exception(_e);                
            }
            return false;
        }
    }
}
