/*
 * Setting context codes start at one, so a zero value matches no member.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum SettingContext
    {
        Setting = 1,
        FunctionalSecurity = 2,
        ObjectSecurity = 3,
        External = 4,
        SettingContextClient = 5,
        SettingContextSystemUser = 6,
    }
}
