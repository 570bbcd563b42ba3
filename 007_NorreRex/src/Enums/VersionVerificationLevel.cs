/*
 * Version parts from coarse to fine: Major is zero and Build is three.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum VersionVerificationLevel
    {
        Major = 0,
        Minor = 1,
        Revision = 2,
        Build = 3
    }
}
