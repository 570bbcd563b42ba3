/*
 * Override levels numbered 0 to 5, with System first and IOSApplication last.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum SettingOverrideLevel
    {
        System = 0,
        Client = 1,
        Department = 2,
        User = 3,
        Party = 4,
        IOSApplication = 5
    }
}
