using System;

namespace NorreRex.UI.Constants
{
    /// <summary>
    /// Same members as NorreRex.UI.Enums.TypeName, but a distinct type with no implicit
    /// conversion.
    /// </summary>
    public enum TypeName
    {
        Enterpise,
        Type,
        NewType
    }
}
