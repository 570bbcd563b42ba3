using System;
using NorreRex.Objects;

namespace NorreRex.Controllers.EventArguments
{
    /// <summary>
    /// Carries the dictionary of items that were updated in the cache.
    /// </summary>
    public class ItemUpdatedEventArgs : EventArgs
    {
        internal ItemUpdatedEventArgs(NormelorDictionary<Item> items)
        {
            Items = items;
        }

        public NormelorDictionary<Item> Items { get; private set; }
    }
}
