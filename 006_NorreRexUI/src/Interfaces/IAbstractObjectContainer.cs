/*
 * Gives callers a single method to obtain an implementer's AbstractObject.
 */
using NorreRex.Objects;

namespace NorreRex.UI.Interfaces
{
  public interface IAbstractObjectContainer
  {
    AbstractObject GetAbstractObject();
  }
}
