using System;
using NorreRex.Objects;

namespace NorreRex.Controllers.EventArguments
{
    /// <summary>
    /// Carries the dictionary of list types that were updated in the cache.
    /// </summary>
    public class ListTypeUpdatedEventArgs : EventArgs
    {
        internal ListTypeUpdatedEventArgs(NormelorDictionary<ListType> listTypes)
        {
            ListTypes = listTypes;
        }

        public NormelorDictionary<ListType> ListTypes { get; private set; }
    }
}
