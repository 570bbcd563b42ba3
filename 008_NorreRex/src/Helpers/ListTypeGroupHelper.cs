/*
 * Assembles list-type groups and their list types from flat dictionaries into a nested structure.
 * It adds list types and child groups directly to the group objects taken from _groups, so those
 * shared instances are changed, not copied. One method takes only system groups and attaches every
 * list type whose parent is one of them. The other recurses from a given parent GUID through
 * ParentGroupGuid links.
 */
using NorreRex.Objects;

namespace NorreRex.Helpers
{
	public static class ListTypeGroupHelper
	{
		/// <summary>
		/// A list type already under its parent with the same Guid is removed and re-added, so each
		/// Guid appears once per group.
		/// </summary>
		public static BiomeDictionary<ListTypeGroup> GetSystemListTypesWithHierarchy(BiomeDictionary<ListTypeGroup> _groups, BiomeDictionary<ListType> _listTypes)
		{
			BiomeDictionary<ListTypeGroup> retValue = new BiomeDictionary<ListTypeGroup>();
			foreach(ListTypeGroup g in _groups.Values)
			{
				if (g.GroupType == Enums.ListTypeGroupType.System)
					retValue.Add(g);
			}

			foreach(ListType lt in _listTypes.Values)
			{
				if (retValue.ContainsKey(lt.ParentObjectGuid))
				{
					var parent = retValue[lt.ParentObjectGuid];
					if (parent.ListTypes.ContainsKey(lt.Guid))
						parent.ListTypes.Remove(lt.Guid);

					parent.ListTypes.Add(lt);
				}
			}

			return retValue;
		}

		public static BiomeDictionary<ListTypeGroup> GetListTypesWithHierarchy(System.Guid _parentGuid , BiomeDictionary<ListTypeGroup> _groups, BiomeDictionary<ListType> _listTypes)
		{
			BiomeDictionary<ListTypeGroup> retValue = new BiomeDictionary<ListTypeGroup>();
			foreach (ListTypeGroup g in _groups.Values)
			{
				if (g.ParentGroupGuid == _parentGuid)
				{
					retValue.Add(g);

					foreach(ListType lt in _listTypes.Values)
					{
						if (lt.ParentObjectGuid == g.Guid)
							g.ListTypes.Add(lt);
					}

					// Recurses with this group's Guid, so each level collects its direct children
					// along with their list types.
					g.ListTypeGroups.AddRange(GetListTypesWithHierarchy(g.Guid, _groups, _listTypes));
				}
			}

			return retValue;
		}
	}
}
