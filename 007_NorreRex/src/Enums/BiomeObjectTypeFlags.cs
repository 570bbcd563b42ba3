using System;

namespace NorreRex.Enums
{
    [Serializable]
    [Flags]
    public enum BiomeObjectTypeFlags
    {
        /// <summary>
        /// Flag values are powers of two, so ChildLevel | SameLevel is 6.
        /// </summary>
        None = 0,
        Item = 1,
        ChildLevel = 2,
        SameLevel = 4,
    }
}
