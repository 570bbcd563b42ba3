/*
 * Destination relation codes; the zero default is Related.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum InstantiationDestinationRelation
    {
        Related = 0,
        Unrelated = 1,
        SameDocument = 2,
    }
}
