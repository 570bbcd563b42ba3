/*
 * Integration flow direction; Bidirectional is a value of its own, not a combination of flags.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum IntegrationDirection
    {
        ME_To_External = 0,
        External_To_ME = 1,
        Bidirectional = 2
    }
}
