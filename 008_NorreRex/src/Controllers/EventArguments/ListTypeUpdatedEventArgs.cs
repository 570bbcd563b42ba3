/*
 * Event data that hands subscribers a BiomeDictionary of ListType objects. Construction is
 * internal and handlers can only read the property.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.Controllers.EventArguments
{
    public class ListTypeUpdatedEventArgs : EventArgs
    {
        internal ListTypeUpdatedEventArgs(BiomeDictionary<ListType> listTypes)
        {
            ListTypes = listTypes;
        }

        public BiomeDictionary<ListType> ListTypes { get; private set; }
    }
}
