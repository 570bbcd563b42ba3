using System;
using NorreRex.Objects;

namespace NorreRex.Controllers.EventArguments
{
    /// <summary>
    /// Carries the dictionary of list type groups that were updated in the cache.
    /// </summary>
    public class ListTypeGroupUpdatedEventArgs : EventArgs
    {
        internal ListTypeGroupUpdatedEventArgs(NormelorDictionary<ListTypeGroup> listTypeGroups)
        {
            ListTypeGroups = listTypeGroups;
        }

        public NormelorDictionary<ListTypeGroup> ListTypeGroups { get; private set; }
    }
}
