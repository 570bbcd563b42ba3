/*
 * Event data that hands subscribers a BiomeDictionary of Item objects. Construction is internal
 * and the property is read-only to handlers.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.Controllers.EventArguments
{
    public class ItemUpdatedEventArgs : EventArgs
    {
        internal ItemUpdatedEventArgs(BiomeDictionary<Item> items)
        {
            Items = items;
        }

        public BiomeDictionary<Item> Items { get; private set; }
    }
}
