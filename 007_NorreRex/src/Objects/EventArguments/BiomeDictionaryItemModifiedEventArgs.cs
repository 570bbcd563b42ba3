/*
 * Event data holding the IBiomeObject that changed; the constructor is internal, so only this
 * assembly can create it.
 */
using NorreRex.Interfaces;
using System;

namespace NorreRex.Objects.EventArguments
{
    public class BiomeDictionaryItemModifiedEventArgs : EventArgs
    {
        internal BiomeDictionaryItemModifiedEventArgs(IBiomeObject itemModified)
        {
            ItemModified = itemModified;
        }

        public IBiomeObject ItemModified { get; private set; }
    }
}
