/*
 * Exposes a settable dictionary of Setting objects held directly by the implementer.
 */
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IDirectSettings
    {
        BiomeDictionary<Setting> DirectSettings { get; set; }
    }
}
