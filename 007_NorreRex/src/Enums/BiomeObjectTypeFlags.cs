using System;

namespace NorreRex.Enums
{
    [Serializable]
    [Flags]
    public enum BiomeObjectTypeFlags
    {
        /// <summary>
        /// Flag values are powers of two with 1 unused, so ChildLevel | SameLevel is 6.
        /// </summary>
        None = 0,
        ChildLevel = 2,
        SameLevel = 4,

        // Names the Android UI callers use for the members above.
        Inspection = ChildLevel,
        StandaloneForm = SameLevel
    }
}
