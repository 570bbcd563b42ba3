/*
 * Four logical joins, implicitly numbered from zero, so And is the default.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum BooleanOperators
    {
        And,
        Or,
        Nand,
        Nor
    }


}
