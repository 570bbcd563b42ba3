/*
 * Query scope codes; All is three, not a combination of flags.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum QueryTypes
    {
        Item = 0,
        Inspection = 1,
        Form = 2,
        All = 3,
    }
}
