/*
 * Application codes start at one, so zero matches no member here.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum BiomeApplications : int
    {
        bMobileInspector = 1,

        bEDT = 0x2,

        bAIT = 0x3,

        bSUMT = 0x4,

        bReportMan = 0x5
    }
}
