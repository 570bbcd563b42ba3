/*
 * Records who or what set an answer; the zero default means the user set it.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum AnswerSource
    {
        SetByUser = 0,
        SetByDefault = 1,
        SetBySystem = 2,
        SetByExternalProvider = 3,
        Validated = 4,
    }
}
