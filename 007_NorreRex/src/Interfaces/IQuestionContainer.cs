/*
 * Holds questions under a type Guid; Questions is settable and AllQuestions read-only.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IQuestionContainer: IBiomeObject, IHasParent
    {
        System.Guid TypeGuid { get; set; }
        BiomeDictionary<Question> Questions { get; set; }
        BiomeDictionary<Question> AllQuestions { get; }
    }
}
