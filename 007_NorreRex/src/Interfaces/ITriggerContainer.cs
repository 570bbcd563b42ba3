/*
 * Exposes a settable dictionary of BiomeTrigger objects.
 */
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface ITriggerContainer
    {
       NorreRex.Objects.BiomeDictionary<NorreRex.Objects.BiomeTrigger> Triggers { get; set; }
    }
}
