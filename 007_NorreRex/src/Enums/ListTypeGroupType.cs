/*
 * Group kind codes; the zero default is UserDefined.
 */
using System;
namespace NorreRex.Enums
{
    [Serializable]
    public enum ListTypeGroupType
    {
        UserDefined = 0,
        UnitOfMeasure = 1,
        BypassReason = 2,
        System = 3,
        Compatibility = 4
    }
}
