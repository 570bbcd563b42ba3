/*
 * Owner kind of a setting; the zero default is Application.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum SettingOwner
    {
        Application = 0,
        Object = 1,
        Party = 2
    }
}
