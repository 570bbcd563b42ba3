/*
 * Exposes a form type's question type groups as a settable dictionary.
 */
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IFormType
    {
        BiomeDictionary<QuestionTypeGroup> QuestionTypeGroups { get; set; }
    }
}
