/*
 * Relative dates; Yesterday is one here but four in NamedPropertyValues, so do not cast between
 * the two enums.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum RelativeDateEnum
    {
        Today = 0,
        Yesterday = 1,
        Tomorrow = 2,
        Now = 3
    }
}
