using System;

namespace NorreRex.UI.Enums
{
    /// <summary>
    /// Matches NorreRex.UI.Constants.TypeName member for member; keep the order aligned if
    /// values are cast between them.
    /// </summary>
    public enum TypeName
    {
        Enterpise,
        Type,
        NewType
    }
}
