/*
 * Uses the same hidden, left and right codes as QueryChildCount, here for metadata.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum QueryMetadata
    {
        Hidden = 0,
        ShowLeft = 1,
        ShowRight = 2
    }
}
