/*
 * Reads ListValue records by Guid, column, parent, list type, extended value, external identifier,
 * plain value or a set of Guids. Some lookups combine a column or Guid set with a parent or list
 * type. GetListValuesByParentAndType accepts a nullable parent Guid, and GetListValuesBySearch
 * takes a row cap. Get returns a single record; every other method returns a list.
 */
using System;
using System.Collections.Generic;
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IListValueDAO
    {
        ListValue Get(System.Guid _listValueGuid);

        List<ListValue> GetListValuesByColumn(System.Guid _columnGuid);

        List<ListValue> GetListValuesByColumnAndParent(System.Guid _columnGuid, System.Guid _parentGuid);

        List<ListValue> GetListValuesByExtendedValue(String _extendedValue);

        List<ListValue> GetListValuesByExternalIdentifier(String _externalIdentifier);

        List<ListValue> GetListValuesByGuidIn(List<System.Guid> _guids);

        List<ListValue> GetListValuesByGuidInAndType(List<System.Guid> _guids, System.Guid _listTypeGuid);

        List<ListValue> GetListValuesByParent(System.Guid _parentGuid);

        List<ListValue> GetListValuesByParentAndType(System.Guid? _parentGuid, System.Guid _listTypeGuid);

        List<ListValue> GetListValuesBySearch(String _value, System.Guid _listTypeGuid, int _maxRows);

        List<ListValue> GetListValuesByType(System.Guid _listTypeGuid);

        List<ListValue> GetListValuesByTypeWithNoChildren(System.Guid _listTypeGuid);

        List<ListValue> GetListValuesByValue(String _value);
    }
}
