/*
 * Four arithmetic operators; the zero default is Plus.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum Operators
    {
        Plus = 0,
        Minus = 1,
        Multiply = 2,
        Divide = 3,
    }
}
