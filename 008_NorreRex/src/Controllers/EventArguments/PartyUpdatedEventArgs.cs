/*
 * Event data that hands subscribers a BiomeDictionary of Party objects. Construction is internal
 * and the property is read-only to handlers.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.Controllers.EventArguments
{
    public class PartyUpdatedEventArgs : EventArgs
    {
        internal PartyUpdatedEventArgs(BiomeDictionary<Party> parties)
        {
            Parties = parties;
        }

        public BiomeDictionary<Party> Parties { get; private set; }
    }
}
