/*
 * Date entry layouts whose EnumMember values are .NET custom date format strings; MM and dd pad to
 * two digits, M and d do not, and MMM and ddd give abbreviated month and day names.
 */
using System;
using System.Runtime.Serialization;

namespace NorreRex.Enums
{
    [Serializable]
    public enum DateEntryFormat
    {
        [EnumMember(Value = "MM/dd/yy")]
        MM_DD_YY = 0,

        [EnumMember(Value = "MM/dd/yyyy")]
        MM_DD_YYYY = 1,

        [EnumMember(Value = "M/d/yy")]
        M_D_YY = 2,

        [EnumMember(Value = "M/d/yyyy")]
        M_D_YYYY = 3,

        [EnumMember(Value = "MMM d, yyyy")]
        MMM_D_YYYY = 4,

        [EnumMember(Value = "ddd, MM/dd/yy")]
        DAY_MM_DD_YY = 5,

        [EnumMember(Value = "ddd, MM/dd/yyyy")]
        DAY_MM_DD_YYYY = 6,

        [EnumMember(Value = "ddd, MMM d, yyyy")]
        DAY_MMM_DD_YYYY = 7
    }
}
