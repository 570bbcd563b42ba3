/*
 * Serializable pair of Guids, HierarchicalListGuid and HierarchicalAnswer, with no behaviour of
 * its own.
 */
using System;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    [Serializable()]
    public class HierarchicalHyperlink
    {
        public Guid HierarchicalListGuid { get; set; }

        public Guid HierarchicalAnswer { get; set; }
    }
}
