/*
 * Exposes a settable string-to-string dictionary of identifiers.
 */
using System.Collections.Generic;

namespace NorreRex.Interfaces
{
    public interface IKeyedIdentifier
    {
        Dictionary<string, string> Identifiers { get; set; }
    }
}
