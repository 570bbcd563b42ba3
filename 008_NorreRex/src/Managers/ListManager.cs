using System;
using System.Collections.Generic;
using System.Data;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.LocalStorage.DAOs;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Interfaces;

namespace NorreRex.Managers
{
  /// <summary>
  /// A Manager class to perform desktop functions pertaining specifically to list management
  /// </summary>
  public class ListManager : AbstractDesktopManager
  {   
    // Lock Object
    private static readonly object m_LockObject = new object();

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the ListManager Class.
    /// </summary>
    /// <param name="_mcc">The mobile core controller.</param>
    internal ListManager(MobileCoreController _mcc) : base(_mcc)
    {
    } // ListManager..ctor(MobileCoreController)
    #endregion

    #region ListType
    #region Persist
    /// <summary>
    /// Persists ListType to the database
    /// </summary>
    /// <param name="_listType">ListType to save</param>
    public void Persist(ListType _listType)
    {
      // With no transaction passed, the write is left to DataCacheManager's default handling.
      Persist(null, _listType);
    } // Persist(ListType)

    /// <summary>
    /// Persists ListType to the database
    /// </summary>
    /// <param name="_transaction">Transaction to be used</param>
    /// <param name="_listType">ListType to save</param>
    public void Persist(IDbTransaction _transaction, ListType _listType)
    {
      lock (m_LockObject)
      {
        // Caching happens before the notification, so handlers see the list type already stored.
        Cache(_transaction, _listType);
        OnObjectPersisted(_listType);
      } // lock (m_LockObject)
    } // Persist(IDbTransaction, ListType)

    /// <summary>
    /// Caches ListType object
    /// </summary>
    /// <param name="_transaction">Transaction to be used</param>
    /// <param name="_listType">ListType to cache</param>
    internal void Cache(IDbTransaction _transaction, ListType _listType)
    {
      lock (m_LockObject)
      {
        // The list type is stored as owned by its ParentObjectGuid, which is the group it belongs
        // to.
        DataCacheManager.Persist(_transaction, BiomeObjectTypeID.ListType, _listType, _listType.ParentObjectGuid);
      } // lock(m_LockObject)
    } // Cache(IDbTransaction, ListType)

    #endregion

    #endregion
    #region ListValue

    /// <summary>
    /// Persists list value to the database
    /// </summary>
    /// <param name="_listValue">ListValue to save</param>
    public void Persist(ListValue _listValue)
    {
      // With no transaction passed, the write is left to DataCacheManager's default handling.
      Persist(null, _listValue);
    } // Persist(ListValue)

    /// <summary>
    /// Persists list value to the database
    /// </summary>
    /// <param name="_transaction">Transaction to be used</param>
    /// <param name="_listValue">ListValue to save</param>
    public void Persist(IDbTransaction _transaction, ListValue _listValue)
    {
      lock (m_LockObject)
      {
        // Caching happens before the notification, so handlers see the value already stored.
        Cache(_transaction, _listValue);
        // The cast picks the IBiomeObject overload of OnObjectPersisted for list values.
        OnObjectPersisted((IBiomeObject)_listValue);
      } // lock (m_LockObject)
    } // Persist(IDbTransaction, ListValue)

    /// <summary>
    /// Persists lish value to the cache
    /// </summary>
    /// <param name="_listValue">The listValue to be persisted to the cache</param>
    internal void Cache(ListValue _listValue)
    {
      lock (m_LockObject)
      {
        // This overload writes straight through ListValueDAO without a transaction, unlike the
        // transactional overload below.
        DataCacheManager.ListValueDAO.Persist(_listValue);
      } // lock (m_LockObject)
    } // Cache(ListValue)

    /// <summary>
    /// Persists a list value to the cache
    /// </summary>
    /// <param name="_transaction">Transaction to be used</param>
    /// <param name="_listValue">ListValue to cache</param>
    internal void Cache(IDbTransaction _transaction, ListValue _listValue)
    {
      lock (m_LockObject)
      {
        // The transactional path goes through DataCacheManager.PersistListValue instead of the DAO
        // directly.
        DataCacheManager.PersistListValue(_transaction, _listValue);
      } // lock (m_LockObject)
    } // Cache(IDbTransaction, ListValue)

    #endregion
    #region Retrieving ListType

    /// <summary>
    /// Returns a specific ListType given its type's guid.
    /// </summary>
    /// <param name="_listTypeGuid">The Guid for the ListType being requested.</param>
    /// <returns>The requested ListType</returns>
    public ListType GetListType(Guid _listTypeGuid)
    {
      lock (m_LockObject)
      {
        // The user list type is built on demand for the current client rather than read from the
        // cache.
        if (_listTypeGuid == GuidConstants.USER_LIST_TYPE)
        {
          return ListHelper.GetUserListType(MobileCoreController.GetInstance().MemoryCachedObjects.CurrentClientGuid);
        } // if (_listTypeGuid == GuidConstants.USER_LIST_TYPE)

        return DataCacheManager.GetDataObject<ListType>(_listTypeGuid, DataObjectGetType.Normal);
      } // lock (m_LockObject)
    } // GetListType(Guid)

    /// <summary>
    /// Returns a BiomeDictionary of specific ListTypes given their type's boninstance ids.
    /// </summary>
    /// <param name="_bonId">The bon Id for the ListType(s) being requested.</param>
    /// <param name="_maxRows">Max rows to return</param>
    /// <returns>The requested ListTypes</returns>
    public BiomeDictionary<ListType> GetListTypesByBonId(string _bonId, int _maxRows)
    {
      lock (m_LockObject)
      {
        BiomeDictionary<ListType> listTypes = new BiomeDictionary<ListType>();
        // The literal "UserList" maps to the built-in user list type, the same way USER_LIST_TYPE
        // does by guid. In that case _maxRows is not applied.
        if (_bonId == "UserList")
        {
          ListType newList = ListHelper.GetUserListType(MobileCoreController.GetInstance().MemoryCachedObjects.CurrentClientGuid);
          listTypes.Add(newList);
          return listTypes;
        } // if (_bonId == "UserList")
        // Only active list types are returned, capped at _maxRows.
        foreach (DataObject dataObj in DataCacheManager.GetDataObjectsByBonIdentifier(new List<Type> { typeof(ListType) }, _bonId, DataObjectGetType.ActiveOnly, _maxRows))
        {
          ListType temp = dataObj.GetObject<ListType>();
          listTypes.Add(temp);
        } // foreach objId
        return listTypes;
      } // lock (m_LockObject)
    } // GetListTypesByBonId(string)

    #endregion
    #region Retrieving ListTypes

    /// <summary>
    /// Returns all of the ListTypes as a BiomeDictionary Object
    /// </summary>
    /// <returns>BiomeDictionary of all of the List Types</returns>
    public BiomeDictionary<ListType> GetListTypes()
    {
      // This read takes no lock, unlike most reads in this class.
      return DataCacheManager.DataObjectDAO.GetDataObjects<ListType>(DataObjectGetType.Normal);
    } // GetListTypes()
    #endregion

    #region Retrieving ListTypeGroups

    /// <summary>
    /// Returns all of the list type groups as a BiomeDictionary object
    /// </summary>
    /// <returns>BiomeDictionary of all of the list type groups</returns>
    public BiomeDictionary<ListTypeGroup> GetListTypeGroups()
    {
      // This read takes no lock, unlike most reads in this class.
      return DataCacheManager.DataObjectDAO.GetDataObjects<ListTypeGroup>(DataObjectGetType.Normal);
    } // GetListTypeGroups()

    /// <summary>
    /// Given a guid, returns a ListTypeGroup
    /// </summary>
    /// <param name="_listTypeGroupGuid">Guid of the list type group to get</param>
    /// <returns>ListTypeGroup with the guid passed in</returns>
    public ListTypeGroup GetListTypeGroup(Guid _listTypeGroupGuid)
    {
      lock (m_LockObject)
      {
        // No transaction is passed; the group is read outside any transaction.
        return DataCacheManager.GetDataObject<ListTypeGroup>(null, _listTypeGroupGuid, DataObjectGetType.Normal);
      } // lock (m_LockObject)
    } // GetListTypeGroup(Guid)

    /// <summary>
    /// Caches a list type group to the database
    /// </summary>
    /// <param name="_transaction">Transaction to be used</param>
    /// <param name="_listTypeGroup">ListTypeGroup to be persisted</param>
    internal void Cache(IDbTransaction _transaction, ListTypeGroup _listTypeGroup)
    {
      lock (m_LockObject)
      {
        // List type groups are stored as owned by their PartyGuid, not by a parent object.
        DataCacheManager.Persist(_transaction, BiomeObjectTypeID.ListTypeGroup, _listTypeGroup, _listTypeGroup.PartyGuid);
      } // lock (m_LockObject)
    } // Cache(IDbTransaction, ListTypeGroup)

    /// <summary>
    /// Persists a list type group
    /// </summary>
    /// <param name="_listTypeGroup">The ListTypeGroup to be persisted</param>
    public void Persist(ListTypeGroup _listTypeGroup)
    {
      Persist(null, _listTypeGroup);
    } // Persist(ListTypeGroup)

    /// <summary>
    /// Persists a list type group
    /// </summary>
    /// <param name="_transaction">Transaction to be used</param>
    /// <param name="_listTypeGroup">The ListTypeGroup to be persisted</param>
    public void Persist(IDbTransaction _transaction, ListTypeGroup _listTypeGroup)
    {
      lock (m_LockObject)
      {
        // Cache the list type group.
        Cache(_transaction, _listTypeGroup);
        // The group's persisted notification is raised before any of its list types are written.
        OnObjectPersisted(_listTypeGroup);

        // Now cache the contained list types.
        foreach (ListType listType in _listTypeGroup.ListTypes.Values)
        {
          // The parent must be set before persisting because caching a ListType files it under its
          // ParentObjectGuid. Without this, a list type built in memory would be stored without
          // its group as owner.
          listType.ParentObjectGuid = _listTypeGroup.Guid;
          // Each contained list type is written under the same transaction as the group, so a
          // caller's rollback covers both.
          this.Persist(_transaction, listType);
        } // foreach listType
      } // lock (m_LockObject)
    } // Persist(IDbTransaction, ListTypeGroup)

    /// <summary>
    /// Sets the parent for a real list type.  If the list type group does not contain the list type it is added
    /// to the user group.  If it was not a real list type, it gets a new one generated for it from the real list types
    /// and is used instead.
    /// </summary>
    /// <param name="_groups">The list type groups to be updated.</param>
    /// <param name="_listTypes">The list types to be put into their groups.</param>
    public BiomeDictionary<ListTypeGroup> GetListTypeGroupsWithHierarchy(BiomeDictionary<ListTypeGroup> _groups, BiomeDictionary<ListType> _listTypes)
    {
      lock (m_LockObject)
      {
        foreach (ListType listType in _listTypes.Values)
        {
          // Every list type passed in is expected to have a parent that is a key in _groups.
          // Lookup behaviour for a missing parent depends on BiomeDictionary's indexer.
          ListTypeGroup group = _groups[listType.ParentObjectGuid];
          // Removing and then re-adding means the group ends up holding the instance passed in
          // _listTypes, not whatever copy it already held.
          if (group.ListTypes.ContainsKey(listType.Guid))
          {
            // If the list type was already there, remove it.
            group.ListTypes.Remove(listType.Guid);
          } // if (group.ListTypes.ContainsKey(listType.Guid))

          // Always just re-add the data one to the dictionary.
          group.ListTypes.Add(listType);
        } // foreach listType
        // The groups passed in are changed in place and returned as the same dictionary, not a
        // copy.
        return _groups;
      } // lock (m_LockObject)
    } // GetListTypeGroupsWithHierarchy(BiomeDictionary<ListTypeGroup>, BiomeDictionary<ListType>)

    /// <summary>
    /// Sets the parent for a real list type.  If this list type group does contain the list type it 
    /// ignores the list type.  If this is not the correct list type for the list type group is will 
    /// nop properly and therefore be excluded.
    /// </summary>
    /// <param name="_groups">The list type groups to be updated.</param>
    /// <param name="_listTypes">The list types to be put into their groups.</param>
    public BiomeDictionary<ListTypeGroup> GetSystemGroupsWithHierarchy(BiomeDictionary<ListTypeGroup> _groups, BiomeDictionary<ListType> _listTypes)
    {
      lock (m_LockObject)
      {
        return ListTypeGroupHelper.GetSystemListTypesWithHierarchy(_groups, _listTypes);
      } // lock (m_LockObject)
    } // GetSystemGroupsWithHierarchy

    /// <summary>
    /// Gets the User list type group from the collection of groups.
    /// </summary>
    /// <param name="_groups">The list type groups to be updated.</param>
    /// <param name="_listTypes">The list types to be put into their groups.</param>
    public BiomeDictionary<ListTypeGroup> GetUserGroupsWithHierarchy(BiomeDictionary<ListTypeGroup> _groups, BiomeDictionary<ListType> _listTypes)
    {

      lock (m_LockObject)
      {
        BiomeDictionary<ListTypeGroup> userGroups = new BiomeDictionary<ListTypeGroup>();

        foreach (ListTypeGroup group in _groups.Values)
        {
          // Only User groups are kept. List types whose parent is some other kind of group are
          // skipped in the loop below rather than failing.
          if (group.GroupType == ListTypeGroupType.UserDefined) // don't worry with address groups.
          {
            userGroups.Add(group);
          }
        } // foreach listGroup
        foreach (ListType listType in _listTypes.Values)
        {
          // This lookup is guarded, unlike the one in GetListTypeGroupsWithHierarchy, so orphaned
          // list types are tolerated here.
          if (userGroups.ContainsKey(listType.ParentObjectGuid))
          {
            ListTypeGroup group = userGroups[listType.ParentObjectGuid];
            // The same replace step as above: the incoming instance wins over any one already in
            // the group.
            if (group.ListTypes.ContainsKey(listType.Guid))
            {
              group.ListTypes.Remove(listType.Guid);
            }
            group.ListTypes.Add(listType);
          } // if (userGroups.ContainsKey(listType.ParentObjectGuid))
        } // foreach listType

        return userGroups;
      } // lock (m_LockObject)
    } // GetUserGroupsWithHierarchy(BiomeDictionary<ListTypeGroup>, BiomeDictionary<ListType>)

    #endregion
    #region Retrieving ListValues

    /// <summary>
    /// Retrieves a list of values from the database given the type guid
    /// </summary>
    /// <param name="_listTypeGuid">ListType guid to retrieve data for</param>
    /// <returns>BiomeDictionary of list values with the type guid passed in</returns>
    public BiomeDictionary<ListValue> GetListValuesByType(Guid _listTypeGuid)
    {
      lock (m_LockObject)
      {
        BiomeDictionary<ListValue> values = new BiomeDictionary<ListValue>();
        List<ListValue> temp = DataCacheManager.ListValueDAO.GetListValuesByType(_listTypeGuid);
        // A null result from the DAO gives an empty dictionary, never null. The other list value
        // lookups in this class follow the same rule.
        if (temp != null)
        {
          foreach (ListValue value in temp)
          {
            values.Add(value);
          } // foreach value
        } // if (temp != null)
        return values;
      } // lock (m_LockObject)
    } // GetListValuesByType(Guid)

		/// <summary>
		/// Retrieves a list of values from the database given the type guid
		/// </summary>
		/// <param name="_listTypeGuid">ListType guid to retrieve data for</param>
		/// <returns>List of list values with the type guid passed in</returns>
		public List<ListValue> GetListValuesByTypeWithNoChildren(Guid _listTypeGuid)
		{
			lock (m_LockObject)
			{
				// The DAO's list is returned as is, not copied into a dictionary. Its null
				// handling is left to the DAO.
				return DataCacheManager.ListValueDAO.GetListValuesByTypeWithNoChildren(_listTypeGuid);
			} // lock (m_LockObject)
		} // GetListValuesByTypeWithNoChildren(Guid)

    /// <summary>
    /// Retrieves a list of values from the database given the values' guids
    /// </summary>
    /// <param name="_guids">List of guids of ListValues to retrieve data for</param>
    /// <param name="_listTypeGuid">Type of list values to retrieve</param>
    /// <returns>Dictionary of list values with the type guid passed in</returns>
    public BiomeDictionary<ListValue> GetListValuesGuidInAndType(List<Guid> _guids, Guid _listTypeGuid)
    {
      lock (m_LockObject)
      {
        BiomeDictionary<ListValue> values = new BiomeDictionary<ListValue>();
        List<ListValue> temp = DataCacheManager.ListValueDAO.GetListValuesByGuidInAndType(_guids, _listTypeGuid);
        if (temp != null)
        {
          foreach (ListValue value in temp)
          {
            values.Add(value);
          } // foreach value
        } // if (temp != null)
        return values;
      }
    } // GetListValuesGuidInAndType(_guidIn, _listTypeGuid)

    /// <summary>
    /// Gets a collection of list values queried by a collection of list value GUID's
    /// </summary>
    /// <param name="_guids">The collection of list value GUID's to use to query the collection of list values.</param>
    public BiomeDictionary<ListValue> GetListValuesGuidIn(List<Guid> _guids)
    {
      lock (m_LockObject)
      {
        BiomeDictionary<ListValue> values = new BiomeDictionary<ListValue>();
        List<ListValue> temp = DataCacheManager.ListValueDAO.GetListValuesByGuidIn(_guids);
        if (temp != null)
        {
          foreach (ListValue value in temp)
          {
            values.Add(value);
          } // foreach value
        } // if (temp != null)
        return values;
      }
    } // GetListValuesGuidIn(_guids)

    /// <summary>
    /// Gets a list of values from the database given the external id
    /// </summary>
    /// <param name="_id">External Id of a ListValue to retrieve data for</param>
    /// <returns>Dictionary of list values with the extenral id passed in</returns>
    public BiomeDictionary<ListValue> GetListValuesByExternalIdentifier(string _id)
    {
      lock (m_LockObject)
      {
        BiomeDictionary<ListValue> values = new BiomeDictionary<ListValue>();
        List<ListValue> temp = DataCacheManager.ListValueDAO.GetListValuesByExternalIdentifier(_id);
        if (temp != null)
        {
          foreach (ListValue value in temp)
          {
            values.Add(value);
          } // foreach value
        } // if (temp != null)
        return values;
      }
    } // GetListValuesByExternalIdentifier(string)

    /// <summary>
    /// Gets a list of values from the database given the type guid
    /// </summary>
    /// <param name="_value">Value to search for</param>
    /// <param name="_nListTypeGuid">Restrict search to list type, or use Guid.Empty</param>
    /// <param name="_maxRows">Max rows to return</param>
    /// <param name="_stopColumn">The column to search until in hierarchical hidden fields.  If the Guid
    /// has been used it will not appear in a hierarchy extending to that point.</param>
    /// <returns>BiomeDictionary of list values with the value passed in</returns>
    public BiomeDictionary<ListValue> GetListValuesBySearch(string _value, Guid _nListTypeGuid, int _maxRows, Guid? _stopColumn)
    {
      return this.GetListValuesBySearch(_value, _nListTypeGuid, _maxRows, false, _stopColumn);
    } // GetListValuesByValue(string, int)

    /// <summary>
    /// Gets a list of values from the database given the type guid
    /// </summary>
    /// <param name="_value">Value to search for</param>
    /// <param name="_nListTypeGuid">Restrict search to list type, or use Guid.Empty</param>
    /// <param name="_maxRows">Max rows to return</param>
    /// <param name="_bExact">Performs an exact search if true</param>
    /// <param name="_stopColumn">The column to search until in hierarchical hidden fields.  If the Guid
    /// has been used it will not appear in a hierarchy extending to that point.</param>
    /// <returns>BiomeDictionary of list values with the value passed in</returns>
    public BiomeDictionary<ListValue> GetListValuesBySearch(string _value, Guid _nListTypeGuid, int _maxRows, bool _bExact, Guid? _stopColumn)
    {
      lock (m_LockObject)
      {
        BiomeDictionary<ListValue> values = new BiomeDictionary<ListValue>();
        List<ListValue> temp;
        if (_bExact)
        {
          temp = DataCacheManager.ListValueDAO.GetListValuesBySearch(_value, _nListTypeGuid, _maxRows, _stopColumn);
        } // if (_bExact)
        else
        {
          // The value is wrapped in percent signs, the SQL LIKE wildcard, to turn it into a
          // contains-style pattern. Any percent or underscore already in _value would then also
          // act as a wildcard. The exact branch passes _value through unchanged.
          temp = DataCacheManager.ListValueDAO.GetListValuesBySearch("%" + _value + "%", _nListTypeGuid, _maxRows, _stopColumn); ;
        } // not _bExact
        if (temp != null)
        {
          foreach (ListValue value in temp)
          {
            values.Add(value);
          } // foreach value
        } // if (temp != null)
        return values;
      } // lock (m_LockObject)
    } // GetListValuesByValue(string, int, bool)

    /// <summary>
    /// Gets a list of values from the database given a search by extended value.
    /// </summary>
    /// <param name="_value">Value to search for</param>
    /// <returns>BiomeDictionary of list values with the extended value passed in</returns>
    public BiomeDictionary<ListValue> GetListValuesByExtValue(string _value)
    {
      lock (m_LockObject)
      {
        BiomeDictionary<ListValue> values = new BiomeDictionary<ListValue>();
        List<ListValue> temp = DataCacheManager.ListValueDAO.GetListValuesByExtendedValue(_value);
        if (temp != null)
        {
          foreach (ListValue value in temp)
          {
            values.Add(value);
          } // foreach value
        } // if (temp != null)
        return values;
      } // lock (m_LockObject)
    } // GetListValuesByExtValue

    /// <summary>
    /// Gets a list of values from the database given the exact value and the list type guid
    /// </summary>
    /// <param name="_value">Value to search for</param>
    /// <param name="_listTypeGuid">List type guid to search by</param>
    /// <returns>BiomeDictionary of list values with the value passed in</returns>
    public BiomeDictionary<ListValue> GetListValuesByValue(string _value, Guid _listTypeGuid)
    {
      lock (m_LockObject)
      {
        BiomeDictionary<ListValue> values = new BiomeDictionary<ListValue>();
        List<ListValue> temp = DataCacheManager.ListValueDAO.GetListValuesByValue(_value, _listTypeGuid);
        if (temp != null)
        {
          foreach (ListValue value in temp)
          {
            values.Add(value);
          } // foreach value
        } // if (temp != null)
        return values;
      } // lock (m_LockObject)
    } // GetListValuesByValue(string, int)

    /// <summary>
    /// Gets a list of values from the database given the guid of the parent
    /// </summary>
    /// <param name="_parentGuid">Guid of the parent to search for</param>
    /// <returns>A dictionary of list values with the parent passed in</returns>
    public BiomeDictionary<ListValue> GetListValuesByParent(Guid _parentGuid)
    {
      lock (m_LockObject)
      {
        BiomeDictionary<ListValue> values = new BiomeDictionary<ListValue>();
        List<ListValue> temp = DataCacheManager.ListValueDAO.GetListValuesByParent(_parentGuid);
        if (temp != null)
        {
          foreach (ListValue value in temp)
          {
            values.Add(value);
          } // foreach value
        } // if (temp != null)
        return values;
      } // lock (m_LockObject)
    } // GetListValuesByParent(Guid)

    /// <summary>
    /// Gets all SystemUser's as a BiomeDictionary of list values in sequenced order.
    /// </summary>
    /// <returns>A BiomeDictionary of ListValues for all SystemUser objects in sequenced order.</returns>
    public BiomeDictionary<ListValue> GetAllSystemUsersAsListValues()
    {
      // This method takes no lock of its own. When called from GetListValuesByParentAndType it
      // runs under that method's lock.
      BiomeDictionary<ListValue> listValues = new BiomeDictionary<ListValue>();
      List<SystemUser> users = new List<SystemUser>(DataCacheManager.DataObjectDAO.GetDataObjects<SystemUser>(DataObjectGetType.Normal).Values);
      // Users are sorted before numbering so that sequence numbers follow name order.
      users.Sort(SystemUserComparison);
      // The counter only advances for users that are included, so sequence numbers have no gaps.
      // For example, with three sorted users where the middle one is a SaaS manager account, the
      // two remaining users get 1 and 2.
      int counter = 1;
      foreach (SystemUser user in users)
      {
        if (user.SaasManagerAccount == false)
        {
          ListValue listValue = ListHelper.GetSystemUserAsListValue(user);
          listValue.SequenceNumber = counter;
          counter++;
          listValues.Add(listValue);
        } // if (user.SaasManagerAccount == false)
      } // foreach user
      return listValues;
    } // GetAllSystemUsersAsListValues()

    /// <summary>
    /// A function for sorting SystemUsers in a collection.
    /// </summary>
    /// <param name="_first">The first system user.</param>
    /// <param name="_second">The second system user.</param>
    /// <returns>The relationship between the two users.</returns>
    private int SystemUserComparison(SystemUser _first, SystemUser _second)
    {
      // Users are ordered by family name, then given name. string.Compare uses the current
      // culture, and a null name sorts before any non-null one.
      int result = string.Compare(_first.FamilyName, _second.FamilyName);
      if (result == 0)
      {
        result = string.Compare(_first.GivenName, _second.GivenName);
      }
      return result;
    } // SystemUserComparison(SystemUser, SystemUser)

    /// <summary>
    /// Gets a list of child values from the database given the guid of the parent and list type
    /// </summary>
    /// <param name="_parentGuid">Guid of the parent to search for</param>
    /// <param name="_nListTypeGuid">List type guid to search by</param>
    /// <returns>A dictionary of list values with the parent passed in</returns>
    public BiomeDictionary<ListValue> GetListValuesByParentAndType(Guid? _parentGuid, Guid _nListTypeGuid)
    {
      lock (m_LockObject)
      {
        // The user list is not stored as list values. It is built from the SystemUser objects
        // instead, and _parentGuid is ignored in that case.
        if (_nListTypeGuid == GuidConstants.USER_LIST_TYPE)
        {
          return GetAllSystemUsersAsListValues();
        } // if (_nListTypeGuid == GuidConstants.USER_LIST_TYPE)
        BiomeDictionary<ListValue> values = new BiomeDictionary<ListValue>();
        List<ListValue> temp = DataCacheManager.ListValueDAO.GetListValuesByParentAndType(_parentGuid, _nListTypeGuid);
        if (temp != null)
        {
          // Values are sorted before being added so the dictionary is filled in SequenceNumber
          // order. List.Sort is not stable, so values with equal sequence numbers may come out in
          // any order.
          temp.Sort((first, second) => first.SequenceNumber.CompareTo(second.SequenceNumber));
          foreach (ListValue value in temp)
          {
            values.Add(value);
          } // foreach value
        } // if (temp != null)
        return values;
      } // lock (m_LockObject)
    } // GetListValuesByParentAndType(Guid)

    /// <summary>
    /// Gets a list of values from the database given the guid of the Column
    /// </summary>
    /// <param name="_columnGuid">Guid of the column to search for</param>
    /// <returns>A dictionary of list values with the Column passed in</returns>
    public BiomeDictionary<ListValue> GetListValuesByColumn(Guid _columnGuid)
    {
      lock (m_LockObject)
      {
        BiomeDictionary<ListValue> values = new BiomeDictionary<ListValue>();
        List<ListValue> temp = DataCacheManager.ListValueDAO.GetListValuesByColumn(_columnGuid);
        if (temp != null)
        {
          foreach (ListValue value in temp)
          {
            values.Add(value);
          } // foreach value
        } // if (temp != null)
        return values;
      } // lock (m_LockObject)        
    } // GetListValuesByColumn

    /// <summary>
    /// Gets a list of ListTypes matching a particular column in a particular record
    /// </summary>
    /// <param name="_columnGuid">Guid of the column to search for</param>
    /// <param name="_parentGuid">Guid of the record to search within</param>
    /// <returns>A dictionary of list values with the Column passed in</returns>
    public BiomeDictionary<ListValue> GetListValuesByColumnAndParent(Guid _columnGuid, Guid _parentGuid)
    {
      lock (m_LockObject)
      {
        BiomeDictionary<ListValue> values = new BiomeDictionary<ListValue>();
        List<ListValue> temp = DataCacheManager.ListValueDAO.GetListValuesByColumnAndParent(_columnGuid, _parentGuid);
        if (temp != null)
        {
          foreach (ListValue value in temp)
          {
            values.Add(value);
          } // foreach value
        } // if (temp != null)
        return values;
      } // lock (m_LockObject)
    } // GetListValuesByColumnAndParent

    /// <summary>
    /// This method retrieves a ListValue object given its guid.
    /// </summary>
    /// <param name="_guid">Guid of the object to retrieve</param>
    /// <returns>Object with the guid passed in</returns>
    public ListValue GetListValueByGuid(Guid _guid)
    {
      lock (m_LockObject)
      {
        return DataCacheManager.ListValueDAO.Get(_guid);
      } // lock (m_LockObject)
    } // GetListValueByGuid(Guid)

    /// <summary>
    /// This method retrieves a the children attached to a given list value by the bon id of the attached object.
    /// </summary>
    /// <param name="_listValueGuid">The guid of the parent list value.</param>
    /// <param name="_bonId">The bon id of the attached object.</param>
    /// <returns>The list value objects attached to the comon value object.</returns>
    public BiomeDictionary<ListValue> GetListValuesByBonId(Guid _listValueGuid, string _bonId)
    {
      lock (m_LockObject)
      {
        // The DAO's dictionary is returned directly. Note the DAO takes the bon id first, the
        // reverse of this method's parameter order.
        return DataCacheManager.ListValueDAO.GetListValuesByBonId(_bonId, _listValueGuid);
      } // lock (m_LockObject)
    } // GetListValuesByBonId(Guid, string)

    #endregion

    /// <summary>
    /// Deactivates all list values given the type guid
    /// </summary>
    /// <param name="_listTypeGuid">ListType guid to deactivate list values for</param>
    public void DeactivateListValues(Guid _listTypeGuid)
    {
      // Each value is persisted separately with no transaction, so a failure partway through
      // leaves some values deactivated and the rest still active.
      BiomeDictionary<ListValue> dictionary = GetListValuesByType(_listTypeGuid);
      foreach (ListValue item in dictionary.Values)
      {
        item.Active = false;
        // Each Persist takes the lock and raises its own persisted notification, one per value.
        Persist(item);
      }
    } // DeactivateListValues(Guid)

    /// <summary>
    /// Sets all of the records to needing updating.
    /// </summary>
    public void SetAllRowsNotUpdatedInReporting()
    {
      // This marks every list value as needing to be pushed to reporting again.
      DataCacheManager.ListValueDAO.ResetUpdatedInReportingStatus();
    }

    /// <summary>
    /// Returns a list of Guids which have not been updated in a system.reporting database.
    /// </summary>
    public List<Guid> GetAllListValuesNotUpdatedInReporting()
    {
      return DataCacheManager.ListValueDAO.GetGuidsNotUpdatedInReportingByObjectType();
    }

    /// <summary>
    ///   Marks an individual list value as updated so we don't have to always push
    ///   to a system.reporting database when we can tell it was not changed.
    /// </summary>
    public void SetUpdatedInReportingStatus(bool _status, Guid _listValueGuid)
    {
      // A single value's reporting flag is set by guid. Passing false queues it to be pushed
      // again.
      DataCacheManager.ListValueDAO.SetUpdatedInReportingStatus(_status, _listValueGuid);
    }

    /// <summary>
    /// Given a set of ListValues and depletion information, this method will return the subset of what is
    /// not depleted.
    /// </summary>
    /// <param name="_values">The list to be filtered.</param>
    /// <param name="_controller">The document controller that checks depletion.</param>
    /// <param name="_listGuid">The guid of the list.</param>
    /// <param name="_depletionId">The depletion to check against.</param>
    /// <returns>The listValues which are not depleted.</returns>
    public static BiomeDictionary<ListValue> FilterOutDepletedValues(BiomeDictionary<ListValue> _values, AbstractDocumentController _controller, Guid _listGuid, string _depletionId)
    {
      BiomeDictionary<ListValue> undepleted = new BiomeDictionary<ListValue>();
      // The input dictionary is not modified; a new dictionary holding only the values that are
      // not depleted is returned.
      foreach (ListValue value in _values.Values)
      {
        // ListValueGuid is nullable, and reading .Value throws if it holds no value. Every value
        // passed in must have one set.
        if (!_controller.IsListValueDepleted(_listGuid, _depletionId, value.ListValueGuid.Value))
        {
          undepleted.Add(value);
        }
      }
      return undepleted;
    }

  } // ListManager
} // NorreRex.Managers
