using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NorreRex;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.Helpers
{
    public static class ListHelper
    {
        /// <summary>
        /// Gets a list of unordered items and returns a list ordered by the items sequence number.
        /// </summary>
        /// <typeparam name="T">The type that implements IBiomeObject.</typeparam>
        /// <param name="dictionary">The dictionary to be ordered by sequence number.</param>
        /// <returns>An ordered list of the given type.</returns>
        public static IOrderedEnumerable<T> GetListSortedBySequence<T>(this BiomeDictionary<T> dictionary) where T : IBiomeObject, ISequenceObject
        {
            return dictionary.Values.OrderBy(s => s.SequenceNumber);
        }

        /// <summary>
        /// Gets a list of unordered items and returns a list ordered by the items sequence number.
        /// </summary>
        /// <param name="dictionary">The dictionary to be ordered by sequence number.</param>
        /// <returns>An ordered list of data objects.</returns>
        public static IOrderedEnumerable<DataObject> GetListSortedBySequence(BiomeDictionary<DataObject> dictionary)
        {
            return dictionary.Values.OrderBy(s => s.SequenceNumber);
        }

        /// <summary>
        /// Gets the reversed order of the list.
        /// </summary>
        public static IEnumerable<T> getReverseEnumerator<T>(this List<T> _list)
        {
            // Walks from the last index down to 0. Because it is lazy, it reads the list as it
            // stands during enumeration.
            for (int i = _list.Count - 1; i > -1; --i)
            {
                yield return _list[i];
            }
        }

        /// <summary>
        /// Gets a list of unordered items of differing types and returns a list ordered by the items sequence number.
        /// This method requires passing the second parameter <U> like so GetListSortedBySequence<T, U>(T, U).
        /// </summary>
        /// <typeparam name="T">The first type that implements ISequence.</typeparam>
        /// <typeparam name="U">The second type that implements ISequence.</typeparam>
        /// <param name="_firstDictionary">The first dictionary that implements ISequence.</param>
        /// <param name="_secondDictionary">The second dictionary that implements ISequence.</param>
        /// <returns>An ordered list of items of type ISequence.</returns>
        public static IOrderedEnumerable<ISequenceObject> GetListSortedBySequence<T, U>(BiomeDictionary<T> _firstDictionary, BiomeDictionary<U> _secondDictionary)
            where T : IBiomeObject, ISequenceObject
            where U : IBiomeObject, ISequenceObject
        {
            // Delegates with ISequenceObject as the shared result type.
            return GetListSortedBySequence<ISequenceObject, T, U>(_firstDictionary, _secondDictionary);
        }

        /// <summary>
        /// Gets a list of unordered items of differing types and returns a list ordered by the items sequence number.
        /// </summary>
        /// <typeparam name="T">The return type that implements ISequence.</typeparam>
        /// <typeparam name="U">The first type that implements ISequence and the return type.</typeparam>
        /// <typeparam name="V">The second type that implements ISequence and the return type.</typeparam>
        /// <param name="_firstDictionary">The first dictionary that implements ISequence.</param>
        /// <param name="_secondDictionary">The second dictionary that implements ISequence.</param>
        /// <returns>An ordered list of items of type ISequence.</returns>
        public static IOrderedEnumerable<T> GetListSortedBySequence<T, U, V>(BiomeDictionary<U> _firstDictionary, BiomeDictionary<V> _secondDictionary)
            where T : ISequenceObject
            where U : IBiomeObject, ISequenceObject, T
            where V : IBiomeObject, ISequenceObject, T
        {
            var list = new List<T>();

            foreach (U item in _firstDictionary.Values)
            {
                list.Add(item);
            }

            foreach (V item in _secondDictionary.Values)
            {
                list.Add(item);
            }

            // The items from both dictionaries are combined before a single sort, so entries of
            // the two types are interleaved by sequence number.
            return GetListSortedBySequence<T>(list);
        }

        /// <summary>
        /// Gets an ordered list of items of the same type and sets the sequence numbers retroactivly with the list.
        /// </summary>
        /// <typeparam name="T">The return type that implements ISequence.</typeparam>
        /// <param name="_dictionary">The dictionary that implements ISequence.</param>
        public static IOrderedEnumerable<T> FixListsSequenceNumbers<T>(BiomeDictionary<T> _dictionary) where T : IBiomeObject, ISequenceObject
        {
            return FixListsSequenceNumbers<T>(GetListSortedBySequence<T>(_dictionary));
        }

        /// <summary>
        /// Gets an ordered list/enumerable of items of the same type and sets the sequence numbers retroactivly with the list.
        /// </summary>
        /// <typeparam name="T">The return type that implements ISequence.</typeparam>
        /// <param name="_orderedEnumerable">The ordered enumerable that implements ISequence.</param>
        public static IOrderedEnumerable<T> FixListsSequenceNumbers<T>(IOrderedEnumerable<T> _orderedEnumerable) where T : IBiomeObject, ISequenceObject
        {
            int x = 0;
            // Renumbering follows the order of the sorted sequence, so items end up numbered 0, 1,
            // 2… with no gaps. Equal sequence numbers get distinct values in their current
            // relative order.
            foreach (T item in _orderedEnumerable)
            {
                // Only differing values are written, so items already in place are never assigned.
                if (item.SequenceNumber != x)
                {
                    item.SequenceNumber = x;
                }
                x++;
            }
            // The returned sequence is deferred and re-sorts when enumerated, which now happens
            // over the renumbered values.
            return _orderedEnumerable;
        }

        /// <summary>
        /// Gets an ordered list of items of the same type that are active.
        /// </summary>
        /// <typeparam name="T">The return type that implements ISequence and IActive.</typeparam>
        /// <param name="_list">The list that implements ISequence and IActive.</param>
        public static IOrderedEnumerable<T> GetListSortedBySequenceAndActive<T>(List<T> _list) where T : ISequenceObject, IActive
        {
            return _list.Where(s => s.Active == true).OrderBy(s => s.SequenceNumber);
        }

        /// <summary>
        /// Gets an ordered list of items.
        /// </summary>
        /// <typeparam name="T">The return type that implements ISequence.</typeparam>
        /// <param name="list">The list that implements ISequence.</param>
        public static IOrderedEnumerable<T> GetListSortedBySequence<T>(List<T> list) where T : ISequenceObject
        {
            return list.OrderBy(s => s.SequenceNumber);
        }

        /// <summary>
        /// Gets a list of unordered items and returns a list ordered descending by the items sequence number.
        /// </summary>
        /// <typeparam name="T">The type that implements IBiomeObject.</typeparam>
        /// <param name="dictionary">The dictionary to be ordered by sequence number.</param>
        /// <returns>An ordered list of the given type.</returns>
        public static IOrderedEnumerable<T> GetListSortedBySequenceDesc<T>(BiomeDictionary<T> dictionary) where T : IBiomeObject, ISequenceObject
        {
            return dictionary.Values.OrderByDescending(s => s.SequenceNumber);
        }

        /// <summary>
        /// Gets the items with the given name and returns them ordered by the items sequence number.
        /// </summary>
        /// <typeparam name="T">The type that derives from AbstractNamedObject.</typeparam>
        /// <param name="dictionary">The dictionary to be filtered and ordered by sequence number.</param>
        /// <param name="searchName">The name the items must have.</param>
        /// <returns>An ordered list of the given type.</returns>
        public static IOrderedEnumerable<T> GetListSortedBySequenceFilteredByName<T>(BiomeDictionary<T> dictionary, string searchName) where T : AbstractNamedObject, ISequenceObject
        {
            return dictionary.Values.Where(s => s.Name == searchName).OrderBy(s => s.SequenceNumber);
        }

        /// <summary>
        /// Gets a list of objects limited to a max number of rows.
        /// </summary>
        public static List<T> GetMaxRowsWorth<T>(List<T> list, int maxRows)
        {
            // Are there less than my maxRows?
            if (list.Count < maxRows) return list;

            // If not, then grab the subset I want.
            T[] rowsInPage = new T[maxRows];
            // Only the first maxRows items are copied. A list of exactly maxRows still takes this
            // path and is copied whole.
            list.CopyTo(0, rowsInPage, 0, maxRows);

            return new List<T>(rowsInPage);
        }

        /// <summary>
        /// Merges two lists into a single list of name value parameter objects.
        /// </summary>
        public static List<NameValueParameter<T>> MergeLists<T>(List<string> properties, List<T> values)
        {
            // Names and values pair up by index. Lists of different lengths give null rather than
            // a partial list, so callers must check for null.
            if (properties.Count == values.Count)
            {
                List<NameValueParameter<T>> list = new List<NameValueParameter<T>>();
                for (int x = 0; x < properties.Count; x++)
                {
                    NameValueParameter<T> item = new NameValueParameter<T>(properties[x], values[x]);
                    list.Add(item);
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// Gets a list of name/object pairs.
        /// </summary>
        public static List<NameValueParameter<T>> GetNamedList<T>(BiomeDictionary<T> _dictionary) where T : IBiomeObject, INamedObject
        {
            List<NameValueParameter<T>> list = new List<NameValueParameter<T>>();
            foreach (T item in _dictionary.Values)
            {
                list.Add(new NameValueParameter<T>(item.Name, item));
            }
            return list;
        }

        /// <summary>
        /// Gets a list of name/object pairs.
        /// </summary>
        public static List<NameValueParameter<T>> GetNamedList<T>(IEnumerable<T> _list) where T : INamedObject
        {
            List<NameValueParameter<T>> list = new List<NameValueParameter<T>>();
            foreach (T item in _list)
            {
                list.Add(new NameValueParameter<T>(item.Name, item));
            }
            return list;
        }

        /// <summary>
        /// Converts a list of one type to a list of another.
        /// </summary>
        public static List<T> ConvertListToType<T, U>(this List<U> _inputList) where T : class
        {
            List<T> newList = new List<T>();
            foreach (U list in _inputList)
            {
                // The "as" cast yields null for an element that isn't a T, so the result keeps the
                // input's count but may hold nulls.
                newList.Add(list as T);
            }
            return newList;
        }

        public static bool ContainsIgnoreCase(this List<string> _list, string _value)
        {
            foreach (string item in _list)
            {
                // Comparison is ordinal and case-insensitive, unlike the culture-aware comparison
                // used for identifiers.
                if (item.Equals(_value, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        /// <summary>
        /// Removes every item with the given Guid, not just the first, and returns the removed
        /// items.
        /// </summary>
        public static List<T> RemoveObjectByGuid<T>(this List<T> _list, Guid? _guid) where T : IBiomeObject
        {
            List<T> removedList = new List<T>();
            // A null Guid removes nothing and returns an empty list.
            if (_guid.HasValue)
            {
                foreach (T item in _list)
                {
                    if (item.Guid == _guid)
                    {
                        removedList.Add(item);
                    }
                }

                // Matches are collected first and removed afterwards, because removing while
                // enumerating the same list would throw.
                foreach (T item in removedList)
                {
                    _list.Remove(item);
                }
            }

            return removedList;
        }

        /// <summary>
        /// Gets a value indicating whether or not the list item is the root object (no parent).
        /// </summary>
        public static bool IsRootListValue(ListValue _listValue)
        {
            // A list value with no parent counts as root, and so does one whose parent is its own
            // list type, meaning it sits directly under the type.
            return !GuidHelper.IsNullOrEmpty(_listValue.ParentObjectGuid) ? (Object.Equals(_listValue.ParentObjectGuid, _listValue.ListTypeGuid)) : true;
        }

        public static void SetUniqueBONIdentifier(BiomeDictionary<ListValue> _listValues, ListValue _listValue)
        {
            int i = 1;
            // An identifier that is already set is kept as it is and is not checked for
            // uniqueness.
            if (String.IsNullOrEmpty(_listValue.BonIdentifier))
            {
                if (String.IsNullOrEmpty(_listValue.Value as string))
                {
                    _listValue.BonIdentifier = i.ToString();
                }
                else
                {
                    _listValue.BonIdentifier = BONHelper.GetCleanIdentifierString(_listValue.Value as string);
                }

                // Each loop retries from the value text plus a counter (value "Oak" tries "Oak1",
                // "Oak2", …) until no other entry, ignoring this one by its key, has the same
                // identifier under a culture-aware, case-insensitive comparison. An empty value
                // gives "1", then "1", "2", … from the empty string.
                while (_listValues.Any(l => l.Key != _listValue.Guid && l.Value.BonIdentifier.Equals(_listValue.BonIdentifier, StringComparison.CurrentCultureIgnoreCase)))
                {
                    _listValue.BonIdentifier = BONHelper.GetCleanIdentifierString((_listValue.Value as string ?? String.Empty) + (i++).ToString());
                }
            }
        }

        public static ListType GetUserListType(Guid _keysetGuid)
        {
            ListType lt = new ListType();
            // The constant Guid lets every call produce an equivalent user list type for the given
            // keyset.
            lt.Guid = GuidConstants.USER_LIST_TYPE;
            lt.Name = "User List";
            lt.ParentObjectGuid = _keysetGuid;
            lt.BonIdentifier = "UserList";
            return lt;
        }

        /// <summary>
        /// Returns a ListValue of the user so the user can be used in any list/value object's context.
        /// </summary>
        public static ListValue GetSystemUserAsListValue(SystemUser _user)
        {
            ListValue lv = new ListValue();
            // The value's Guid and list value Guid both take the user's Guid, so the user can be
            // looked up the same way as other list values.
            lv.Guid = _user.Guid;
            lv.ListValueGuid = _user.Guid;
            lv.Value = _user.GetFullNameReverse();
            lv.ExtendedValue = _user.Username;
            lv.ExternalIdentifier = _user.EmailAddress;
            // The username becomes the identifier, and SetUniqueBONIdentifier does not apply to
            // it.
            lv.BonIdentifier = _user.Username;
            lv.ReportInfo = _user.GetPin();
            return lv;
        }

        public static int GetColumnSequenceNumber(this ListValue _lv, ListType _lt)
        {
            // Returns 0 when the value has no column or the column isn't on the type, so these
            // values sort with column 0.
            if (GuidHelper.IsNullOrEmpty(_lv.ListColumnGuid))
            {
                return 0;
            }

            if (!_lt.Columns.ContainsKey(_lv.ListColumnGuid))
            {
                return 0;
            }

            return _lt.Columns[_lv.ListColumnGuid].SequenceNumber;
        }

        public static bool ContainsSameIdentifier(IKeyedIdentifier _obj1, IKeyedIdentifier _obj2, string _key)
        {
            // Returns false when either object lacks the key.
            if (_obj1.Identifiers.ContainsKey(_key) && _obj2.Identifiers.ContainsKey(_key))
            {
                // Both identifier strings are split on single spaces, and a shared token counts as
                // a match. For example, "A1 B2" and "B2 C3" share "B2", so the result is true.
                string[] obj1 = _obj1.Identifiers[_key].Split(' ');
                return _obj2.Identifiers[_key].Split(' ').Intersect(obj1).Any();
            }
            return false;
        }
    }
}
