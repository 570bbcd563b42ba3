/*
 * Exposes a form's questions as a settable dictionary of Question objects.
 */
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IForm
    {
        BiomeDictionary<NorreRex.Objects.Question> Questions { get; set; }
    }
}
