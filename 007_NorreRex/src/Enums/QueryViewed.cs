/*
 * A visibility flag as an enum; the zero default is Hidden.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum QueryViewed
    {
        Hidden = 0,
        Visible = 1
    }
}
