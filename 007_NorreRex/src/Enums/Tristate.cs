/*
 * A three-valued answer where zero means True, not False, unlike a cast from a bool.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum Tristate
    {
        True = 0,
        False = 1,
        NA = 2,
    }
}
