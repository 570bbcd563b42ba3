/*
 * Event data that hands subscribers a BiomeDictionary of ListTypeGroup objects. Only this assembly
 * can construct it, and handlers cannot replace the property.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.Controllers.EventArguments
{
    public class ListTypeGroupUpdatedEventArgs : EventArgs
    {
        internal ListTypeGroupUpdatedEventArgs(BiomeDictionary<ListTypeGroup> listTypeGroups)
        {
            ListTypeGroups = listTypeGroups;
        }

        public BiomeDictionary<ListTypeGroup> ListTypeGroups { get; private set; }
    }
}
