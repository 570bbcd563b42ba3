/*
 * Selects which part of an answer to read; the zero default is Value.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum AnswerValueTypes
    {
        Value = 0,
        ExtendedValue = 1,
        ExternalIdentifier = 2,
        Description = 3,
        ReportInfo = 4,
        ValueText = 5,
        ValueObject = 6
    }
}
