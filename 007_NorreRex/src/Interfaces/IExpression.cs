/*
 * Pairs expression text and property usage with the required result type and optional alternative
 * types.
 */
using System;

namespace NorreRex.Interfaces
{
    public interface IExpression
    {
        string Expression { get; set; }
        Objects.PropertyUsage PropertyUsage { get; set; }
        Type ExpectedDataType { get; }
        System.Collections.Generic.List<Type> OptionalExpectedTypes { get; set; }
    }
}
