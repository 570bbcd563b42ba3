/*
 * Outcome codes for a custom input method; the zero default means Success.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum CustomInputMethodReturnCode
    {
        Success = 0,
        Failure = 1,
        Cancel = 2
    }
}
