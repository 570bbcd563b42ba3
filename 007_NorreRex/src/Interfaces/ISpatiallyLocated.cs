/*
 * Attaches a settable ISpatialObject to an implementer.
 */
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
   public interface ISpatiallyLocated
    {
    ISpatialObject SpatialObject { get; set; }
    }
}
